/*
 * Holds one shop entry built from a server shop record and the local shop configuration, keeps its
 * price and lock state current, and performs the purchase when its ShopUI is clicked. The
 * constructor fills the fields, calls updateData to derive price and lock from what MainCharacter
 * already owns, and attaches onClick. onClick calls buy, which either spends in-game gold or
 * starts an in-app purchase through IABUtils for items whose PropData type is Gold. After a
 * purchase, updateData and ShopUI.updateShopDataChange repaint the entry.
 */
using UnityEngine;

public class ShopLogic
{
    /// <summary>
    /// Set only when the server price has a fractional part, such as 0.99; whole prices go to Gold
    /// instead.
    /// </summary>
    public float fGold;

    //商品的配置ID
    private int _id;
    /// <summary>
    /// 物品类型 hero.vegetables.skill.special
    /// </summary>
    private ProtoCmd.ObjectType _type;
    /// <summary>
    /// 对应的物品ID
    /// </summary>
    private int _objID;
    /// <summary>
    /// 对应的物品数量
    /// </summary>
    private int _objCount;
    /// <summary>
    /// 价格
    /// </summary>
    private int _gold;

    /// <summary>
    /// 商品提示
    /// </summary>
    private string _tips;

    /// <summary>
    /// Shop tab the entry belongs to; updateData, buy's analytics and ShopUI all branch on it,
    /// while buy's purchase path follows Item.Type.
    /// </summary>
    private ProtoCmd.ObjectType _caseType;
    /// <summary>
    /// 实例公式物品
    /// </summary>
    private PropData _item;
    /// <summary>
    /// 可购买的技能物品
    /// </summary>
    private bool _hasSkillItem;
    /// <summary>
    /// 技能ID
    /// </summary>
    private int _skillid;
    /// <summary>
    /// 技能等级
    /// </summary>
    private int _skilllv;
    // 是否 被锁住，不需要金币购买
    private bool _lock = false;
    /// <summary>
    /// 商品UI
    /// </summary>
    private ShopUI _ui;

    public ShopLogic(ProtoCmd.ObjectType type, ShopUI newUI, ProtoCmd.ResponseShopData.ShopData data)
    {
        _ui = newUI;

        Id = data.id;
        // A price with a fraction is kept as the float fGold and leaves Gold unset; whole prices
        // go through Gold, with negatives clamped to 0. Example: 120 sets Gold to 120, and -5 sets
        // it to 0.
        if (data.gold % 1 != 0)
        {
            fGold = data.gold;
        }
        else
        {
            if (data.gold < 0)
            {
                Gold = 0;
            }
            else
            {
                Gold = (int)data.gold;
            }
        }
        
        CaseType = type;
        // Object id, count, tip and PropData come from the shop configuration by Id; with no
        // config row they keep their defaults.
        ShopData shopData = Configur.getShopItem(Id);
        if (shopData != null)
        {
            ObjID = shopData.Objid;
            ObjCount = shopData.Objcount;

            Tips = shopData.Tips;

            Item = Configur.getProp(ObjID);
            if (Item == null)
            {
                Debug.Log("商店数据错误, ID=" + Id + " ObjID=" + ObjID);
            }
        }
        // updateData derives price and lock and paints the UI once before clicks are handled.
        updateData();
        UIEventListener.Get(_ui.gameObject).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        if (_ui != null)
        {
            // The UI is repainted here only when buy reports a completed in-game-gold purchase;
            // starting an in-app purchase returns false.
            if (buy())
            {
                _ui.updateShopDataChange(this);
            }
        }
        // Runs on every click, bought or not: for hero entries, a checked checkbox makes this
        // entry's configured object the current hero, and ShopUI enables that checkbox only for
        // owned heroes.
        if (CaseType == ProtoCmd.ObjectType.Hero)
        {
            UICheckbox checkbox = _ui.GetComponent<UICheckbox>();
            if (checkbox.isChecked)
            {
                Debug.Log("isChecked");
                ShopData shopData = Configur.getShopItem(Id);
                MainCharacter.Instance.CurHeroID = shopData.Objid;
            }
        }
    }

    #region get set

    /// <summary>
    /// 加密存储的金币价格
    /// </summary>
    public int Gold
    {
        get
        {
            // The field holds Armour.encrypt's output, so _gold is read and written only through
            // this property, and every check such as Gold == 0 decrypts again.
            return Armour.decryptor(_gold);
        }
        set
        {
            _gold = Armour.encrypt(value);
        }
    }

    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public PropData Item
    {
        get
        {
            return _item;
        }
        set
        {
            _item = value;
        }
    }

