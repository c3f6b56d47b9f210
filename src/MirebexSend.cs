using ProtoBuf;

public static class MirebexSend
{

    /// <summary>
    /// Sent only in PVP mode. In other modes the answer is not reported.
    /// </summary>
    public static void GameClickOK(bool ok)
    {
        if (GameApp.Mode == GameMode.PVP)
        {
            ProtoCmd.GameClickOK send = (ProtoCmd.GameClickOK)CCommandPool.Instance.GetProto(typeof(ProtoCmd.GameClickOK));
            send.ok = ok;
            send<ProtoCmd.GameClickOK>(send, ProtoCmd.MainType.USERCMD_GAME, ProtoCmd.ParaType.PARA_LOGIN_RESPONSE_HALLINFO);
        }
    }

    public static void WantMatching(ulong accid, uint mode)
    {
        ProtoCmd.WantMatching send = (ProtoCmd.WantMatching)CCommandPool.Instance.GetProto(typeof(ProtoCmd.WantMatching));
        send.accid = accid;
        send.mode = mode;
        send<ProtoCmd.WantMatching>(send, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_WANT_MATCHING);
    }

    public static void QuitMatching(ulong accid)
    {
        // 退出匹配
        ProtoCmd.QuitMatching send = (ProtoCmd.QuitMatching)CCommandPool.Instance.GetProto(typeof(ProtoCmd.QuitMatching));
        send.accid = accid;
        send<ProtoCmd.QuitMatching>(send, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_QUIT_MATCHING);
    }


    /// <summary>
    /// 请求和发送都走这个入口
    /// </summary>
    /// <param name="t"></param>
    public static void send<T>(T t, ProtoCmd.MainType mainCmd, ProtoCmd.ParaType paraCmd) where T : ProtoBuf.IExtensible
    {
        CProtoCommand send = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
        send.mainCmd = (byte)mainCmd;
        send.paraCmd = (byte)paraCmd;
        send.data = CProtoCommand.ProtobufSerialize<T>(t);
        send.count = send.data.Length;
        sendOver(send, t);
    }

    /// <summary>
    /// After sending, both the proto and the command go back to their pools, so callers must not
    /// reuse either one. When there is no socket, nothing is sent.
    /// </summary>
    public static void sendOver(CProtoCommand send, IExtensible t)
    {
        if (CNetClient.socket != null)
        {
            // The header and body are written into the buffer before SendCmd sends it.
            send.WriteToBuff();
            CNetClient.socket.SendCmd(send);
            CCommandPool.Instance.PushProto(t);
            CCommandPool.Instance.PushMessage(send);
        }
    }
}
