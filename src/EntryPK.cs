/*
 * Base for characters that own skills and items; both managers are built in the constructor around
 * this instance. AddGameItem adds or stacks an item, announces the change, and keeps the matching
 * skill at the item's skill level. oneSecUpdate and skillsUpdate forward their calls to every
 * skill the skill manager stores.
 */
using System;

public abstract class EntryPK : Entry
{
   protected int _hp;
    private int _level;
    private EntryType _type;
    private SkillManager _skillM;
    private GameItemManager _itemM;

    /// <summary>
    /// 用來記錄該帳號的流程
    /// </summary>
    private uint _process;

    /// <summary>
    /// Both managers are created here and receive this instance, so they exist before any item or
    /// skill call.
    /// </summary>
    public EntryPK() {
        _skillM = new SkillManager(this);
        _itemM = new GameItemManager(this);
	}

    public bool IsUser() {
        return Type == EntryType.Main || Type == EntryType.Player;
    }

    public static bool isMain(ulong charid) {
        if (MainCharacter.Instance == null) {
            return false;
        }
        return MainCharacter.Instance.UlongID == charid;
    }

    public bool isMain() {
        return Type == EntryType.Main;
    }

    /// <summary>
    /// add some count
    /// </summary>
    public PropLogic AddGameItem(int baseid, int count, int level) {
        // A new item starts at count. An existing one gains count unless its type is Hero or
        // Skill, e.g. an existing count of 3 plus 2 gives 5.
        PropLogic pl = itemM.getEntry(baseid);
        if (pl == null) {
            pl = PropLogic.create(baseid);
            pl.Count = count;
            itemM.addEntry(pl);
        } else if (pl.PropData.Type != ProtoCmd.ObjectType.Hero && pl.PropData.Type != ProtoCmd.ObjectType.Skill) {
            // ignore hero && skill
            pl.Count += count;
        }

        // A level of 0 leaves the item's current skill level as it is.
        if (level != 0) {
            pl.setSkillLv(level);
        }

        Messager.Broadcast<PropLogic,bool>(MainEType.ItemChangeToSer.ToString(), pl, true);

        // The skill is looked up by the item's SkillID and created at, or set to, the item's
        // SkillLv, so the skill level always follows the item after this call.
        Skill skill = skillM.getEntry(pl.PropData.SkillID);
        if (skill == null) {
            skill = Skill.create(pl.PropData.SkillID, pl.PropData.SkillLv, this);
            skillM.addSkill(skill);
        }else{
            skill.Data.Lv = pl.PropData.SkillLv;
        }

        return pl;
    }

    /// <summary>
    /// add some count
    /// </summary>
    public PropLogic AddGameItem(int baseid, int count) {
        return AddGameItem(baseid, count, 0);
    }


    public void oneSecUpdate() {
        foreach (Skill skill in skillM._dicState.ValueOneList) {
            skill.oneTimer();
        }
    }
    public void skillsUpdate() {
        foreach (Skill skill in skillM._dicState.ValueOneList) {
            skill.skillsUpdate();
        }
    }
    public EntryType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }
    public GameItemManager itemM {
        get { return _itemM; }
        set { _itemM = value; }
    }
    public uint Process
    {
        get { return _process; }
        set { _process = value; }
    }

    public SkillManager skillM {
        get { return _skillM; }
    }
}