    public int ObjCount
    {
        get
        {
            return _objCount;
        }
        set
        {
            _objCount = value;
        }
    }

    public int ObjID
    {
        get
        {
            return _objID;
        }
        set
        {
            _objID = value;
        }
    }

    public ProtoCmd.ObjectType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public string Tips
    {
        get
        {
            return _tips;
        }
        set
        {
            _tips = value;
        }
    }

    public string itemAltas
    {
        get
        {
            // Empty atlas and sprite names come back when no PropData was found, and ShopUI passes
            // them on to changeOtherObjSprite.
            if (Item != null)
            {
                return Item.NameAtlas;
            }
            return string.Empty;
        }
    }

    public string itemSprite
    {
        get
        {
            if (Item != null)
            {
                return Item.NameSprite;
            }
            return string.Empty;
        }
    }

    public ProtoCmd.ObjectType CaseType
    {
        get
        {
            return _caseType;
        }
        set
        {
            _caseType = value;
        }
    }

    public bool Lock
    {
        get
        {
            return _lock;
        }
        set
        {
            _lock = value;
        }
    }

    public int Skilllv
    {
        get
        {
            return _skilllv;
        }
        set
        {
            _skilllv = value;
        }
    }

    #endregion

    public void updateData()
    {
        // Early returns, taken when a config row is missing or the entry locks, skip both the -1
        // price log and the repaint at the end.
        _hasSkillItem = false;
        switch (CaseType)
        {
            case ProtoCmd.ObjectType.Hero:
                {
                    // An unowned hero is priced from the skill config for its PropData SkillID and
                    // SkillLv, unless the server already gave a nonzero price; an owned hero
                    // locks, which ShopUI shows as a selectable checkbox.
                    PropLogic heroConfig = MainCharacter.Instance.itemM.getEntry(ObjID);
                    if (heroConfig == null)
                    {
                        _skillid = Item.SkillID;
                        Configur_Skill hero = Configur.getSkill(_skillid, Item.SkillLv);
                        if (hero == null)
                        {
                            return;
                        }
                        Gold = Gold == 0 ? hero.Gold : Gold;
                    }
                    else
                    {
                        Lock = true;
                        return;
                    }
                }
                break;
            case ProtoCmd.ObjectType.Skill:
                {
                    // An unowned skill is priced like an unowned hero; an owned one is offered as
                    // its next level.
                    PropLogic skilllvTmp = MainCharacter.Instance.itemM.getEntry(ObjID);
                    if (skilllvTmp == null)
                    {
                        _skillid = Item.SkillID;
                        Configur_Skill skilllv = Configur.getSkill(_skillid, Item.SkillLv);
                        if (skilllv == null)
                        {
                            return;
                        }
                        Gold = Gold == 0 ? skilllv.Gold : Gold;
                    }
                    else
                    {
                        _skillid = skilllvTmp.SkillData.Id;
                        Skilllv = skilllvTmp.SkillData.Lv;

                        // The next level's price always replaces the server price. Example: owning
                        // level 2 prices the entry from the level 3 config; with no level 3 row
                        // the entry locks and ShopUI shows MaxLevel.
                        Configur_Skill skilllv = Configur.getSkill(_skillid, Skilllv + 1);
                        if (skilllv == null)
                        {
                            Lock = true;
                            return;
                        }
                        _hasSkillItem = true;
                        Gold = skilllv.Gold;
                    }
                }
                break;
            case ProtoCmd.ObjectType.Special:
                {
                    // Special entries never lock and are priced like an unowned hero.
                    _skillid = Item.SkillID;
                    Configur_Skill skilllv = Configur.getSkill(_skillid, Item.SkillLv);
                    if (skilllv == null)
                    {
                        return;
                    }
                    Gold = Gold == 0 ? skilllv.Gold : Gold;
                }
                break;
            // Gold-type entries keep the constructor's price untouched.
            case ProtoCmd.ObjectType.Gold:
                {
                    
                }
                break;
        }
        if (Gold == -1)
        {
            Debug.Log("商店价格错误！！！");
        }
        if (_ui != null)
        {
            _ui.updateShopDataChange(this);
        }
    }

