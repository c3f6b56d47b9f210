/*
 * Runs the client through three connections in order: login, then hall, then game. Each has its
 * own CSocketConnector, and the static socket field points at the one in use, so DisconnectServer
 * and refresh act only on that one. Each Connect method builds or reuses its socket, makes it
 * current, installs its event handler and starts it. Each handler answers the Connect event with a
 * verification message and passes incoming messages on. The login reply supplies the hall address,
 * accid and passwd and leads straight into the hall; HallIn and GameIn take addresses from
 * protocol replies, and hallin, gamein and loginin first wait for a data sync. A shared deadline,
 * endConnectTime, is armed when a connection starts and cleared when hall or game data arrives;
 * refresh drops the connection if the deadline passes.
 */
using UnityEngine;
using System;
using System.Net;
using ProtoCmd;

/// <summary>
/// 网络Socket配置
/// </summary>
public class CNetConfig
{
    public string ip = null;
    public uint port;
    public CNetConfig(string _ip, uint _port)
    {
        ip = _ip;
        port = _port;
       
    }
}

/// <summary>
/// 网络客户端
/// </summary>
public class CNetClient : Singleton<CNetClient>
{
    /// <summary>
    /// Set by LoginIn and sent in the account check; when the social login is active it is also
    /// parsed with UInt64.Parse as the fbid, so it must then be all digits.
    /// </summary>
    public static string account = null;//平台账户
    /// <summary>
    /// Starts at 1 until the login reply overwrites it; sent in both hall and game verification.
    /// </summary>
    public static ulong accid = 1;//服务器返回的账户ID
    /// <summary>
    /// Copied from the game reply in GameIn and sent by the game connect handler, so it must be set
    /// before ConnectGameServer runs.
    /// </summary>
    public static uint roomid = 0;
    public static uint roommode = 0;//房间模式

    public static CSocketType socketType;   //socket类型
    /// <summary>
    /// The current connection. DisconnectServer closes and nulls only this one, and refresh parses
    /// only this one.
    /// </summary>
    public static CSocketConnector socket = null; //连接对象
    /// <summary>
    /// Taken from the login reply and sent once in the hall verification, which then sets it back
    /// to 0.
    /// </summary>
    private ulong passwd = 0;
    
    //配置
	/// <summary>
	/// login配置.
	/// </summary>
    private CNetConfig _loginConfig = new CNetConfig(Environment.GetEnvironmentVariable("GAME_LOGIN_HOST") ?? "203.0.113.10", 20100);
	/// <summary>
	/// 大厅配置.
	/// </summary>
    public static CNetConfig hallConfig = new CNetConfig(string.Empty, 0);
	/// <summary>
	/// 房间配置。
	/// </summary>
    public static CNetConfig gameConfig = new CNetConfig(string.Empty, 0);

    //连接
	/// <summary>
	/// login连接。
	/// </summary>
    public static CSocketConnector loginSocket = null;
	/// <summary>
	/// 大厅连接。
	/// </summary>
    public static CSocketConnector hallSocket = null;
	/// <summary>
	/// 游戏连接。
	/// </summary>
    public static CSocketConnector gameSocket = null;

    /// <summary>
    /// Result of the last failed isConnected check, kept so the warning is broadcast only when the
    /// state changes.
    /// </summary>
    private bool netErrorTrue = false;

    /// <summary>
    /// 0 means no timeout is pending; otherwise it is a deadline in Time.realtimeSinceStartup
    /// seconds, and refresh gives it a further 2 seconds of grace.
    /// </summary>
    public static float endConnectTime = 0;

