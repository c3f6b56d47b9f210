using UnityEngine;

public class DesignPattern<T> {

    /// <summary>
    /// 复制自己
    /// </summary>
    /// <returns>返回一个复制后的自己</returns>
    public T CloneQ() {
        // MemberwiseClone makes a shallow copy, so reference fields such as lists are shared with
        // the original.
        return (T)this.MemberwiseClone();
    }
}
