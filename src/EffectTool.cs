/*
 * Keeps one prefab per effect type in a static dictionary and spawns copies of them. init must
 * fill effectDic before any creatEffect call, because every spawn looks its prefab up there. The
 * creatEffect overloads build on each other: the base one instantiates and places the copy, the
 * others then set TimeLive and Destination, and creatEffectScore adds a rising text label.
 */
using System;
using UnityEngine;

public static class EffectTool
{

    /// <summary>
    /// Keyed by MirebexEffect.Type and filled only by init.
    /// </summary>
    public static MultiDictionary<Enum_Effect, MirebexEffect> effectDic = new MultiDictionary<Enum_Effect, MirebexEffect>();

    /// <summary>
    /// Loads every MirebexEffect prefab under Resources/Prefab. When two prefabs share a Type, the
    /// first one loaded wins and the rest are only logged.
    /// </summary>
    public static void init()
    {
        UnityEngine.Object[] objArr = Resources.LoadAll("Prefab", typeof(MirebexEffect));
        for (int i = 0; i < objArr.Length; i++)
        {
            MirebexEffect e = objArr[i] as MirebexEffect;
            if (effectDic.ContainsKey(e.Type))
            {
                Debug.Log("Effect " + e.Type + "重复 " + e.name);
            }
            else
            {
                effectDic.Add(e.Type, e);
            }
        }
    }

    public static MirebexEffect creatEffect(Vector3 pos, Enum_Effect type, float time)
    {
        MirebexEffect mirebex = creatEffect(pos, type);
        mirebex.TimeLive = time;
        return mirebex;
    }

    public static MirebexEffect creatEffect(Vector3 pos, Enum_Effect type, float time, Vector3 destination)
    {
        MirebexEffect mirebex = creatEffect(pos, type, time);
        mirebex.Destination = destination;
        return mirebex;
    }

    public static MirebexEffect creatEffect(Vector3 pos, Enum_Effect type)
    {
        // Instantiate clones the stored prefab, so the dictionary entry itself is never moved or
        // changed.
        MirebexEffect mirebex = UnityEngine.Object.Instantiate(effectDic.FindOne(type)) as MirebexEffect;
        // The copy sits 1 unit lower on z than the given point, e.g. (2, 3, 0) becomes (2, 3, -1),
        // and StartPos records that adjusted spot.
        mirebex.transform.position = new Vector3(pos.x, pos.y, pos.z - 1f);
        mirebex.StartPos = mirebex.transform.position;
        return mirebex;
    }

    /// <summary>
    /// The prefab must have a MirebexLabel child and a TweenPosition on its root, or this throws.
    /// </summary>
    private static MirebexEffect EffectScore(Vector3 pos, Enum_Effect type, string val)
    {
        MirebexEffect mirebex = creatEffect(pos, type);
        MirebexLabel s = mirebex.GetComponentInChildren<MirebexLabel>();
        TweenPosition t = mirebex.GetComponent<TweenPosition>();
        t.from = mirebex.transform.position;
        // The tween carries the label from its spawn point to 40 units above it.
        t.to = mirebex.transform.position + new Vector3(0f, 40f, 0f);
        t.enabled = true;
        s.setTxt(val);
        return mirebex;
    }

    public static MirebexEffect creatEffectScore(Vector3 pos, Enum_Effect type, float val)
    {
        // A type with no branch below leaves score null, and that null is passed on to setTxt.
        string score = null;
        if (type == Enum_Effect.GoldAdd)
        {
            score = "+" + val + "$";
        }
        else if (type == Enum_Effect.ScoreAdd)
        {
            score = "+" + val;
        }
        else if (type == Enum_Effect.TimeAdd)
        {
            score = "+" + val + "S";
        }
        else if (type == Enum_Effect.TiemLessen)
        {
            // No "+" is prepended here, so a val of -5 shows as "-5S".
            score = val + "S";
        }
        else if (type == Enum_Effect.TipFinish)
        {
            score = Configur.getLanguage("提示完成奖励") + "\n[00ff00]+" + val + "S[-]";
        }
        return EffectScore(pos, type, score);
    }

}
