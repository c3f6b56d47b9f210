/*
 * Holds the starting values for a new character: HP, HP cap, an HP refill interval, gold, a gold
 * cap and starting items. It also parses a talent string into a map from talent keys to skill
 * values.
 */
using System;
using System.Collections.Generic;


public class NewCharConfig
{
    private int _maxHP = 5;
    public int MaxHP
    {
        get { return _maxHP; }
        set { _maxHP = value; }
    }

    private int _defaultHP = 5;
    public int DefaultHP
    {
        get { return _defaultHP; }
        set { _defaultHP = value; }
    }

    private int _updateHPTime = 1800;
    public int UpdateHPTime
    {
        get { return _updateHPTime; }
        set { _updateHPTime = value; }
    }

    private int _gold = 600;
    public int Gold
    {
        get { return _gold; }
        set { _gold = value; }
    }

    private int _maxGold = 100000000;
    public int MaxGold
    {
        get { return _maxGold; }
        set { _maxGold = value; }
    }

    private MultiDictionary<int, int> _itemDic = new MultiDictionary<int, int>();
    public MultiDictionary<int, int> ItemDic
    {
        get { return _itemDic; }
        set { _itemDic = value; }
    }
}

/// <summary>
/// 天賦技能 每一個天賦對應一個技能組合 技能組合中 有多個技能
/// 因為需求角色面板中 天賦是用技能來進行顯示
/// </summary>
public class TelentSkillData
{
    public string talent;
    private char[] _splitTalentSkill = new char[] { ';' };
    private char[] _splitSkill = new char[] { ',' };

    //key表示 天賦ID 和等級的組合 Map<ID[4bits]Level[4bits]>
    //value表示 技能ID 和等級的組合 Map<ID[6bits]Level[4bits]>
    public void GetTalentSkill(ref Dictionary<ulong, int> map)
    {
        // The expected format is pairs separated by ';', each pair being "key,value"; for example
        // "17,3;18,2" adds 17 → 3 and 18 → 2.
        String[] data = talent.Split(_splitTalentSkill);
        foreach (String s in data)
        {
            //策畫需求可能為空 不知道要幹嘛 為跳出循環
            String[] strs = s.Split(_splitSkill);
            // Any piece that does not split into exactly two parts ends the loop, so later pairs
            // are dropped; "1,2;;3,4" adds only 1 → 2, and a trailing ';' simply ends parsing.
            if (strs.Length != 2) break;

            // Dictionary.Add throws ArgumentException on a key already in the map, and Parse
            // throws FormatException on non-numeric text; map must already exist, since it is only
            // filled and never reassigned.
            map.Add(UInt64.Parse(strs[0]), Int32.Parse(strs[1]));
        }
    }
}
