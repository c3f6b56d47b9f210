/*
 * Maps each SkillKind to the name of one of this class's public methods, and RunFunc invokes that
 * method by reflection on this instance with the skill, its target and a position. RegisterFunc
 * must run before RunFunc; otherwise every kind is unknown and RunFunc does nothing. Two kinds
 * share a method: Npc_RemainTime uses ChangeGameTimelen and Npc_RemainHP uses ChangeMosterHp. The
 * screen-effect methods keep at most one object per skill, while Npc_Blind and Npc_Slow add a new
 * object at the given position on each use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class SkillFuncManager
{
    /// <summary>
    /// Values must match the method names exactly; a misspelt name makes GetMethod return null and
    /// the skill silently does nothing.
    /// </summary>
    private MultiDictionary<SkillKind,string> _funcMap = new MultiDictionary<SkillKind,string>();

    public SkillFuncManager()
    {
    }

    ~SkillFuncManager()
    {
        _funcMap.Clear();
        _funcMap = null;
    }

    public void RegisterFunc()
    {
        _funcMap.Add(SkillKind.ChangeMosterHp, "ChangeMosterHp");

        _funcMap.Add(SkillKind.ChangeGameTimelen, "ChangeGameTimelen");

        _funcMap.Add(SkillKind.ChangeUserGold, "ChangeUserGold");

        _funcMap.Add(SkillKind.FindRight, "FindRight");

        _funcMap.Add(SkillKind.Broom, "Broom");

        _funcMap.Add(SkillKind.Npc_Blind, "Npc_Blind");

        _funcMap.Add(SkillKind.Npc_Slow, "Npc_Slow");

        _funcMap.Add(SkillKind.Npc_RemainTime, "ChangeGameTimelen");

        _funcMap.Add(SkillKind.Npc_RemainHP, "ChangeMosterHp");

        _funcMap.Add(SkillKind.Npc_ChangeItemState, "Npc_ChangeItemState");

        _funcMap.Add(SkillKind.Npc_ChangeQuest, "Npc_ChangeQuest");

        _funcMap.Add(SkillKind.Npc_ChangeProp, "Npc_ChangeProp");

        _funcMap.Add(SkillKind.Fisheye, "Fisheye");

        _funcMap.Add(SkillKind.GrayscaleEffect, "GrayscaleEffect");

        _funcMap.Add(SkillKind.SepiaToneEffect, "SepiaToneEffect");

        _funcMap.Add(SkillKind.TwirlEffect, "TwirlEffect");

        _funcMap.Add(SkillKind.Vignetting, "Vignetting");
    }

    /// <summary>
    /// The first cast adds an ObjSkill; a repeat cast calls setTime on the existing one instead of
    /// adding a second. The other screen-effect methods below do the same.
    /// </summary>
    public void Fisheye(Skill s, EntryPK def, Vector3 pos)
    {
        ObjSkill objSkill = s.getObjSkillFirst();

        if (objSkill == null)
        {
            s.addObjSkill(new ObjSkill(s));
        }
        else
        {
            objSkill.setTime();
        }
    }

    public void GrayscaleEffect(Skill s, EntryPK def, Vector3 pos)
    {
        ObjSkill objSkill = s.getObjSkillFirst();

        if (objSkill == null)
        {
            s.addObjSkill(new ObjSkill(s));
        }
        else
        {
            objSkill.setTime();
        }
    }

    public void SepiaToneEffect(Skill s, EntryPK def, Vector3 pos)
    {
        ObjSkill objSkill = s.getObjSkillFirst();

        if (objSkill == null)
        {
            s.addObjSkill(new ObjSkill(s));
        }
        else
        {
            objSkill.setTime();
        }
    }

    public void TwirlEffect(Skill s, EntryPK def, Vector3 pos)
    {
        ObjSkill objSkill = s.getObjSkillFirst();

        if (objSkill == null)
        {
            s.addObjSkill(new ObjSkill(s));
        }
        else
        {
            objSkill.setTime();
        }
    }

    public void Vignetting(Skill s, EntryPK def, Vector3 pos)
    {
        ObjSkill objSkill = s.getObjSkillFirst();

        if (objSkill == null)
        {
            s.addObjSkill(new ObjSkill(s));
        }
        else
        {
            objSkill.setTime();
        }
    }

    public void RunFunc(Skill s, EntryPK def, Vector3 pos)
    {
        // Kinds that were never registered return here without any effect.
        if (!_funcMap.ContainsKey(s.Data.SkillKind)) return;

        RunStaticFunc(typeof(SkillFuncManager), _funcMap.FindOne(s.Data.SkillKind), new object[]{s, def, pos});
    }

    /// 通过反射运行类型中的方法 
    /// <param name="classType">类型</param> 
    /// <param name="funName">方法名称</param> 
    /// <param name="paramlist">参数列表</param> 
    private void RunStaticFunc(Type classType, string funName, object[] paramlist)
    {
        // GetMethod(string) searches public methods by name; a null result skips the call. The
        // argument array must match the method's (Skill, EntryPK, Vector3) signature.
        MethodInfo funA = classType.GetMethod(funName);

        if (funA != null)
        {
            funA.Invoke(this, paramlist);
        }
    }

    public object GetClassBySystemType(Type type)
    {
        // Uses the type's own assembly and its full name, so only types with a public
        // parameterless constructor can be made.
        return type.Assembly.CreateInstance(type.ToString());
    }

    public void ChangeMosterHp(Skill s, EntryPK def, Vector3 pos)
    {
        // The cast below needs def to be an Npc; any other EntryPK throws InvalidCastException.
        int add = (int)MainCharacter.Instance.talentFix(s, TalentFixType.VALUE);//计算添加属性
        ((Npc)def).Hp += add;//加在怪物身上
    }

    public void ChangeGameTimelen(Skill s, EntryPK def, Vector3 pos)
    {
        int addlen = (int)MainCharacter.Instance.talentFix(s, TalentFixType.VALUE);
        Singleton<GameLogic>.Instance.addTimeCount(addlen);
    }

    /// <summary>
    /// def must be a MainCharacter; the amount is the talent-adjusted value computed through
    /// MainCharacter.Instance.
    /// </summary>
    public void ChangeUserGold(Skill s, EntryPK def, Vector3 pos)
    {
        ((MainCharacter)def).Gold += (int)MainCharacter.Instance.talentFix(s, TalentFixType.VALUE);
    }

    public void FindRight(Skill s, EntryPK def, Vector3 pos)
    {
        Singleton<GameQuestManager>.Instance.FindRightOne();
    }

    public void Broom(Skill s, EntryPK def, Vector3 pos)
    {
        CharacterManager.Instance.cleanAllSkill();
    }

    public void Npc_Blind(Skill s, EntryPK def, Vector3 pos)
    {
        s.addObjSkill(new ObjSkill(s, pos));
    }

    public void Npc_Slow(Skill s, EntryPK def, Vector3 pos)
    {
        s.addObjSkill(new ObjSkill(s, pos));
    }

    public void Npc_ChangeItemState(Skill s, EntryPK def, Vector3 pos)
    {
        s.addObjSkill(new ObjSkill(s));
    }

    public void Npc_ChangeQuest(Skill s, EntryPK def, Vector3 pos)
    {
        // The bounds passed are 0 and the last index of QuestKeyArray.
        int index = MirebexTool.range(0, Singleton<GameQuestManager>.Instance.QuestKeyArray.Length - 1);
        Singleton<GameQuestManager>.Instance.RandQuest(Singleton<MeiObjManager>.Instance.TotalObjList, index);
    }

    public void Npc_ChangeProp(Skill s, EntryPK def, Vector3 pos)
    {
        List<ObjLogic> l = Singleton<GameQuestManager>.Instance.getWithQuestMeiObj(Singleton<MeiObjManager>.Instance.TotalObjList);
        // The number of indexes requested is the talent-adjusted skill value, drawn within the
        // bounds of the list of objects that have quests; each chosen object is then changed.
        List<int> index = MirebexTool.range(0, l.Count - 1, (int)MainCharacter.Instance.talentFix(s, TalentFixType.VALUE));

        foreach (int i in index)
        {
            Singleton<GameQuestManager>.Instance.changeMeiObj(l[i]);
        }
    }
}
