/// <summary>
/// What a MainEType.LoginModel broadcast reports or asks for.
/// </summary>
public enum LoginType
{
    Login,
    LoginBeginConnect,
    LoginConnected,
    HallConnected,
    HallDisConnect,
    GameBeginConnect,
    GameConnected,
    GameDisConnect,
    NetNone,
    FBBeginConnect,
    FBSelfInfoOk,
    FBDisConnect,
    ShopLogin,
    HpLogin,
    PkwaitLogin,
    PKWaitOut
}
