/*
 * Lets an NGUI tweener report its end to the shared CallWhenFinished object. Setting CallFinished
 * points the tweener's receiver there and names the method to call.
 */
using UnityEngine;
/// <summary>
/// Tweener响应序列帧动画播放下一个回调
/// </summary>
public class MirebexTweener : MirebexControl
{
    [SerializeField]
    private UITweener tweener;

    /// <summary>
    /// 设置响应回调的枚举
    /// </summary>
    [SerializeField]
    private Enum_CallFinished callFinished;

    /// <summary>
    /// 设置接下来的tweener结束回调
    /// </summary>
    public Enum_CallFinished CallFinished
    {
        set
        {
            this.callFinished = value;
            // The tweener field must already be assigned before this setter runs.
            tweener.eventReceiver = CallWhenFinished.Instance.gameObject;
            // The enum member's name becomes the method name, so each member must match a method
            // on CallWhenFinished's object.
            tweener.callWhenFinished = callFinished.ToString();
             
        }
        get
        {
            return this.callFinished;
        }
    }
    public override void init()
    {
        base.init();
    }
}
