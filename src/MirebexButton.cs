/*
 * Handles every named button in the game from one click handler that switches on NameControl. The
 * actions cover sharing results, pausing, settings and language, menu navigation, login flows,
 * level restart and advance, PvP matching, Facebook logout and buying health. A click goes through
 * AutoFailure, which either runs the action at once or, when the serialised autoFailure flag is
 * set, disables all buttons and hands it to CallWhenFinished to run later. The static
 * isSynToServer flag is shared by all buttons. It blocks every action while a save or sync it
 * started is running.
 */
using UnityEngine;
using System;

/// <summary>
/// 按钮
/// </summary>
public class MirebexButton : MirebexControl
{
    /// <summary>
    /// 点击失败
    /// </summary>
    [SerializeField]
    private bool autoFailure;
    /// <summary>
    /// In this file the flag is set by "退出关卡" in non-PVE mode, by "退出游戏" and by "FB登出". It is
    /// cleared only when the logout prompt is declined.
    /// </summary>
    public static bool isSynToServer = false;
    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {
        base.init();

        // Assigning with = replaces any click handler already on this object rather than adding to
        // it.
        UIEventListener.Get(this.gameObject).onClick = this.onClick;
    }

    private void onClick(GameObject go)
    {
        //这是个委托，只需要告诉我
        AutoFailure(onClick2);

    }
    /// <summary>
    /// 循环里面执行
    /// </summary>
    private void onClick2()
    {

        // The blocking checks run when the action executes, not when it is clicked. A deferred
        // action is therefore still dropped if the spinner or a sync is active at that time.
        if (Singleton<GlobalController>.Instance.bJuhuaIsShow() || isSynToServer)
        {
            return;
        }

        // GetComponent returns the first MirebexButton on this object, and that component's
        // NameControl selects the case.
        MirebexButton mirebexBt = this.gameObject.GetComponent<MirebexButton>();

        string val, title, say, msgTemp;

        dicDelegate onTipOk;

        MultiDictionary<string, object> multiDic;

        // Names with no case, and "信息", do nothing. The position of default among the cases has no
        // effect in C#.
        switch (mirebexBt.NameControl)
        {
            #region 分享
            case "胜利分享":

                #region

                if (Singleton<GameLogic>.Instance.isFen)
                {
                    val = string.Empty;
                    title = string.Empty;
                    say = string.Empty;

                    // Star counts 1 to 3 choose the localised template. Any other count leaves all
                    // three strings empty, and an empty message is still shared.
                    switch (Npc.Instance.Star)
                    {
                        case 1:
                            title = "EyeSpy一星险胜!!!";
                            val = Configur.getLanguage("我在EyeSpy中有惊无险通过第α关,获得β分");
                            say = "你也来尝试下把!!!";
                            break;
                        case 2:
                            title = "EyeSpy二星通关!!!";
                            val = Configur.getLanguage("我战胜EyeSpy第α关邪魔,获得了β分");
                            say = "快来跟我并肩作战吧!!!";
                            break;
                        case 3:
                            title = "EyeSpy完美三星!!!";
                            val = Configur.getLanguage("我在第α关获得了β分,震惊EyeSpy世界");
                            say = "快点来挑战我吧!!!";
                            break;

                    }

                    // The placeholders are replaced after localisation, so every translated
                    // template must keep α and β. For example, Id 4 and a score of 1200 give level
                    // 5 and 1200. The +1 turns the zero-based Id into the level number shown to
                    // players.
                    val = val.Replace("α", (Singleton<GameLogic>.Instance.LevelLog.Id + 1).ToString());
                    val = val.Replace("β", Singleton<ScoreManager>.Instance.Score.ToString());
                    msgTemp = "http://goo.gl/VC98p8";
                    // title and say are localised here, while val was localised before the
                    // placeholders were filled.
                    FBUtils.shareDialog("无用", val, msgTemp, Configur.getLanguage(title), "http://images.example/share/icon100.png", Configur.getLanguage(say));

                }

                #endregion
                break;
            case "失败分享":

                #region
                if (Singleton<GameLogic>.Instance.isFen)
                {
                    title = "EyeSpy的邪魔太强大了!!!";
                    val = Configur.getLanguage("我没法解救第α关的居民");
                    say = "快点来帮助我吧!!!";
                    val = val.Replace("α", (Singleton<GameLogic>.Instance.LevelLog.Id + 1).ToString());
                    msgTemp = "http://goo.gl/VC98p8";
                    FBUtils.shareDialog("无用", val, msgTemp, Configur.getLanguage(title), "http://images.example/share/icon100.png", Configur.getLanguage(say));

                }
                #endregion
                break;
            #endregion


            case "退出关卡":

                // Pause is cleared before overRest resets the level state.
                Singleton<GameLogic>.Instance.IsStop = false;

                Singleton<GameLogic>.Instance.overRest();

                // PVE ends through pveOKFail. Other modes save, block further buttons through
                // isSynToServer, and log in again.
                if (GameApp.Mode == GameMode.PVE)
                {
                    Singleton<GameLogic>.Instance.pveOKFail();
                }
                else
                {
                    GameSave.saveGameSave();
                    isSynToServer = true;
                    Singleton<CNetClient>.Instance.loginin();
                }
                break;
            case "继续游戏":

                Singleton<GameLogic>.Instance.IsStop = false;
                break;
            case "暂停":

                Singleton<GameLogic>.Instance.IsStop = true;
                break;
            default:
                break;

            //设置
            #region
            case "音乐":

                {
                    // Each press flips the saved setting. The music and sound cases save nothing
                    // else themselves.
                    SingletonT<GameSave>.Instance.IsSoundBg = !SingletonT<GameSave>.Instance.IsSoundBg;
                }
                break;
            case "音效":

                {
                    SingletonT<GameSave>.Instance.IsSound = !SingletonT<GameSave>.Instance.IsSound;
                }
                break;
            //设置
            #endregion
            #region
            case "语言返回":
                Singleton<MenuManager>.Instance.setState<SetMenu>();

                break;
            case "关于返回":
                Singleton<MenuManager>.Instance.setState<SetMenu>();
                break;
            case "语言":
                Singleton<MenuManager>.Instance.setState<LanguageMenu>();

                break;
            case "关于":
                Singleton<MenuManager>.Instance.setState<AboutMenu>();

                break;

            case "返回主界面":
                // "开始游戏" reloads both saves (GameApp.startGame), so they are written first.
                GameApp.saveGame();
                Singleton<MenuManager>.Instance.setState<StartMenu>();

                break;


            case "商店返回":
                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                break;
            //返回上一级菜单
            case "设置返回":
                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                break;
            case "设置":
                Singleton<MenuManager>.Instance.setState<SetMenu>();
                break;
            case "退出游戏":
                isSynToServer = true;
                // The listener quits the application only when the completion signal is QuitGame.
                // It is registered before the start broadcast so that a completion sent during
                // that broadcast is still caught.
                Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), delegate(MainNetData.UpdateSingal signal)
                {
                    if (signal == MainNetData.UpdateSingal.QuitGame)
                    {
                        UnityEngine.Application.Quit();
                    }
                });
                Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.QuitGame);

                break;
            #endregion

            //语言选择
            #region
            case "语言中文":
                // Each language case stores the choice in the save and then returns to the
                // settings menu.
                SingletonT<GameSave>.Instance.Language = Enum_Language.China;

                Singleton<MenuManager>.Instance.setState<SetMenu>();
                break;
            case "语言英语":
                SingletonT<GameSave>.Instance.Language = Enum_Language.English;

                Singleton<MenuManager>.Instance.setState<SetMenu>();
                break;
            case "语言繁体中文":
                SingletonT<GameSave>.Instance.Language = Enum_Language.ChinaFan;

                Singleton<MenuManager>.Instance.setState<SetMenu>();
                break;
            //处理逻辑
            #endregion

            case "商店":
                // A logged-in player goes straight to the shop login flow. Otherwise a prompt is
                // shown whose confirm starts the Facebook connect flow. The tip menu reads the
                // keys val, x and td_ok, plus td_no in the logout case.
                if (FBUtils.IsLogin)
                {
                    Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.ShopLogin, string.Empty);
                }
                else
                {
                    onTipOk = (object o) =>
                    {
                        Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.FBBeginConnect, string.Empty);
                    };
                    multiDic = new MultiDictionary<string, object> { { "val", "连接到Facebook！商店将会开启。" }, { "x", true }, { "td_ok", onTipOk } };
                    //初始化
                    Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), multiDic);
                }

                break;
            case "FB登陆":
                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.FBBeginConnect, string.Empty);

                break;
            case "开始游戏":
                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.Login, string.Empty);

                break;
            case "选人OK":
                Messager.Broadcast(MainEType.ChooseHeroOK.ToString());
                break;

            case "重玩":
                Singleton<GameLogic>.Instance.IsStop = false;

                // With no health left, the player goes to the level menu and the HP button is
                // triggered. Otherwise the current level id is reset and started again, and PVE is
                // broadcast.
                if (MainCharacter.Instance.Hp <= 0)
                {
                    Singleton<MenuManager>.Instance.setState<SingleMenu>();
                    Messager.Broadcast<string>(MainEType.NotifyHpButton.ToString(), "OnClick");

                }
                else
                {
                    Singleton<GameLogic>.Instance.overRest();
                    Singleton<GameLogic>.Instance.setLevelLogic(Singleton<GameLogic>.Instance.LevelLog.LevelData.Id, false);
                    Messager.Broadcast(MainEType.PVE.ToString());
                }
                break;
            case "血量":
                Messager.Broadcast(MainEType.TouchHp.ToString());
                break;
            case "失败X":

                #region

                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                // The progress messages are sent only when the level was passed and is below the
                // saved progress. The X buttons send false for isRabbitMoveClick, and "下一关" sends
                // true.
                if (CallWhenFinished.Instance.isPass && Singleton<GameLogic>.Instance.LevelLog.LevelData.Id < MainCharacter.Instance.LevelProcess)
                {
                    CallWhenFinished.Instance.isRabbitMoveClick = false;
                    Messager.Broadcast<int, bool>(MainEType.lButtonChange.ToString(), MainCharacter.Instance.LevelProcess, false);
                    Messager.Broadcast<int>(MainEType.UpdateLevelRabbitMove.ToString(), Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1);
                }

                #endregion
                break;
            case "过关X":

                #region

                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                if (CallWhenFinished.Instance.isPass && Singleton<GameLogic>.Instance.LevelLog.LevelData.Id < MainCharacter.Instance.LevelProcess)
                {
                    CallWhenFinished.Instance.isRabbitMoveClick = false;
                    Messager.Broadcast<int, bool>(MainEType.lButtonChange.ToString(), MainCharacter.Instance.LevelProcess, false);
                    Messager.Broadcast<int>(MainEType.UpdateLevelRabbitMove.ToString(), Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1);
                }
                #endregion
                break;
            case "下一关":
                Debug.Log(Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1 + "  xia  " + MainCharacter.Instance.LevelProcess);

                #region
                // For example, finishing level id 3 with progress 5 takes the menu route. The move
                // message reads the Id after setLevelLogic has moved to id + 1. The else branch
                // starts the next level directly in PVE.
                if (CallWhenFinished.Instance.isPass && Singleton<GameLogic>.Instance.LevelLog.LevelData.Id < MainCharacter.Instance.LevelProcess)
                {
                    CallWhenFinished.Instance.isRabbitMoveClick = true;
                    Messager.Broadcast<int, bool>(MainEType.lButtonChange.ToString(), MainCharacter.Instance.LevelProcess, false);
                    Singleton<GameLogic>.Instance.setLevelLogic(Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1, true);

                    Singleton<MenuManager>.Instance.setState<SingleMenu>();
                    Messager.Broadcast<int>(MainEType.UpdateLevelRabbitMove.ToString(), Singleton<GameLogic>.Instance.LevelLog.LevelData.Id);
                }
                else
                {
                    Singleton<GameLogic>.Instance.setLevelLogic(Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1, true);

                    Messager.Broadcast(MainEType.PVE.ToString());
                }
                #endregion
                break;
            case "推图":
                Messager.Broadcast(MainEType.PVE.ToString());
                break;
            case "匹配":
                Messager.Broadcast(MainEType.Peipi.ToString());
                break;
            case "信息":

                break;
            case "在线pk":

                // The PvP mode is set before the login message, so the matching login runs in PvP
                // mode.
                GameApp.setMoshi(GameMode.PVP);

                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.PkwaitLogin, string.Empty);
                break;
            case "pkwait返回":

                // Leaves the match queue with the player's own id before returning to the level
                // menu.
                MirebexSend.QuitMatching(MainCharacter.Instance.UlongID);

                Singleton<MenuManager>.Instance.setState<SingleMenu>();

                break;
            case "结算返回":

                // The client is disconnected and then re-initialised so that the next online
                // action starts from a fresh connection.
                Singleton<CNetClient>.Instance.DisconnectServer();
                Singleton<CNetClient>.Instance.init();
                Singleton<MenuManager>.Instance.setState<SingleMenu>();


                break;
            case "求助好友":

                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.HpLogin, string.Empty);

                break;


            case "FB登出":

                // The flag is set before the prompt appears. Declining clears it, and confirming
                // leaves it set through the logout.
                isSynToServer = true;

                onTipOk = (object o) =>
                {
                    // onLogout is first declared as null so that the delegate can refer to itself
                    // when it removes its own listener.
                    Callback<MainNetData.UpdateSingal> onLogout = null;
                    onLogout = delegate(MainNetData.UpdateSingal signal)
                    {
                        if (signal == MainNetData.UpdateSingal.FBLogout)
                        {
                            // Once per confirm: a later logout adds its own.
                            Messager.RemoveListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onLogout);
                            // The order matters: save, disconnect, log out of Facebook and reset
                            // uid to "0". Only then are the network data, main character and shop
                            // dropped, and the cleared head and disconnect login mode broadcast.
                            GameSave.saveGameSave();
                            Singleton<CNetClient>.Instance.DisconnectServer();
                            FBUtils.logout();
                            MainCharacter.uid = "0";
                            Singleton<MainNetData>.Instance.NetData = null;
                            MainCharacter.Instance = null;
                            Singleton<ShopManager>.Instance.reset();

                            Messager.Broadcast<string>(MainEType.SetHead.ToString(), string.Empty);
                            Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.FBDisConnect, string.Empty);
                        }
                    };
                    // The listener is registered before the sync starts, so a completion raised
                    // during the broadcast is handled.
                    Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onLogout);
                    Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.FBLogout);
                };
                dicDelegate onTipNo = (object o) =>
                {
                    isSynToServer = false;
                };
                multiDic = new MultiDictionary<string, object> { { "val", "登出Facebook后将会恢复到单机进度" }, { "x", true }, { "td_ok", onTipOk }, { "td_no", onTipNo } };
                //初始化
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), multiDic);

                break;
            case "立刻补满":
                // Buying costs 1999 gold for 5 HP and only works when health is not full. For
                // example, 2500 gold and 2 HP give 501 gold and 7 HP. With enough gold but full
                // health, nothing happens and no gold is spent.
                if (MainCharacter.Instance.Gold >= 1999)
                {
                    if (!MainCharacter.Instance.hpIsFull())
                    {
                        MainCharacter.Instance.Hp += 5;
                        MainCharacter.Instance.Gold -= 1999;
                    }
                }
                else
                {
                    dicDelegate onGoShop = (object o) =>
                    {
                        Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.ShopLogin, string.Empty);
                    };
                    MultiDictionary<string, object> multiDic2 = new MultiDictionary<string, object> { { "val", "金币不足！是否前往商店购买?" }, { "x", true }, { "td_ok", onGoShop } };
                    //初始化
                    Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), multiDic2);
                }
                break;
        }


    }

    /// <summary>
    /// When the serialised autoFailure flag is set, all buttons are disabled and the action is
    /// stored on CallWhenFinished to run later. Otherwise it runs immediately.
    /// </summary>
    public void AutoFailure(onClickDelegate onClick2)
    {
        if (autoFailure)
        {
            Singleton<MenuManager>.Instance.setAllButtonUse(false);
            CallWhenFinished.Instance.onClick = onClick2;

        }
        else
        {
            onClick2();
        }
    }

}
