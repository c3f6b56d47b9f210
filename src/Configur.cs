/*
 * Holds game tuning constants and serialized lists of language, item, level, skill, prop, energy
 * and shop records as a Unity asset, and turns those lists into static lookups. init on a loaded
 * instance copies each list into its own static MultiDictionary, keyed by id, sprite name, packed
 * skill id and level, energy type or language text. The static get methods read only those
 * dictionaries, so they need no asset reference but find nothing that init has not indexed.
 * getLanguage falls back to returning the key itself when no translation or no saved language is
 * available.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 存放数据库
/// </summary>
public class Configur : ScriptableObject {
    public List<string> tipTrick;
    public Enum_Language language;
    public int timeGame = 60;

    public int starGoldConst = 5;
    public float[] scoreStar = { 1f, 1.2f, 1.5f };

    public int timeConst = 50;
    public int damageConst = 100;
    public int energyConst = 500;
    public int magnConst = 1000;
    public int clockConst = 1000;
    public int broomConst = 1000;

    /// <summary>
    /// HideInInspector keeps these lists out of the default inspector while SerializeField still
    /// saves them with the asset; the public properties below expose them for reading and
    /// replacing.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    List<LanguageData> _languageList = new List<LanguageData>();
    [HideInInspector]
    [SerializeField]
    List<SMeiObjData> _sItemList = new List<SMeiObjData>();
    [SerializeField]
    [HideInInspector]
    List<MeiObjData> _itemList = new List<MeiObjData>();
    [SerializeField]
    [HideInInspector]
    List<LevelData> _levelList = new List<LevelData>();
    [HideInInspector]
    [SerializeField]
    List<Configur_Skill> _skillList = new List<Configur_Skill>();
    [HideInInspector]
    [SerializeField]
    List<PropData> _propList = new List<PropData>();
    [HideInInspector]
    [SerializeField]
    List<EnergyData> _energyList = new List<EnergyData>();
    [HideInInspector]
    [SerializeField]
    List<ShopData> _shopItemList = new List<ShopData>();

    public List<ShopData> ShopItemList {
        get { return _shopItemList; }
        set { _shopItemList = value; }
    }

    public List<SMeiObjData> SitemList {
        get { return _sItemList; }
        set { _sItemList = value; }
    }

    public List<EnergyData> EnergyList {
        get { return _energyList; }
        set { _energyList = value; }
    }

    public List<PropData> PropList {
        get { return _propList; }
        set { _propList = value; }
    }

    public List<Configur_Skill> SkillList {
        get { return _skillList; }
        set { _skillList = value; }
    }

    public List<MeiObjData> ItemList {
        get { return _itemList; }
        set { _itemList = value; }
    }

    public List<LanguageData> LanguageList {
        get { return _languageList; }
        set { _languageList = value; }
    }

    public List<LevelData> LevelList {
        get { return _levelList; }
        set { _levelList = value; }
    }

    public void initShopItem() {
        for (int i = 0; i < ShopItemList.Count; i++) {
            // Entries are keyed by ShopData.Id, the same key getShopItem looks up.
            shopItemDic.Add(ShopItemList[i].Id, ShopItemList[i]);
        }
    }
    /// <summary>
    /// These dictionaries are static, so every Configur instance shares them; calling init again
    /// adds each record to them a second time.
    /// </summary>
    public static MultiDictionary<string, LanguageData> languageDic = new MultiDictionary<string, LanguageData>();
    public static MultiDictionary<string, SMeiObjData> sItemDic = new MultiDictionary<string, SMeiObjData>();
    public static MultiDictionary<string, MeiObjData> itemDic = new MultiDictionary<string, MeiObjData>();
    public static MultiDictionary<int, LevelData> levelDic = new MultiDictionary<int, LevelData>();
    public static MultiDictionary<ulong, Configur_Skill> skillDic = new MultiDictionary<ulong, Configur_Skill>();
    public static MultiDictionary<int, PropData> propDic = new MultiDictionary<int, PropData>();
    public static MultiDictionary<Enum_Energy, EnergyData> energyDic = new MultiDictionary<Enum_Energy, EnergyData>();
    public static MultiDictionary<int, ShopData> shopItemDic = new MultiDictionary<int, ShopData>();

    public static ShopData getShopItem(int id) {
        return shopItemDic.FindOne(id);
    }

    public void initItem() {
        for (int i = 0; i < ItemList.Count; i++) {
            // Items are keyed by their sprite name, so getItem takes the sprite name rather than
            // an id.
            itemDic.Add(ItemList[i].NameSprite, ItemList[i]);
        }
    }

    public void initSItem() {
        for (int i = 0; i < SitemList.Count; i++) {
            sItemDic.Add(SitemList[i].NameSprite, SitemList[i]);
        }
    }

    ///<summary>
    /// 通过名字获取道具数据
    ///</summary>
    public static SMeiObjData getSItem(string spriteName) {
        return sItemDic.FindOne(spriteName);
    }



    ///<summary>
    /// 通过名字获取道具数据
    ///</summary>
    public static MeiObjData getItem(string spriteName) {
        return itemDic.FindOne(spriteName);
    }

    public void initProp() {
        for (int i = 0; i < PropList.Count; i++) {
            propDic.Add(PropList[i].Id, PropList[i]);
        }
    }

    public static PropData getProp(int id) {
        return propDic.FindOne(id);
    }



    ///<summary>
    /// 一开始初始化配置
    ///</summary>
    public void init() {
        // Each step fills only its own dictionary, so the order of these calls changes no lookup;
        // the static getters return results only after this has run.
        this.initLanguage();
        this.initItem();
        this.initSItem();
        this.initLeve();
        this.initSkill();
        this.initProp();
        this.initEnergy();
        this.initShopItem();

    }
    public void initEnergy() {
        for (int i = 0; i < EnergyList.Count; i++) {
            energyDic.Add(EnergyList[i].Type, EnergyList[i]);
        }
    }
    public static EnergyData getEnergy(Enum_Energy type) {
        return energyDic.FindOne(type);
    }
    public void initLeve() {
        for (int i = 0; i < LevelList.Count; i++) {
            levelDic.Add(LevelList[i].Id, LevelList[i]);
        }
    }

    public static LevelData getLevel(int id) {
        return levelDic.FindOne(id);
    }

    public void initSkill() {
        for (int i = 0; i < SkillList.Count; i++) {
            // Keying by the packed id and level keeps one entry per level of the same skill, so
            // getSkill(id, level) finds that exact level row.
            skillDic.Add(Configur_Skill.UniqueID(SkillList[i].Id, SkillList[i].Lv), SkillList[i]);
        }
    }

    public static Configur_Skill getSkill(int id, int level) {
        return skillDic.FindOne(Configur_Skill.UniqueID(id, level));
    }

    public void initLanguage() {
        for (int i = 0; i < LanguageList.Count; i++) {
            // Each record is indexed under both its Chinese and its English text, so either can be
            // passed as the key; the ChinaFan text is not a key.
            languageDic.Add(LanguageList[i].China, LanguageList[i]);
            languageDic.Add(LanguageList[i].English, LanguageList[i]);
        }
    }

    public static string getLanguage(string key) {
        // Without a GameSave instance there is no chosen language, so the key comes back
        // untranslated.
        if (SingletonT<GameSave>.Instance == null) {
            return key;
        }
        return getLanguage(key, SingletonT<GameSave>.Instance.Language);
    }

    public static string getLanguage(string key, Enum_Language language) {
        // A null lookup result counts as a miss and falls through to returning the key.
        LanguageData _temp = languageDic.FindOne(key);
        if (_temp != null) {
            // Only the three listed languages have a case; any other Enum_Language value also
            // returns the key. Example: for a record whose English text is Start, looking up Start
            // with Enum_Language.China returns that record's China text.
            switch (language) {
                case Enum_Language.China:
                    return languageDic.FindOne(key).China;
                case Enum_Language.English:
                    return languageDic.FindOne(key).English;
                case Enum_Language.ChinaFan:
                    return languageDic.FindOne(key).ChinaFan;

            }
        }
        return key;
    }
}

/// <summary>
/// Serializable row for one skill at one level; Unity saves its private fields and the properties
/// expose them.
/// </summary>
[System.Serializable]
public class Configur_Skill {
    [SerializeField]
    int _id;
    [SerializeField]
    int _lv;
    [SerializeField]
    string _name;
    [SerializeField]
    SkillKind _skillKind;
    [SerializeField]
    SkillOpMode _skillOpMode;
    [SerializeField]
    ProtoCmd.SkillTarget _skillTarget;
    [SerializeField]
    float _value;
    [SerializeField]
    int _timeCD;
    [SerializeField]
    int _timeDuration;
    [SerializeField]
    int _gold;
    [SerializeField]
    string _tip;
    /// <summary>
    /// Each talent list starts empty rather than null.
    /// </summary>
    [SerializeField]
    List<SkillKind> _cdTalent = new List<SkillKind>();
    [SerializeField]
    List<SkillKind> _timeTalent = new List<SkillKind>();
    [SerializeField]
    List<SkillKind> _valueTalent = new List<SkillKind>();

    /// <summary>
    /// Packs id into the upper 32 bits and level into the lower 32, so each id and level pair gets
    /// its own key. Example: UniqueID(3, 2) = 3 × 4294967296 + 2 = 12884901890. level must be
    /// non-negative, since casting a negative int to ulong also sets the upper 32 bits and
    /// overwrites the id part.
    /// </summary>
    public static ulong UniqueID(int id, int level) {
        return ((ulong)id << 32) | ((ulong)level);
    }

    public int Gold {
        get { return _gold; }
        set { _gold = value; }
    }


    public int Id {
        get { return _id; }
        set { _id = value; }
    }

    public int Lv {
        get { return _lv; }
        // The setter only raises the level: a new instance starts at 0 and accepts any positive
        // value, but with Lv at 3, setting 1 leaves it at 3.
        set { if (value > Lv) { _lv = value; } }
    }

    public string Name {
        get { return _name; }
        set { _name = value; }
    }

    public SkillKind SkillKind {
        get { return _skillKind; }
        set { _skillKind = value; }
    }

    public SkillOpMode SkillOpMode {
        get { return _skillOpMode; }
        set { _skillOpMode = value; }
    }

    public ProtoCmd.SkillTarget SkillTarget {
        get { return _skillTarget; }
        set { _skillTarget = value; }
    }

    public int TimeCD {
        get { return _timeCD; }
        set { _timeCD = value; }
    }

    public int TimeDuration {
        get { return _timeDuration; }
        set { _timeDuration = value; }
    }

    public string Tip {
        get { return _tip; }
        set { _tip = value; }
    }

    public float Value {
        get { return _value; }
        set { _value = value; }
    }

    public List<SkillKind> CdTalent {
        get { return _cdTalent; }
        set { _cdTalent = value; }
    }
    public List<SkillKind> TimeTalent {
        get { return _timeTalent; }
        set { _timeTalent = value; }
    }
    public List<SkillKind> ValueTalent {
        get { return _valueTalent; }
        set { _valueTalent = value; }
    }

}


/// <summary>
/// One translated text in three languages; Configur indexes each record by its China and English
/// strings.
/// </summary>
[System.Serializable]
public class LanguageData {
    [SerializeField]
    string _china;
    [SerializeField]
    string _english;
    [SerializeField]
    string _chinaFan;
    public string China {
        get { return _china; }
        set { _china = value; }
    }

    public string English {
        get { return _english; }
        set { _english = value; }
    }

    public string ChinaFan {
        get { return _chinaFan; }
        set { _chinaFan = value; }
    }
}
