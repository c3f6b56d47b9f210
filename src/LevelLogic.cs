/*
 * Per-level state (id, config, best stars and best score) that broadcasts level events when its
 * config or stars change and starts the level when its button is clicked. Both create overloads
 * assign LevelData through setData, which fires UpdateLevelStar and LevelInitBind. The second
 * overload sets score and star before that, so listeners already see the saved progress. Score and
 * star are kept encrypted through Armour and can only increase.
 */
using UnityEngine;

[System.Serializable]
public class LevelLogic
{
    [SerializeField] private int _id = 0;
    [SerializeField] private LevelData levelData;
    [SerializeField] private int _star;
    [SerializeField] private int _score;

    public static LevelLogic create(int id)
    {
        LevelLogic ma = new LevelLogic();
        ma.Id = id;
        // In this overload the config is loaded, and both events are broadcast, before Star is
        // set. Listeners at that point see whatever star value the object already holds.
        ma.setData(id);
        ma.Star = 0;
        return ma;
    }

    public static LevelLogic create(int id, int score, int star)
    {
        LevelLogic ma = new LevelLogic();
        ma.Id = id;
        ma.Score = score;
        ma.Star = star;
        ma.setData(id);
        return ma;
    }

    public void initBind(LevelUI _Ui)
    {
        UIEventListener.Get(_Ui.button.gameObject).onClick = onClick;
        UIEventListener.Get(_Ui.buttonAsk.gameObject).onClick = onClick;
    }

    void initBind()
    {
        Messager.Broadcast<LevelLogic>(MainEType.UpdateLevelStar.ToString(), this);
        Messager.Broadcast<LevelLogic>(MainEType.LevelLogicInitBind.ToString(), this);
    }

    public void setData(int id)
    {
        // Looks up the config by the Id property, which create has already set.
        this.LevelData = Configur.getLevel(Id);
    }

    public LevelData LevelData
    {
        get { return levelData; }
        set
        {
            // Every assignment re-broadcasts both level events, even when the same config is
            // assigned again.
            levelData = value;
            initBind();
        }
    }

    public int Score
    {
        // Stored encrypted and decrypted on each read.
        get { return Armour.decryptor(_score); }
        set
        {
            //只有大于历史成绩才设置
            if (value > this.Score)
            {
                _score = Armour.encrypt(value);
            }
        }
    }

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Star
    {
        get { return Armour.decryptor(_star); }
        set
        {
            // Stars only rise. For example, with 2 stored, setting 1 or 2 changes nothing and
            // broadcasts nothing, while setting 3 stores it and broadcasts UpdateLevelStar.
            if (value > this.Star)
            {
                _star = Armour.encrypt(value); 
                Messager.Broadcast<LevelLogic>(MainEType.UpdateLevelStar.ToString(), this);
            }
        }
    }

    void onClick(GameObject go)
    {
        onClick2();
    }

    void onClick2()
    {
        Singleton<SoundManager>.Instance.PlaySound("sound_ui_in&out");

        // With no HP the click only asks the HP button to react. The game mode is left unchanged
        // and no level starts.
        if (MainCharacter.Instance.Hp <= 0)
        {
            Messager.Broadcast<string>(MainEType.NotifyHpButton.ToString(), "OnClick");
            return;
        }
        GameApp.setMoshi(GameMode.PVE);

        // Levels above the character's progress are ignored, although PVE mode has already been
        // set.
        if (Id <= MainCharacter.Instance.LevelProcess)
        {
            Singleton<GameLogic>.Instance.setLevelLogic(Id, false);
        }
    }
}
