/*
 * Counts energy pickups by colour in PVE mode and drives the colour gauges through MyEnergy3
 * broadcasts. Colour indexes 0, 1 and 2 map to Yellow, Green and Purple in both directions. Once a
 * colour reaches three pickups a ShotStart broadcast goes out; shot later applies every colour's
 * stack and empties all the gauges.
 */
using UnityEngine;
using ProtoCmd;
using System.Collections.Generic;

public class PveEnergyManager : Singleton<PveEnergyManager> {

    private const int attackNowCountConst = 3;
    private MultiDictionary<Enum_Energy, EnergyLogic> _dic = new MultiDictionary<Enum_Energy, EnergyLogic>(true); 

    public void reset()
    {
        resetMyEnergy3();
    }
    
    /// <summary>
    /// Any colour other than these three, None included, maps to index 0.
    /// </summary>
    int getIndex(Enum_Energy type)
    {
        int index = 0;
        switch (type)
        {
            case Enum_Energy.Yellow:
                index = 0;
                break;
            case Enum_Energy.Green:
                index = 1;
                break;
            case Enum_Energy.Purple:
                index = 2;
                break;
        }
        return index;
    }

    Enum_Energy getTypeEnergy(int n)
    {
        Enum_Energy r = Enum_Energy.None;
        switch (n)
        {
            case 0:
                r = Enum_Energy.Yellow;
                break;
            case 1:
                r = Enum_Energy.Green;
                break;
            case 2:
                r = Enum_Energy.Purple;
                break;
        }
        return r;
    }

    /// <summary>
    /// Every call first adjusts the opponent's skill by -1, even when the colour is switched off in
    /// GameSave.Energys or the mode is not PVE. The gauge value is the count over three: a second
    /// yellow pickup sends index 0 with 2 / 3 ≈ 0.67, and each pickup past the third sends
    /// ShotStart again.
    /// </summary>
    public void addEnergy(Vector3 pos, int n)
    {
        dAttSkillVal(-1);
        if (!SingletonT<GameSave>.Instance.Energys[n])
        {
            return;
        }
        if (GameApp.Mode == GameMode.PVE)
        {
            Enum_Energy tmp = getTypeEnergy(n);
            _dic.Add(tmp, new EnergyLogic(tmp));

            int c = _dic.getCount(tmp);
            Messager.Broadcast<int, float>(MainEType.MyEnergy3.ToString(), n, c / (float)attackNowCountConst);
            if (c >= attackNowCountConst)
            {
                shotStart(n);
            }
        }
    }

    //调整对手的技能进度
    public void dAttSkillVal(int val)
    {
        Skill skill = Skill.create(900, 1, MainCharacter.Instance);
        if (skill != null)
        {
            MainCharacter.Instance.skillM.useSkill(skill, Npc.Instance.UlongID, val);
        }
    }

    /// <summary>
    /// The first EnergyLogic of each colour receives that colour's stack size through dSkill;
    /// fSkill runs only when the stack is exactly three.
    /// </summary>
    public void shot(object o)
    {
        Debug.Log("shotshotshotshotshotshot");
        List<List<EnergyLogic>> vl =  _dic.ValueList;
        foreach (var colour in vl)
        {
            EnergyLogic e = colour[0];
            int n = colour.Count;

            e.dSkill(n);
            if (n == attackNowCountConst)
            {
                e.fSkill();
            }
        }
        resetMyEnergy3();
    }

    void shotStart(int n)
    {
        Messager.Broadcast<int>(MainEType.ShotStart.ToString(), n);
    }

    /// <summary>
    /// Zeroes the gauge of each colour that has pickups, then clears them; colours without pickups
    /// get no broadcast.
    /// </summary>
    void resetMyEnergy3()
    {
        List<Enum_Energy> keys = _dic.KeyList;
        for (int i = 0; i < keys.Count; ++i)
        {
            Messager.Broadcast<int, float>(MainEType.MyEnergy3.ToString(), getIndex(keys[i]), 0);
        }
        _dic.Clear();
    }
}
