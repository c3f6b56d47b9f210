/*
 * Boots the game and drives its per-frame loop. Awake keeps the player running in the background,
 * targets 30 fps and disables screen sleep. Start loads the Configur asset, initializes the
 * managers in a fixed order, picks the label language, creates the clock and three timers, loads
 * saved settings, and then initializes FBUtils or, on the debug platform, the test users. Update
 * refreshes the network, item cooldowns and skills each frame, advances CurrentTime and runs the 1
 * s, 20 s and 60 s timer work against it. Static helpers save on quit, switch the game mode and
 * route the start of play.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;

public class GameApp : Singleton<GameApp>
{
    public List<Texture2D> testT2d;

    public static string debug = "xxxx";
    public static GameMode Mode;

    public static Configur configur;
    
    public static RTime CurrentTime;

    LoginModel _login;

    Timer oneSec;
    Timer _20Sec;
    Timer _oneMin;

    /// <summary>
    /// Fetched from the command pool on the first connected serverTalk and reused for every later
    /// time check.
    /// </summary>
    static ProtoCmd.TimeCheck _timeCheckCmd;

    void Awake()
    {
        Application.runInBackground = true;
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // Uses Unity's object-to-bool test, so a LoginModel is added only when none is assigned.
        if (!_login)
        {
            _login = gameObject.AddComponent<LoginModel>();
        }
       

        // Every init call below and the language choice read configur, so it has to be loaded and
        // initialized first.
        configur = Resources.Load("Configur") as Configur;
        configur.init();

        // MenuManager goes first: StageScoreManager.init and the broadcast from loadGameSave both
        // look up menu controls through it.
        Singleton<MenuManager>.Instance.init();
        Singleton<GlobalController>.Instance.init();
        EffectTool.init();
        Singleton<MeiObjManager>.Instance.init();
        Singleton<GameLogic>.Instance.init();
        Singleton<ImageLoader>.Instance.init();
        Singleton<SoundManager>.Instance.init();
        Singleton<ShopManager>.Instance.init();

        Singleton<MessageManager>.Instance.init();
        Singleton<StageScoreManager>.Instance.init();
        InductDataManager.init();


        Singleton<MainNetData>.Instance.init();

        IABUtils.init();
        Singleton<TJUtils>.Instance.init();

        FlUtil.init();

        // With a Default setting, the system language picks the labels: Chinese gives China,
        // English gives English, and any other system language leaves the labels untouched. Any
        // other setting is replaced with English before the labels are set.
        if (configur.language == Enum_Language.Default)
        {
            if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                Singleton<MenuManager>.Instance.setAllLabelLanguage(Enum_Language.China);
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                Singleton<MenuManager>.Instance.setAllLabelLanguage(Enum_Language.English);
            }
        }
        else
        {
            configur.language = Enum_Language.English;
            Singleton<MenuManager>.Instance.setAllLabelLanguage(configur.language);
        }

        InductNpc.Instance = new InductNpc();
        CurrentTime = new RTime(0);


        // Intervals are in ms.
        oneSec = new Timer(1000);
        _20Sec = new Timer(20000);
        _oneMin = new Timer(60000);

        GameSave.loadGameSave();

        if (!MirebexTool.isDebugPlat())
        {
            FBUtils.init();
        }
        else
        {
            Singleton<GameTest>.Instance.init();
        }

        appsFlyer();
    }


    /// <summary>
    /// Sends the cached time check on the hall or game channel to match the current socket. Nothing
    /// is sent when disconnected or on any other socket type.
    /// </summary>
    public static void serverTalk()
    {
        if (Singleton<CNetClient>.Instance.isConnected())
        {
            if (_timeCheckCmd == null)
            {
                _timeCheckCmd = (ProtoCmd.TimeCheck)CCommandPool.Instance.GetProto(typeof(ProtoCmd.TimeCheck));
            }

            if (CNetClient.socketType == CSocketType.SOCKET_HALL)
            {
                MirebexSend.send<ProtoCmd.TimeCheck>(_timeCheckCmd, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_TIMECHECK);
            }
            else if (CNetClient.socketType == CSocketType.SOCKET_GAME)
            {
                MirebexSend.send<ProtoCmd.TimeCheck>(_timeCheckCmd, ProtoCmd.MainType.USERCMD_GAME, ProtoCmd.ParaType.PARA_GAME_TIMECHECK);
            }

        }
    }

    void Update()
    {
        // On the debug platform, keypad keys 1 and 2 broadcast ActiveNpc with 2 and 3.
        if (MirebexTool.isDebugPlat() && Input.GetKeyDown(KeyCode.Keypad1))
        {
            Messager.Broadcast<int>(MainEType.ActiveNpc.ToString(), 2);
        }

        if (MirebexTool.isDebugPlat() && Input.GetKeyDown(KeyCode.Keypad2))
        {
            Messager.Broadcast<int>(MainEType.ActiveNpc.ToString(), 3);
        }

        //网络刷新
        Singleton<CNetClient>.Instance.refresh();
        if (MainCharacter.Instance != null)
            MainCharacter.Instance.itemM.UpdateItemCD();
        CharacterManager.Instance.skillsUpdate();

        if (CurrentTime!=null)
        {
            
            // The clock is refreshed before the timers, which read it by reference, so all three
            // compare against this frame's time.
            CurrentTime.Now();

            // Once a minute: ask for FB messages and start a data sync with the None signal.
            if (_oneMin!=null&&_oneMin.Check(ref CurrentTime))
            {
                Messager.Broadcast(MainEType.RequestFBMsg.ToString());
                Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(),MainNetData.UpdateSingal.None);
            }

            if (_20Sec != null && _20Sec.Check(ref CurrentTime))
            {
                serverTalk();
            }

            // Work on the 1 s timer: the main character's oneMinUpdate when a character exists,
            // then the menu's shiying.
            if (oneSec != null && oneSec.Check(ref CurrentTime))
            {
                if ( MainCharacter.Instance!=null)
                {
                    MainCharacter.Instance.oneMinUpdate();
                }


                Singleton<MenuManager>.Instance.shiying();
            }

        }

        Singleton<MenuManager>.Instance.update();

        // A debug Escape quits only after a sync: a listener waits for DataSynComplete carrying
        // QuitGame, and then the sync is started with that same signal.
        if (MirebexTool.isDebugPlat() && Input.GetKeyDown(KeyCode.Escape))
        {
            Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), (MainNetData.UpdateSingal signal) => {
                if (signal == MainNetData.UpdateSingal.QuitGame)
                {
                    Debug.Log("收到信号,退出游戏");
                    Application.Quit();
                }

            });

            Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.QuitGame);
        }

    }


    /// <summary>
    /// Saves before the libraries close and the server disconnects.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit-save");
        saveGame();

        FlUtil.dispose();
        IABUtils.close();

        Singleton<CNetClient>.Instance.DisconnectServer();
    }

    public static void saveGame()
    {
        MainCharacter.saveMainChar();
        GameSave.saveGameSave();
    }

    /// <summary>
    /// The menu is rebuilt only when the mode actually changes; setting the current mode again does
    /// nothing.
    /// </summary>
    public static void setMoshi(GameMode _moshi)
    {
        if (Mode != _moshi)
        {
            Mode = _moshi;
            Singleton<MenuManager>.Instance.setGameMenu(Mode);
        }
    }

    /// <summary>
    /// The save is reloaded first in every case. With server data, a new character goes to hero
    /// choice. An existing one is built from heroid, given its finished induct ids and account id,
    /// and shown the single menu. Without server data, a first play goes to hero choice and
    /// anything else loads the local character.
    /// </summary>
    public static void startGame()
    {
        GameSave.loadGameSave();
        if (Singleton<MainNetData>.Instance.NetData != null)
        {
            Debug.Log("网路流程开启");
            if (Singleton<MainNetData>.Instance.NetData.newchar)
            {
                Debug.Log("网路流程创建英雄");
                Singleton<MenuManager>.Instance.setState<ChooseHeroMenu>();
            }
            else
            {
                Debug.Log("网路流程加载英雄" + Singleton<MainNetData>.Instance.NetData.heroid);
                MainCharacter.Instance = MainCharacter.create((int)Singleton<MainNetData>.Instance.NetData.heroid, false);

                foreach (uint id in Singleton<MainNetData>.Instance.NetData.inductList)
                {
                    MainCharacter.Instance.InductDoneMap.Add((int)id, 0);

                }

                MainCharacter.Instance.UlongID = CNetClient.accid;

                Messager.Broadcast<int>(MainEType.UpdateLevelRabbit.ToString(), MainCharacter.Instance.LevelProcess);

                Messager.Broadcast(MainEType.DataNeedUpdate.ToString());

                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                MainCharacter.Instance.updatePropAndSkill();
                MainCharacter.Instance.updateLevel();
                MainCharacter.Instance.refreshFBInfo();
            }
        }
        else if (SingletonT<GameSave>.Instance.IsFirstPlay)
        {

            Singleton<MenuManager>.Instance.setState<ChooseHeroMenu>();
        }
        else
        {
            MainCharacter.loadMainChar();
        }
        MirebexReciver.netConnectedUI(string.Empty, false);
    }

    /// <summary>
    /// Android only: fetches the current Unity activity and passes it to AppsFlyerLib's static
    /// sendTracking after setting the key, then makes the same two calls on a second Java class.
    /// </summary>
    static private void appsFlyer()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        Debug.LogError("appsFlyer  0");
        AndroidJavaObject currentActivity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass appsflyer = new AndroidJavaClass("com.appsflyer.AppsFlyerLib");
        appsflyer.CallStatic("setAppsFlyerKey", "YOUR_APPSFLYER_KEY");
        appsflyer.CallStatic("sendTracking", currentActivity);

        AndroidJavaClass another = new AndroidJavaClass("com.dorlalor.UnityTestActivity");
        another.Call("setAppsFlyerKey", "YOUR_APPSFLYER_KEY");
        another.Call("sendTracking");
    }


}