    /// <summary>
    /// 单例的初始化
    /// </summary>
    public CNetClient()
        :base()
    {
    }

 
    /// <summary>
    /// 初始化登陆服务器
    /// </summary>
    public static void InitLoginSocket(string host, uint port)
    {
        // An open socket is kept as it is; a missing or closed one is replaced, so a closed socket
        // is never restarted. The hall and game inits follow the same rule.
        if (loginSocket == null || !loginSocket.IsConnect())
        {
            loginSocket = new CSocketConnector(CSocketType.SOCKET_LOGIN, host, port);
        }
    }
	/// <summary>
	/// 初始化大厅服务器
	/// </summary>
	public static void InitHallSocket(string host,uint port){
		if (hallSocket == null || !hallSocket.IsConnect())
		{
			hallSocket = new CSocketConnector(CSocketType.SOCKET_HALL, host, port);
		}
	}
	/// <summary>
	/// 初始化游戏服务器
	/// </summary>
    public static void InitGameSocket(string host,uint port){
		if (gameSocket == null || !gameSocket.IsConnect())
		{
			gameSocket = new CSocketConnector(CSocketType.SOCKET_GAME, host, port);
		}
	}
	/// <summary>
	/// 连接登陆服务器
	/// </summary>
	public void ConnectLoginServer(){
        // The login socket is built only when it is null; an existing one is used as it stands,
        // even if it has been closed.
        if(loginSocket == null){
			InitLoginSocket(_loginConfig.ip, _loginConfig.port);
		}
		// The socket is made current before StartClient, so DisconnectServer and refresh already
		// act on it while it is still connecting.
		socket = loginSocket;
        socketType = CSocketType.SOCKET_LOGIN;
        // The handler is installed before StartClient, so it is in place for the connection's
        // first events.
        loginSocket.CEvent = _LoginReciveHander;
        loginSocket.StartClient();
    }
    /// <summary>
    /// 关闭登陆服务器连接
    /// </summary>
    void DisconnectLoginServer() {
        if (loginSocket != null)
        {
            loginSocket.Disconnect();
        }
    }

	/// <summary>
	/// 连接大厅服务器
	/// </summary>
	public void ConnectHallServer(){
		// Init makes a closed socket of an earlier hall anew, so that a new hall address is the one connected.
		InitHallSocket(hallConfig.ip, hallConfig.port);
        socket = hallSocket;
        socketType = CSocketType.SOCKET_HALL;
        hallSocket.CEvent = _HallReciveHander;
        hallSocket.StartClient();

        // Arms a 10-second window. The hall or game handler clears it on the first received
        // message, and refresh times out 2 seconds after it ends.
        endConnectTime = Time.realtimeSinceStartup + 10;
    }
    /// <summary>
    /// 关闭Hall服务器连接
    /// </summary>  
    void DisconnectHallServer() {
        if (hallSocket != null)
        {
            hallSocket.Disconnect();
        }
    }
	
