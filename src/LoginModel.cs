using UnityEngine;
using System.Collections;

/// <summary>
/// Listens to MainEType.LoginModel and hands each LoginType to the code that handles it: the
/// offline or online start, the busy overlay of the connections, the Facebook login and logout, the
/// shop, asking friends for a life and the PK wait.
/// </summary>
public class LoginModel : MonoBehaviour
{
    /// <summary>
    /// Set by CNetClient just before it closes the hall socket for the game server, so that
    /// disconnect is not taken as a loss of the network.
    /// </summary>
    public static bool changeToGame;

    /// <summary>
    /// Set when the player starts the game online ("开始游戏" or a Facebook login); the hall's data
    /// then starts it, once. Other hall logins (after a PK round) leave the menus alone, but for the
    /// one after leaving a race.
    /// </summary>
    private static bool _gameStarted;

    void Awake()
    {
        Messager.AddListener<LoginType, string>(MainEType.LoginModel.ToString(), onLogin);
    }

    private void onLogin(LoginType type, string val)
    {
        switch (type)
        {
            case LoginType.Login:
                if (FBUtils.IsLogin)
                {
                    startOnline();
                }
                else
                {
                    GameApp.startGame();
                }
                break;
            case LoginType.HallConnected:
                // "退出关卡" in a race logs in again to bring the player back as a start does; a race
                // that ended stays on its result (PKScoreMenu) until "结算返回".
                if (_gameStarted || (GameApp.Mode == GameMode.PVP && Singleton<MenuManager>.Instance.isState(typeof(GameMenu))))
                {
                    _gameStarted = false;
                    GameApp.startGame();
                }
                else
                {
                    MirebexReciver.netConnectedUI(string.Empty, false);
                }
                break;
            case LoginType.LoginBeginConnect:
            case LoginType.GameBeginConnect:
                MirebexReciver.ChangeUiByBeginconnct("连接服务器中...");
                break;
            case LoginType.GameConnected:
                // Our own close of the hall socket reports no disconnect, so the flag ends here.
                changeToGame = false;
                MirebexReciver.netConnectedUI(string.Empty, false);
                break;
            case LoginType.HallDisConnect:
                if (changeToGame)
                {
                    changeToGame = false;
                }
                else
                {
                    StartCoroutine(MirebexReciver.ChangeUiByDisconnet("网络连接断开"));
                }
                break;
            case LoginType.GameDisConnect:
                StartCoroutine(MirebexReciver.ChangeUiByDisconnet("网络连接断开"));
                break;
            case LoginType.NetNone:
                _gameStarted = false;
                StartCoroutine(MirebexReciver.netConnectedUI("网络连接超时", true, 3));
                break;
            case LoginType.FBBeginConnect:
                FBUtils.login();
                StartCoroutine(waitFBSession());
                break;
            case LoginType.FBSelfInfoOk:
                if (string.IsNullOrEmpty(val))
                {
                    FBUtils.IsLogin = true;
                    FlUtil.setUser(MainCharacter.uid);
                    // The online start reloads the saves (GameApp.startGame); the local player and
                    // settings are kept first, for the return to them at the logout.
                    GameApp.saveGame();
                    Singleton<CNetClient>.Instance.DisconnectServer();
                    startOnline();
                    Singleton<MenuManager>.Instance.updateFBStateControl();
                }
                break;
            case LoginType.FBDisConnect:
                FBUtils.IsLogin = false;
                MainCharacter.resetFBInfo();
                Singleton<MenuManager>.Instance.updateFBStateControl();
                GameApp.startGame();
                break;
            case LoginType.ShopLogin:
                Singleton<ShopManager>.Instance.requestShopData();
                break;
            case LoginType.HpLogin:
                FBUtils.requestDialog(Configur.getLanguage("求助好友"), "204", "request");
                break;
            case LoginType.PkwaitLogin:
                Singleton<MenuManager>.Instance.setState<PKWaitMenu>();
                break;
        }
    }

    /// <summary>
    /// Logs in to the servers with the busy overlay shown; the hall's data then starts the game.
    /// </summary>
    private void startOnline()
    {
        _gameStarted = true;
        MirebexReciver.ChangeUiByBeginconnct("连接服务器中...");
        Singleton<CNetClient>.Instance.init();
    }

    /// <summary>
    /// The Facebook login answers later; the player's own data is asked for once the session is valid.
    /// </summary>
    private IEnumerator waitFBSession()
    {
        while (!FBUtils.isSessionValid())
        {
            yield return null;
        }
        FBUtils.updateMyFBInfo();
    }
}
