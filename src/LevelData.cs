using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level of Configur's level table: the boss (Hp, Anger, head sprite), the damage needed for
/// each star, the quest slots, the boosters offered and the skills used by boss and clicks.
/// </summary>
[System.Serializable]
public class LevelData
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _hp;
    // Below 0 the boss has no anger bar and never strikes back.
    [SerializeField]
    private int _anger;
    // Damage needed for 1, 2 and 3 stars.
    [SerializeField]
    private List<int> _stars = new List<int>();
    // Highest count of each of the 3 quest slots; 0 leaves the slot unused.
    [SerializeField]
    private List<int> _tips = new List<int>();
    // Booster prop ids for the level panel; -1 leaves the slot empty.
    [SerializeField]
    private List<int> _levelSkills = new List<int>();
    [SerializeField]
    private List<CellSkill> _bossSkills = new List<CellSkill>();
    [SerializeField]
    private CellSkill _clickOkTime = new CellSkill();
    [SerializeField]
    private CellSkill _clickOkGold = new CellSkill();
    [SerializeField]
    private CellSkill _clickErrorTime = new CellSkill();
    [SerializeField]
    private string _nameAtlas;
    [SerializeField]
    private string _nameSprite;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Hp
    {
        get { return _hp; }
        set { _hp = value; }
    }

    public int Anger
    {
        get { return _anger; }
        set { _anger = value; }
    }

    public List<int> Stars
    {
        get { return _stars; }
        set { _stars = value; }
    }

    public List<int> Tips
    {
        get { return _tips; }
        set { _tips = value; }
    }

    public List<int> LevelSkills
    {
        get { return _levelSkills; }
        set { _levelSkills = value; }
    }

    public List<CellSkill> BossSkills
    {
        get { return _bossSkills; }
        set { _bossSkills = value; }
    }

    public CellSkill ClickOkTime
    {
        get { return _clickOkTime; }
        set { _clickOkTime = value; }
    }

    public CellSkill ClickOkGold
    {
        get { return _clickOkGold; }
        set { _clickOkGold = value; }
    }

    public CellSkill ClickErrorTime
    {
        get { return _clickErrorTime; }
        set { _clickErrorTime = value; }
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
}
