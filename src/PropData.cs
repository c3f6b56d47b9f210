/*
 * Config record for an item: id, name, type, the skill it triggers and its level, and atlas and
 * sprite name pairs for the normal, level, fail and win images. MessageLogic uses NameAtlas and
 * NameSprite for a request's item icon. PropLogic passes SkillID and SkillLv to Configur.getSkill.
 */
using UnityEngine;
using ProtoCmd;

[System.Serializable]
public class PropData
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private string _name;
    [SerializeField]
    private ObjectType _type;
    /// <summary>
    /// Together with the skill level, chooses the skill config that PropLogic.setData loads.
    /// </summary>
    [SerializeField]
    private int _skillID;
    /// <summary>
    /// Holds the level in Armour-encrypted form; only the SkillLv property reads or writes it in
    /// clear.
    /// </summary>
    [SerializeField]
    private int _skillLv;
    [SerializeField]
    private string _nameAtlas;
    [SerializeField]
    private string _nameSprite;
    /// <summary>
    /// The Lv, Fail and Win pairs name separate images for those displays, each given as an atlas
    /// plus a sprite name.
    /// </summary>
    [SerializeField]
    private string _nameLvAtlas;
    [SerializeField]
    private string _nameLvSprite;
    [SerializeField]
    private string _nameFailAtlas;
    [SerializeField]
    private string _nameFailSprite;
    [SerializeField]
    private string _nameWinAtlas;
    [SerializeField]
    private string _nameWinSprite;

    public string NameFailAtlas
    {
        get { return _nameFailAtlas; }
        set { _nameFailAtlas = value; }
    }
    public string NameFailSprite
    {
        get { return _nameFailSprite; }
        set { _nameFailSprite = value; }
    }
    public string NameLvAtlas
    {
        get { return _nameLvAtlas; }
        set { _nameLvAtlas = value; }
    }
    public string NameLvSprite
    {
        get { return _nameLvSprite; }
        set { _nameLvSprite = value; }
    }
    public string NameWinAtlas
    {
        get { return _nameWinAtlas; }
        set { _nameWinAtlas = value; }
    }
    public string NameWinSprite
    {
        get { return _nameWinSprite; }
        set { _nameWinSprite = value; }
    }

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public ObjectType Type
    {
        get { return _type; }
        set { _type = value; }
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string NameAtlas
    {
        get { return _nameAtlas; }
        set { _nameAtlas = value; }
    }

    public string NameSprite
    {
        get { return _nameSprite; }
        set { _nameSprite = value; }
    }

    public int SkillID
    {
        get { return _skillID; }
        set { _skillID = value; }
    }

    public int SkillLv
    {
        // Decrypted on each read and encrypted on each write, so the field never holds the plain
        // level.
        get { return Armour.decryptor(_skillLv); }
        set { _skillLv = Armour.encrypt(value); }
    }

}