    // 购买成功刷新商店信息
    public bool buy()
    {
        // A locked entry, such as an owned hero or a skill at max level, cannot be bought.
        if (MainCharacter.Instance == null || Item == null || Lock)
        {
            return false;
        }
        // In-app gold purchases are checked in order: billing support, a purchase already in
        // progress, the server connection, then the gold cap. Each failure shows a tip and returns
        // false.
        if (Item.Type == ProtoCmd.ObjectType.Gold)
        {
            if (!IABUtils.IsSupport)
            {
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), new MultiDictionary<string, object>() { { "val", "您当前账户未开通谷歌钱包" } });
                return false;
            }

            if (IABUtils.IsWorking)
            {
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), new MultiDictionary<string, object>() { { "val", "正在处理,请稍后" } });
                return false;
            }
            if(!Singleton<CNetClient>.Instance.isConnected()){
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), new MultiDictionary<string, object>() { { "val", "服务器断开连接,购买将无法同步存档,请稍后再尝试" } });
                return false;
            }
            // The cap leaves a margin of 1000000 below MaxGold. Example: with MaxGold at 10000000,
            // holding 9000000 or more blocks the purchase.
            if (MainCharacter.Instance.Gold >= (Database.newCharConfig.MaxGold - 1000000))
            {
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), new MultiDictionary<string, object>() { { "val", "金币存量过多，购买失败" } });
                return false;
            }

            // The product id is the entry Id with the eyes_ prefix. buy returns false after
            // starting the purchase, so onClick does not repaint.
            IABUtils.purchase("eyes_" + Id.ToString());
            FlUtil.clickEvt("btn_shop", "btn_gold", ObjID.ToString());
            Debug.Log("支付购买" + Id);
            return false;
        }
        // Entries whose Gold is zero or negative cannot be bought with in-game gold.
        if (Gold <= 0)
        {
            return false;
        }
        // Only when affordable: a skill entry upgrades the owned skill, an Hp entry heals, and
        // anything else adds ObjCount of ObjID to the inventory and broadcasts the change.
        if (MainCharacter.Instance.Gold >= Gold)
        {
            if (_hasSkillItem)
            {
                Skill skill = MainCharacter.Instance.skillM.getEntry(_skillid);
                if (skill != null)
                {
                    // Skill.upgrade takes the price (the next level's, as Gold here) only when it
                    // succeeds; the inventory copy's level is kept in step with the skill.
                    if (skill.upgrade())
                    {
                        PropLogic skillitem = MainCharacter.Instance.itemM.getEntry(ObjID);
                        skillitem.SkillData.Lv++;
                        skillitem.PropData.SkillLv = skillitem.SkillData.Lv;
                        MainCharacter.Instance.itemM.addEntry(skillitem);
                        Skilllv = skillitem.SkillData.Lv;
                        Messager.Broadcast<PropLogic, bool>(MainEType.ItemChangeToSer.ToString(), skillitem, false);
                    }
                }

            }
            else
            {
                if (Item.Type == ProtoCmd.ObjectType.Hp)
                {
                    // With hp already full, nothing is healed and no gold is taken, and the method
                    // still goes on to return true.
                    if (!MainCharacter.Instance.hpIsFull())
                    {
                        MainCharacter.Instance.Hp += ObjCount;
                        MainCharacter.Instance.Gold -= Gold;
                    }
                }
                else
                {
                    PropLogic newPropItem = MainCharacter.Instance.AddGameItem(ObjID, ObjCount);
                    MainCharacter.Instance.Gold -= Gold;
                    
                    Messager.Broadcast<PropLogic, bool>(MainEType.ItemChangeToSer.ToString(), newPropItem, false);
                }
            }
            // Logs a click event for each shop tab except Gold.
            switch (CaseType)
            {
                case ProtoCmd.ObjectType.Hero:
                    FlUtil.clickEvt("btn_shop", "btn_role", ObjID.ToString());
                    break;
                case ProtoCmd.ObjectType.Skill:
                    FlUtil.clickEvt("btn_shop", "btn_skill", ObjID.ToString());
                    break;
                case ProtoCmd.ObjectType.Special:
                    FlUtil.clickEvt("btn_shop", "btn_item", ObjID.ToString());
                    break;
            }
            // updateData reprices the entry, for example moving an upgraded skill to its next
            // level's price or locking it at max level, and it repaints before true is returned.
            updateData();
            return true;
        }
        else
        {
            Messager.Broadcast<MultiDictionary<string,object>>(MainEType.ShowTipMenu.ToString(), new MultiDictionary<string, object>() { { "val", "金币不足！是否前往商店购买?" }, { "x",true} });
        }
        return false;
    }
}
