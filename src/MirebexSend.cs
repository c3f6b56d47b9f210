/*
 * Builds outgoing protobuf messages and writes them to the client socket. Each helper fills a
 * pooled proto object and calls send, which wraps it in a pooled CProtoCommand holding the main
 * and sub-command bytes and the serialized bytes. sendOver then writes and sends that command and
 * returns both objects to the pool.
 */
using ProtoBuf;

public static class MirebexSend
{

    public static void GameClickOK(bool ok)
    {
        // Outside PVP mode nothing is sent and no proto is taken from the pool.
        if (GameApp.Mode == GameMode.PVP)
        {
            ProtoCmd.GameClickOK proto = (ProtoCmd.GameClickOK)CCommandPool.Instance.GetProto(typeof(ProtoCmd.GameClickOK));
            proto.ok = ok;
            send<ProtoCmd.GameClickOK>(proto, ProtoCmd.MainType.USERCMD_GAME, ProtoCmd.ParaType.PARA_GAME_CLICKOK);
        }
    }

    public static void WantMatching(ulong accid, uint mode)
    {
        ProtoCmd.WantMatching proto = (ProtoCmd.WantMatching)CCommandPool.Instance.GetProto(typeof(ProtoCmd.WantMatching));
        proto.accid = accid;
        proto.mode = mode;
        send<ProtoCmd.WantMatching>(proto, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_WANT_MATCHING);
    }

    public static void QuitMatching(ulong accid)
    {
        // 退出匹配
        ProtoCmd.QuitMatching proto = (ProtoCmd.QuitMatching)CCommandPool.Instance.GetProto(typeof(ProtoCmd.QuitMatching));
        proto.accid = accid;
        send<ProtoCmd.QuitMatching>(proto, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_QUIT_MATCHING);
    }


    /// <summary>
    /// 请求和发送都走这个入口
    /// </summary>
    /// <param name="t"></param>
    public static void send<T>(T t, ProtoCmd.MainType mainCmd, ProtoCmd.ParaType paraCmd) where T : ProtoBuf.IExtensible
    {
        CProtoCommand protoCmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
        protoCmd.mainCmd = (byte)mainCmd;
        protoCmd.paraCmd = (byte)paraCmd;
        protoCmd.data = CProtoCommand.ProtobufSerialize<T>(t);
        // count is the payload length in bytes.
        protoCmd.count = protoCmd.data.Length;
        sendOver(protoCmd, t);
    }

    public static void sendOver(CProtoCommand protoCmd, IExtensible t)
    {
        // With no socket nothing is written or sent.
        if (CNetClient.socket != null)
        {
            protoCmd.WriteToBuff();
            CNetClient.socket.SendCmd(protoCmd);
            // The proto is already serialized into protoCmd.data, so it can go back to the pool
            // once sent.
            CCommandPool.Instance.PushProto(t);
            CCommandPool.Instance.PushMessage(protoCmd);
        }
    }
}
