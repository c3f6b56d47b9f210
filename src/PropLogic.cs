/*
 * Runtime state for one inventory item: its encrypted count, last use time, config and skill data.
 * create calls setData, which loads the config and skill and broadcasts the bind event through the
 * PropData setter. Using the item calls updateUseHistroy, which lowers the count and starts the
 * cooldown. oneSecUpdate then broadcasts the remaining cooldown fraction until it runs out.
 * onClick sends the use to the server in PVP or applies it locally in PVE.
 */
using UnityEngine;
using ProtoCmd;

[System.Serializable]
public class PropLogic
{
    [SerializeField]
    private ulong _lastUseTime;
    [SerializeField]
    private int _count;
    [SerializeField]
    private PropData _data;

    [SerializeField]
    private int _id;
    [SerializeField]
    private ObjectType _type;

    [SerializeField]
    private Configur_Skill _skillData;

    public Configur_Skill SkillData
    {
        get { return _skillData; }
        set { _skillData = value; }
    }
    public static PropLogic create(int id)
    {
        PropLogic pl = new PropLogic();
        pl.setData(id);
        return pl;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="id"></param>
    public void setData(int id)
    {
        //选择技能等级
        ulong lv = 0;
        // An unknown id returns before any state changes.
        PropData p = Configur.getProp(id);
        if (p == null)
        {
            return;
        }
        // An item that already has config keeps its current skill level. Reloading the config
        // therefore does not reset an upgraded level to the config default.
        if (PropData != null)
        {
            lv = (ulong)PropData.SkillLv;
        }
        else
        {
            lv = (ulong)p.SkillLv;
        }
        p.SkillLv = (int)lv; 
        PropData = p;
        // The skill config is chosen by the prop's skill id and the level settled above.
        SkillData = Configur.getSkill(PropData.SkillID, PropData.SkillLv);

    }

    public void setSkillLv(int lv)
    {
        // Updates the level in both the skill config and the prop config, for whichever of them is
        // loaded.
        if (SkillData != null)
        {
            SkillData.Lv = lv;
        }
        if (PropData != null)
        {
            PropData.SkillLv = lv;
        }
    }

    public void initBind(PropUI _Ui)
    {
        UIEventListener.Get(_Ui.button.gameObject).onClick = onClick;
    }

    void initBind()
    {
        if (PropData != null)
        {
            Messager.Broadcast<ObjectType, PropLogic>(MainEType.PropLogicInitBind.ToString(), PropData.Type, this);
        }
    }


    public bool canUse()
    {
        // Counts of 0 can never be used, whatever the cooldown.
        if (Count < 1)
        {
            return false;
        }
        // The cooldown is checked for Passive and State skills, the two that oneSecUpdate shows it
        // for. For cd 5, 5000 ms must pass since the last use.
        if ( SkillData.SkillOpMode == SkillOpMode.Passive
            || SkillData.SkillOpMode == SkillOpMode.State)
        {
            int cd = (int)MainCharacter.Instance.talentFix(this, TalentFixType.CD);
            // The subtraction is unsigned. After oneSecUpdate resets _lastUseTime to 0, the
            // difference is the whole clock value, so the cooldown check passes.
            if (GameApp.CurrentTime.Msecs - _lastUseTime < (ulong)(cd * 1000L))
            {
                return false;
            }
        }
        return true; 
    }
    public void resetCD()
    {
        // Broadcasting 0 tells listeners that no cooldown remains for this item type.
        Messager.Broadcast<ObjectType, float>(MainEType.UpdateItemCD.ToString(), PropData.Type, 0);
    }

    public void oneSecUpdate()
    {
        if (_lastUseTime == 0)
        {
            return;
        }
        if (SkillData.SkillOpMode == SkillOpMode.Passive
            || SkillData.SkillOpMode == SkillOpMode.State)
        {
            int cd2 = (int)MainCharacter.Instance.talentFix(this, TalentFixType.CD);
            if (cd2 > 0)
            {
                // The remaining fraction is 1 minus elapsed over the cooldown. For a 5-second
                // cooldown after 2000 ms, this gives 1 − 0.4 = 0.6.
                float CD = (float)( GameApp.CurrentTime.Msecs - _lastUseTime) / ((ulong)cd2 * 1000);
                float sa = 1.0f - CD;
                // Past the cooldown the fraction goes negative. The timer is then cleared, so
                // later ticks return early at the zero check.
                if (sa < 0)
                {
                    _lastUseTime = 0;
                    return;
                }
                Messager.Broadcast<ObjectType, float>(MainEType.UpdateItemCD.ToString(), PropData.Type, sa);
            }
        }  
    }

    public void updateUseHistroy()
    {
        // The Count setter broadcasts UpdateItem before the use time is stamped and the server
        // change is sent.
        Count--;
        _lastUseTime = GameApp.CurrentTime.Msecs;
        Messager.Broadcast<PropLogic, bool>(MainEType.ItemChangeToSer.ToString(), this, false);
    }

    public PropData PropData
    {
        get { return _data; }
        set
        {
            _data = value;
            initBind();
        }
    }

    public int Count
    {
        get { return Armour.decryptor(_count); }
        set
        {
            // Negative values are clamped to 0. The broadcast reads PropData.Type, so PropData
            // must be set before Count.
            if (value < 0)
            {
                value = 0;
            }
            _count = Armour.encrypt(value);
            Messager.Broadcast<ObjectType, PropLogic>(MainEType.UpdateItem.ToString(), PropData.Type, this); 
        }
    }

    public void onClick(GameObject go)
    {
        if (GameApp.Mode == GameMode.PVP)
        {
            // In PVP, clicks during a server sync are dropped; otherwise the server is asked to
            // apply the use. Modes other than PVP and PVE do nothing.
            if (!MirebexButton.isSynToServer)
            {
                MainCharacter.Instance.requestUseObj(this);
            } 
        }
        else if (GameApp.Mode == GameMode.PVE)
        {
            MainCharacter.Instance.useForNoNet(this, Npc.Instance.UlongID);
        }
    }

}
