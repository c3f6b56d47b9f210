/*
 * Holds the player's settings as one shared instance that PlayerPrefsX stores under the key "GS":
 * the language, the first-play flag, two sound switches and three energy flags. The language and
 * sound setters broadcast the GameSave event. The constructor registers CallbackGameSave for that
 * event, and the callback redraws the language and sound checkboxes from the instance.
 * loadGameSave replaces the instance with the stored one, or with a fresh default one, and
 * broadcasts it. StageData is a serializable record of one stage's result.
 */
using System;
using UnityEngine;

[Serializable]
public class StageData{
    [SerializeField]
    public int lastStageID;
    [SerializeField]
    public UInt64 lastStageTime;
    [SerializeField]
    public int lastStageScore;
    [SerializeField]
    public int nextStageID;
    [SerializeField]
    public int lastStageStar;
}


public class GameSave : SingletonT<GameSave>
{
    //语言种类，中文、英语
    Enum_Language _language;
    //是否为第一次游戏
    bool _isFirstPlay;
    //音乐
    bool _isSound = true;
    bool _isSoundBg = true;

    // 以下变量涉及到控件的相关显示
    bool[] _energys = new bool[3];


    /// <summary>
    /// Installs itself as the shared instance first, since the setEnergy calls below reach the
    /// array through Instance.
    /// </summary>
    public GameSave()
    {
        SingletonT<GameSave>.Instance = this;
        IsFirstPlay = true;
        //初始化的时候怕你值不刷新,控件会报错,所以将一下控件值刷新
        SingletonT<GameSave>.Instance.setEnergy(0, false);
        SingletonT<GameSave>.Instance.setEnergy(1, false);
        SingletonT<GameSave>.Instance.setEnergy(2, false);
        Messager.AddListener<GameSave>(MainEType.GameSave.ToString(), CallbackGameSave);

    }

    /// <summary>
    /// An unset (Default) choice falls back to the configured language.
    /// </summary>
    public Enum_Language Language{
        get{
            if(_language == Enum_Language.Default){
                return GameApp.configur.language;
            }else{
                return _language;
            }
        }
        set{ 
            _language = value;
            Messager.Broadcast<GameSave>(MainEType.GameSave.ToString(),this);
        }
    }

    /// <summary>
    /// 是否开启背景声音
    /// </summary>
    public bool IsSoundBg{
        get{ 
            return _isSoundBg; 
        }
        // Starts or stops background music at once, then broadcasts.
        set{
            _isSoundBg = value;
            if(!_isSoundBg){
                Singleton<SoundManager>.Instance.StopBGSound();
            }else{
                Singleton<SoundManager>.Instance.PlayBGSound(true);
            }
            Messager.Broadcast<GameSave>(MainEType.GameSave.ToString(),this);
        }
    }

    /// <summary>
    /// 标记是否为第一次游戏
    /// </summary>
    public bool IsFirstPlay
    {
        get { return _isFirstPlay; }
        set { _isFirstPlay = value; }
    }

    ///能量
    public void setEnergy(int index,bool _Energy)
    {
        // Valid indexes are 0 to 2 for the default array; the flag is stored and broadcast as
        // OpenEnergy3.
        Energys[index] = _Energy;
        Messager.Broadcast<int,bool>(MainEType.OpenEnergy3.ToString(),index,_Energy);
    }

    public bool[] Energys
    {
        get { return _energys; }
        // Replaces the array, then passes each entry through setEnergy so every flag is broadcast.
        set {
            _energys = value;
            for(int i = 0 ; i < _energys.Length ; i++){
                setEnergy(i, _energys[i]);
            }
        } 
    }

    /// <summary>
    /// 是否声音
    /// </summary>
    public bool IsSound
    {
        get { return _isSound; }
        set
        {
            _isSound = value;
            NGUITools.soundVolume = value ? 1 : 0;
            Messager.Broadcast<GameSave>(MainEType.GameSave.ToString(), this);
        }
    }

    /// <summary>
    /// Each language checkbox is checked when it matches Language. Labels are relabeled only when
    /// the stored field is set, not when the value comes from the fallback. The music and effect
    /// checkboxes are checked when that sound is off.
    /// </summary>
    private void CallbackGameSave(GameSave gs)
    {
        //语音
        MirebexButton btn = Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(LanguageMenu), "语言英语");
        UICheckbox cb_btn = btn.GetComponent<UICheckbox>();
        cb_btn.isChecked = gs.Language == Enum_Language.English ? true : false;

        btn = Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(LanguageMenu), "语言中文");
        cb_btn = btn.GetComponent<UICheckbox>();
        cb_btn.isChecked = gs.Language == Enum_Language.China ? true : false;

        btn = Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(LanguageMenu), "语言繁体中文");
        cb_btn = btn.GetComponent<UICheckbox>();
        cb_btn.isChecked = gs.Language == Enum_Language.ChinaFan ? true : false;

        if (gs._language != Enum_Language.Default)
        {
            Singleton<MenuManager>.Instance.setAllLabelLanguage(gs.Language);
        }

        //设置
        btn = Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(SetMenu), "音乐");
        cb_btn = btn.GetComponent<UICheckbox>();
        cb_btn.isChecked = gs.IsSoundBg ? false : true;

        btn = Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(SetMenu), "音效");
        cb_btn = btn.GetComponent<UICheckbox>();
        cb_btn.isChecked = gs.IsSound ? false : true;

    }

    public static void saveGameSave()
    {
        if (SingletonT<GameSave>.Instance != null)
        {
            PlayerPrefsX.SaveData<GameSave>("GS", SingletonT<GameSave>.Instance);
        }
    }

    /// <summary>
    /// With nothing stored under "GS", a new instance with IsFirstPlay true is made; either way,
    /// the broadcast redraws the controls.
    /// </summary>
    public static void loadGameSave()
    {
        
        SingletonT<GameSave>.Instance = PlayerPrefsX.LoadData<GameSave>("GS");
        if (SingletonT<GameSave>.Instance == null)
        {
            SingletonT<GameSave>.Instance = new GameSave();
        }
        Messager.Broadcast<GameSave>(MainEType.GameSave.ToString(), SingletonT<GameSave>.Instance);
    }

}
