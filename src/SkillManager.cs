/*
 * Keeps one owner's skills keyed by skill id, both in the base Manager map and in one of four maps
 * chosen by SkillOpMode. Props are resolved to their skill, which is created and registered on
 * first use; useSkill finds the target through CharacterManager and runs the skill's function
 * through SkillFuncManager. getTotalValue adds up the values of Passive and Forever skills of one
 * kind, and cleanSkill removes the objects held by State skills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillManager : Manager<int,Skill>
{
    private SkillFuncManager _funcM = null;

    private EntryPK _master = null;

    public MultiDictionary<int,Skill> _dicActive = new MultiDictionary<int,Skill>();
    public MultiDictionary<int, Skill> _dicPassive = new MultiDictionary<int,Skill>();
    public MultiDictionary<int, Skill> _dicForever = new MultiDictionary<int,Skill>();
    public MultiDictionary<int, Skill> _dicState = new MultiDictionary<int, Skill>();

    /// <summary>
    /// Leaves _master and _funcM null; useSkill needs an instance built with the master
    /// constructor.
    /// </summary>
    public SkillManager()
    {
    }

    public SkillManager(EntryPK master)
    {
        _master = master;

        _funcM = new SkillFuncManager();

        _funcM.RegisterFunc();
    }

    ~SkillManager()
    {
        _master = null;

        clear();

        _funcM = null;
    }

    /// <summary>
    /// 添加技能
    /// </summary>
    public override void addEntry(Skill sk)
    {
        Add(sk.Data.Id, sk);
    }

    /// <summary>
    /// 移除技能
    /// </summary>
    /// <param name="sk"></param>
    public override void removeEntry(Skill sk)
    {
        Remove(sk.Data.Id);
    }

    /// <summary>
    /// 根据技能id找出对应技能
    /// </summary>
    public override Skill getEntry(int id)
    {
        return getTValue(id);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="item">道具类</param>
    /// <param name="target">对象id</param>
    /// <param name="pos">坐标</param>
    /// <returns>返回是否使用成功</returns>
    public bool useSkill(PropLogic item, UInt64 target, Vector3 pos)
    {
        //检查道具可用性
        if (!item.canUse())
        {
            return false;
        }

        //获取技能
        Skill teskill = getSkill(item);
        if (teskill != null)
        {
            // The prop is counted only when a skill was found, but useSkill still runs; with a
            // null skill it logs and returns false.
            Singleton<ScoreManager>.Instance.addProp(item);
        }

        //释放技能
        return useSkill(teskill, target, pos);
    }

    public Skill getSkill(PropLogic item)
    {
        Skill skill = getEntry(item.PropData.SkillID);

        if (skill == null)
        {
            // Skills are cached by id, so the level only matters the first time an id is created.
            skill = getSkill(item.PropData.SkillID, item.PropData.SkillLv, _master);
        }

        return skill;
    }

    /// <summary>
    /// 获取技能
    /// </summary>
    public Skill getSkill(int id, int level, EntryPK m)
    {
        Skill skill = getEntry(id);

        if (skill == null)
        {
            skill = Skill.create(id, level, m);

            // addSkill puts the new skill both in its op-mode map and in the base map, so the next
            // getEntry finds it.
            addSkill(skill);
        }

        return skill;
    }

    /// <summary>
    /// 技能释放由客户端处理
    /// </summary>
    public bool useSkill(Skill s, UInt64 target,Vector3 pos)
    {
        if (s == null)
        {
            Debug.LogError("Skill null");
            return false;
        }

        EntryPK def = CharacterManager.Instance.getEntry(target);

        if (def == null)
        {
            Debug.LogError("target null");
            return false;
        }

        _funcM.RunFunc(s, def,pos);

        return true;
    }


    public bool useSkill(Skill s, UInt64 target, float skillvalue)
    {
        // The value is set on the shared cached skill before the cast, and the position is
        // Vector3.zero.
        s.Value = skillvalue;
        return useSkill(s, target, Vector3.zero);
    }

    public void cleanSkill()
    {
        List<Skill> sList = _dicState.ValueOneList;

        foreach (Skill s in sList)
        {
            s.removeAllObjSkill();
        }
    }

    public float getTotalValue(SkillKind k)
    {
        float result = 0.0f;
        List<Skill> sList = _dicPassive.ValueOneList;

        foreach (Skill s in sList)
        {
            if (s.Data.SkillKind == k)
            {
                // Example: a Passive skill of value 5 and a Forever skill of value 3 of the same
                // kind give 8; Active and State skills are not counted.
                result += s.Value;
            }
        }

        sList = _dicForever.ValueOneList;

        foreach (Skill s in sList)
        {
            if (s.Data.SkillKind == k)
            {
                result += s.Value;
            }
        }

        return result;
    }

    public void addSkill(Skill s)
    {
        if (s == null)
        {
            Debug.Log("s==null");
            return;
        }
        else if (s.Data==null)
        {
            Debug.Log("s.Data==null");
            return;
        }

        // A skill whose op mode is none of these four goes only into the base map.
        switch (s.Data.SkillOpMode)
        {
            case SkillOpMode.Active:
                _dicActive.Add(s.Data.Id, s);
                break;
            case SkillOpMode.Forever:
                _dicForever.Add(s.Data.Id, s);
                break;
            case SkillOpMode.Passive:
                _dicPassive.Add(s.Data.Id, s);
                break;
            case SkillOpMode.State:
                _dicState.Add(s.Data.Id, s);
                break;
        }
		
		addEntry(s);
    }

    public void removeSkill(Skill s)
    {
        // Unlike addSkill, this reads s.Data without a null check.
        switch (s.Data.SkillOpMode)
        {
            case SkillOpMode.Active:
                _dicActive.Remove(s.Data.Id);
                break;
            case SkillOpMode.Forever:
                _dicForever.Remove(s.Data.Id);
                break;
            case SkillOpMode.Passive:
                _dicPassive.Remove(s.Data.Id);
                break;
            case SkillOpMode.State:
                _dicState.Remove (s.Data.Id);
                break;
        }
		
		removeEntry(s);
    }
}