	/// <summary>
	/// 连接游戏服务器
	/// </summary>
	public void ConnectGameServer(){
		// Init makes a closed socket of an earlier room anew, so that a new room's server is the one connected.
		InitGameSocket(gameConfig.ip, gameConfig.port);
        socket = gameSocket;
        socketType = CSocketType.SOCKET_GAME;
        gameSocket.CEvent = _GameReciveHander;
        gameSocket.StartClient();
        endConnectTime = Time.realtimeSinceStartup + 10;
    }
    /// <summary>
    /// 关闭Game服务器连接
    /// </summary>  
    void DisconnectGameServer() {
        if (gameSocket != null)
        {
            gameSocket.Disconnect();
        }
    }
	/// <summary>
	/// The account is stored before connecting because the login Connect handler reads it when it
	/// sends the account check.
	/// </summary>
	public void LoginIn(string _account){
        account = _account;
		ConnectLoginServer();
	}
    public void HallIn(GameResponseHallInfo proto)
    {
        // Overwrites the hall address that came from the login reply with the one in this reply,
        // then reconnects to the hall.
        hallConfig.ip = proto.serverip;

        hallConfig.port = proto.serverport;

        HallIn();
    }
    public void HallIn()
    {
        ConnectHallServer();
    }
    public void GameIn(HallResponseGameInfo proto)
    {
        gameConfig.ip = proto.serverip;
        gameConfig.port = proto.serverport;
        // Room id and mode are stored before connecting because the game Connect handler sends
        // roomid.
        roomid = proto.roomid;
        roommode = proto.roommode;
        Debug.Log("登陆房间,模式=" + roommode);
        ConnectGameServer();
    }
    /// <summary>
    /// 关闭服务器连接{login,hall,game}
    /// </summary>
    public void DisconnectServer()
    {
        // Only the current connection is closed. Nulling socket makes isConnected return false
        // until the next Connect method sets it again.
        if (socket != null)
        {
            socket.Disconnect();
            socket = null;
        }
    }
    /// <summary>
    /// login服务器回调函数
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="mainCmd"></param>
    /// <param name="paraCmd"></param>
    /// <param name="cmd"></param>
    void _LoginReciveHander(CEventType eType, byte mainCmd, byte paraCmd, CMessage cmd)
    {
        if (eType == CEventType.ReceiveMessage) //收到消息
        {            
            // Only the login main command is handled here; any other main command is ignored.
            if (mainCmd == (byte)MainType.USERCMD_LOGIN)
            {
                if (paraCmd == (byte)ParaType.PARA_LOGIN_RESPONSE_HALLINFO)//登陆结果
                {
					CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
					// A pooled command is borrowed to parse the reply, and it is returned with
					// PushMessage only after the fields have been copied out of the deserialised
					// proto.
					protoCmd.ReadFromBytes(cmd.stream.Buffer);
                    LoginResponseHallInfo proto = CProtoCommand.ProtobufDeserialize<LoginResponseHallInfo>(protoCmd.data);
                    hallConfig.ip = proto.hallip;
                    hallConfig.port = proto.hallport;
                    accid = proto.accid;
                    passwd = proto.passwd;
					CCommandPool.Instance.PushMessage(protoCmd);
                    // At this point socket is loginSocket, so this closes the login connection
                    // before HallIn opens the hall with the address just stored.
                    DisconnectServer();
                    HallIn();
                }
                else if (paraCmd == (byte)ParaType.PARA_LOGIN_ERROR)//登陆错误
                {
                    CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
                    protoCmd.ReadFromBytes(cmd.stream.Buffer);
                    LoginError proto = CProtoCommand.ProtobufDeserialize<LoginError>(protoCmd.data);
                    Debug.Log(proto.error.ToString());
                    CCommandPool.Instance.PushMessage(protoCmd);
                    // On a login error the reason is logged and the connection is closed; nothing
                    // here retries.
                    DisconnectServer();
                }
            }
        }      
        else if (eType == CEventType.Connect)
        {
            // On connect, two messages go out in this order: the version check, then the account
            // check.
            CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
            protoCmd.mainCmd = (byte)MainType.USERCMD_LOGIN;
            protoCmd.paraCmd = (byte)ParaType.PARA_LOGIN_VERIFY_VERSION;
            LoginVerifyVersion proto = (LoginVerifyVersion)CCommandPool.Instance.GetProto(typeof(LoginVerifyVersion));
            proto.version = "0.1.1";
            protoCmd.data = CProtoCommand.ProtobufSerialize<LoginVerifyVersion>(proto);

            // count is the payload length in bytes; both data and count must be set before
            // WriteToBuff builds the outgoing buffer.
            protoCmd.count = protoCmd.data.Length;           

            protoCmd.WriteToBuff();
            loginSocket.SendCmd(protoCmd);
            // Both the proto and the command are handed back to the pool after sending, so each
            // message borrows its own pair.
            CCommandPool.Instance.PushProto(proto);
			CCommandPool.Instance.PushMessage(protoCmd);
			
            protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
            protoCmd.mainCmd = (byte)MainType.USERCMD_LOGIN;
            protoCmd.paraCmd = (byte)ParaType.PARA_LOGIN_VERIFY_ACCOUNT;
            LoginVerifyAccount pro1 = (LoginVerifyAccount)CCommandPool.Instance.GetProto(typeof(LoginVerifyAccount));
            pro1.account = account;
            protoCmd.data = CProtoCommand.ProtobufSerialize<LoginVerifyAccount>(pro1);

            protoCmd.count = protoCmd.data.Length; 

            protoCmd.WriteToBuff();
            loginSocket.SendCmd(protoCmd);          
            CCommandPool.Instance.PushProto(pro1);
			CCommandPool.Instance.PushMessage(protoCmd);
            // LoginConnected is broadcast only after both verification messages have been sent.
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.LoginConnected, string.Empty);
        }
        else if (eType == CEventType.BeginConnect && endConnectTime == 0)
        {
            endConnectTime = Time.realtimeSinceStartup + 10;
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.LoginBeginConnect, string.Empty);
        }
    }
    void _HallReciveHander(CEventType eType, byte mainCmd, byte paraCmd, CMessage cmd) {
        if (eType == CEventType.ReceiveMessage)
        {            
            // Any received message clears the deadline, even one whose main command is not handled
            // below.
            endConnectTime = 0;
            if (mainCmd == (byte)MainType.USERCMD_HALL)
            { 
                MirebexReciver.parse(mainCmd, paraCmd, cmd);
            }
            
        }
        else if (eType == CEventType.Disconnect) {
            // The listeners are told first, then the current socket is closed and cleared.
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.HallDisConnect, string.Empty);
            DisconnectServer();
        }
        else if (eType == CEventType.Connect)
        {
            CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
            // The hall is verified with the login main command and the same GAME_VERIFY_ACCOUNT
            // message the game connection uses; the hall version also carries passwd.
            protoCmd.mainCmd = (byte)MainType.USERCMD_LOGIN;
            protoCmd.paraCmd = (byte)ParaType.PARA_LOGIN_GAME_VERIFY_ACCOUNT;
            LoginGameVerifyAccount proto = (LoginGameVerifyAccount)CCommandPool.Instance.GetProto(typeof(LoginGameVerifyAccount));
            proto.accid = accid;
            proto.passwd = passwd;
            // Without the social login the account is the device id (init), and no fbid goes.
            if (!MirebexTool.isDebugPlat() && FBUtils.IsLogin) //调式版使用设备ID，非调试版使用FBID.
            {
                proto.fbid = UInt64.Parse(account);
            }
            protoCmd.data = CProtoCommand.ProtobufSerialize<LoginGameVerifyAccount>(proto);

            protoCmd.count = protoCmd.data.Length;

            protoCmd.WriteToBuff();
            hallSocket.SendCmd(protoCmd);
            CCommandPool.Instance.PushProto(proto);
            CCommandPool.Instance.PushMessage(protoCmd);
            // After this, a hall reconnect without a new login reply sends passwd as 0.
            passwd = 0; 
        }
        else if (eType == CEventType.BeginConnect && endConnectTime == 0)
        {
            endConnectTime = Time.realtimeSinceStartup + 10;
        }
    }
    void _GameReciveHander(CEventType eType, byte mainCmd, byte paraCmd, CMessage cmd)
    {
        if (eType == CEventType.ReceiveMessage)//收到消息
        {           
            endConnectTime = 0;
            if (mainCmd == (byte)MainType.USERCMD_GAME)
            { 
                MirebexReciver.parse(mainCmd, paraCmd, cmd);
            }
            
        }
        else if (eType == CEventType.Disconnect) {
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.GameDisConnect, string.Empty);
            DisconnectServer();
        }
        else if (eType == CEventType.Connect)
        {
            CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
            protoCmd.mainCmd = (byte)MainType.USERCMD_LOGIN;
            protoCmd.paraCmd = (byte)ParaType.PARA_LOGIN_GAME_VERIFY_ACCOUNT;
            LoginGameVerifyAccount proto = (LoginGameVerifyAccount)CCommandPool.Instance.GetProto(typeof(LoginGameVerifyAccount));
            proto.accid = accid;
            // The game verification carries the room id in place of the password.
            proto.roomid = roomid;
            if (!MirebexTool.isDebugPlat() && FBUtils.IsLogin) //调式版使用设备ID，非调试版使用FBID.
            {
                proto.fbid = UInt64.Parse(account);
                Debug.Log("登录Game，account=" + account);
            }
            
            protoCmd.data = CProtoCommand.ProtobufSerialize<LoginGameVerifyAccount>(proto);

            protoCmd.count = protoCmd.data.Length;             
            protoCmd.WriteToBuff();
            gameSocket.SendCmd(protoCmd);
            CCommandPool.Instance.PushProto(proto);
            CCommandPool.Instance.PushMessage(protoCmd);
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.GameConnected, string.Empty);
        }
        else if (eType == CEventType.BeginConnect && endConnectTime == 0)
        {
            endConnectTime = Time.realtimeSinceStartup + 10;
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.GameBeginConnect, string.Empty);
        }
    }

    public void refresh()
    {
        // Example: a connection armed at 100 s has endConnectTime 110, and this branch fires on
        // the first refresh after 112 s. It then closes the current socket, broadcasts NetNone and
        // disarms.
        if (endConnectTime != 0 && Time.realtimeSinceStartup > endConnectTime + 2)
        {
            DisconnectServer();
            Messager.Broadcast(MainEType.LoginModel.ToString(), LoginType.NetNone, string.Empty);
            Debug.Log("网络连接超时！");
            endConnectTime = 0;
        }
        // isConnected also updates the network warning, and ParseCmd runs only on the current
        // socket while it is connected.
        if (isConnected())
        {
            socket.ParseCmd();
        }
    }

    public bool isConnected()
    {
        if (socket != null && socket.IsConnect())
        {
            // Leaving the error state broadcasts the warning as false, once.
            if (netErrorTrue)
            {
                //使用第一种网络显示方式
                Messager.Broadcast(MainEType.NetState.ToString(), NetStateMenu.NetState.Warning, false);
            }
            netErrorTrue = false;
            return true;
        }
        else
        {
            // The warning is broadcast only when MainCharacter exists, but the flag is set anyway.
            // If the first failure happens before MainCharacter exists, later failures stay silent
            // until a reconnect.
            if (MainCharacter.Instance != null && !netErrorTrue)
            {
				//使用第一种网络显示方式
                Messager.Broadcast(MainEType.NetState.ToString(), NetStateMenu.NetState.Warning, true);
            }
            netErrorTrue = true;
            return false; 
        }
    }

    public void init()
    {
        // Armed before LoginIn so the login attempt is covered by the timeout, and the
        // BeginConnect handler then leaves this deadline in place.
        endConnectTime = Time.realtimeSinceStartup + 10;
        // With the social login the account is MainCharacter.uid; otherwise it is the device's
        // unique identifier.
        if (FBUtils.IsLogin)//在线版在线信息（平台有限信息）
        {
            LoginIn(MainCharacter.uid);
        }
        else//单机版数据
        {
            LoginIn(SystemInfo.deviceUniqueIdentifier);
        }
    }

    public string getIP()
    {
        string name = Dns.GetHostName();

        IPHostEntry entry = Dns.GetHostEntry(name);

        // Copies the first resolved address, so the host must resolve to at least one.
        IPAddress ipAddress = new IPAddress(entry.AddressList[0].GetAddressBytes());

        string strIp = ipAddress.ToString();

        return strIp.Replace(".", "");
    }

    public void loginin()
    {
        // Each of these listeners removes itself when its signal comes, so a later call adds the
        // only one.
        Callback<MainNetData.UpdateSingal> onSyn = null;
        // Other signals are ignored and the listener stays registered until ReLogin arrives.
        onSyn = (signal) =>
        {
            if (signal == MainNetData.UpdateSingal.ReLogin)
            {
                Messager.RemoveListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);
                DisconnectServer();
                init();
                MirebexButton.isSynToServer = false;
            }
        };
        // The listener is added before the broadcast, so a completion raised while the broadcast
        // runs is still heard.
        Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);
        
        Messager.Broadcast(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.ReLogin);
    }

    public void hallin(GameResponseHallInfo proto)
    {
        Callback<MainNetData.UpdateSingal> onSyn = null;
        onSyn = (signal) =>
        {
            if (signal == MainNetData.UpdateSingal.CloseGameSocket)
            {
                Messager.RemoveListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);
                DisconnectServer();
                HallIn(proto);
            }
        };
        Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);

        // Unlike HallIn, the hall connection opens only after the sync reports CloseGameSocket.
        Messager.Broadcast(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.CloseGameSocket);
    }

    public void gamein(HallResponseGameInfo proto)
    {
        Callback<MainNetData.UpdateSingal> onSyn = null;
        onSyn = (signal) =>
        {
            if (signal == MainNetData.UpdateSingal.CloseHallSocket)
            {
                Messager.RemoveListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);
                LoginModel.changeToGame = true;
                DisconnectServer();
                GameIn(proto);
            }
        };
        Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), onSyn);

        // The game connection opens only after the sync reports CloseHallSocket.
        Messager.Broadcast(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.CloseHallSocket);
    }
}
