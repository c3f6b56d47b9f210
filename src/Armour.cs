/*
 * Shifts integers by a fixed offset of 18 to hide and restore them, and keeps a lazily created
 * random source for drawing a seed.
 */
using System;

public static class Armour {
    #region 变量
    static private System.Random _rad = null;
    static private ulong _seed;
    #endregion

    #region 暗文加密与还原
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="t">Integer T.</param>
    static public int encrypt(int t) {
        return t + 18;
    }


    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="t">Integer T.</param>
    static public int decryptor(int t) {
        // Zero is returned unchanged rather than offset; any other value loses 18, so 20 decodes
        // to 2.
        if (t == 0) {
            return t;
        }
        return t - 18;
    }
    #endregion

    #region 随机变量设置
    static private void _randomSeed() {
        if (_rad == null) {
            _rad = new System.Random();
        }
        // Next excludes its upper bound, so the seed lies in 1 to 65534.
        _seed = (ulong)_rad.Next(1, 65535);
    }
    #endregion

}
