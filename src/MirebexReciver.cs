/*
 * Decodes incoming server messages and routes each payload to the game system that handles it.
 * parse takes a command object from CCommandPool and fills it from the raw buffer through
 * parseBase. It then dispatches on the main command byte to parseHall, parseGame or parseGm, which
 * switch on the sub-command byte, deserialize the matching protobuf type and hand it to a
 * singleton manager or broadcast it through Messager. The command object goes back to the pool
 * through parseOver once per message. The remaining helpers drive a busy indicator through the
 * ShowBJuhua event and fall back to the single-player menu after a disconnect.
 */
using ProtoBuf;
using System;
using UnityEngine;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

public static class MirebexReciver
{
    /// <summary>
    /// 解析
    /// </summary>
    /// <param name="mainCmd"></param>
    /// <param name="paraCmd"></param>
    /// <param name="cmd"></param>
    public static void parse(byte mainCmd, byte paraCmd, CMessage cmd)
    {
        if (MirebexTool.isDebugPlat())
        {
            UnityEngine.Debug.Log(string.Format("收到消息 cmd={0}, para={1}", mainCmd, paraCmd));
        }
        // This pulls a command object from the pool. parseHall returns it with parseOver, and the
        // other kinds return it after the switch.
        CProtoCommand rev = parseBase(paraCmd, cmd);
        switch (mainCmd)
        {
            // Prepare and login messages, like unknown main types, are read and pooled back but
            // trigger nothing.
            case (byte)ProtoCmd.MainType.USERCMD_PREPARE:
                break;
            case (byte)ProtoCmd.MainType.USERCMD_LOGIN:
                break;
            case (byte)ProtoCmd.MainType.USERCMD_HALL:
                parseHall(rev, paraCmd);
                break;
            case (byte)ProtoCmd.MainType.USERCMD_GAME:
                parseGame(rev, paraCmd);
                break;
            case (byte)ProtoCmd.MainType.USERCMD_GM:
                parseGm(rev, paraCmd);
                break;
            default:
                break;
        }
        // Skipping the hall case here keeps the same object from being pushed into the pool twice.
        if (mainCmd != (byte)ProtoCmd.MainType.USERCMD_HALL)
        {
            parseOver(rev);
        }
    }

    public static void parseGame(CProtoCommand rev, byte paraCmd)
    {
        // Any sub-command without a case is ignored, and rev is still pooled back by parse.
        switch (paraCmd)
        {
            // The progress ranking is reset before loading adds this round's players to it.
            case (byte)ProtoCmd.ParaType.PARA_GAME_INITPARAM:
                ProtoCmd.GameInitParam game = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameInitParam>(rev.data);
                Singleton<ProgressSortManage>.Instance.reset();
                Singleton<GameLogic>.Instance.startLoading(game);
                // Announces that data syncing has started, after loading was kicked off with the
                // new parameters.
                Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.None);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_RESULT:
                ProtoCmd.GameResult result = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameResult>(rev.data);
                Messager.Broadcast<ProtoCmd.GameResult>(MainEType.SetPKScore.ToString(), result);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_INITPARAM_ONEUSER:
                ProtoCmd.GameInitParamOneUser s = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameInitParamOneUser>(rev.data);
                // histroyMaxPlayer grows only when AddPlayer reports a newly added player, and
                // user-offline messages never lower it, so three joins and one departure still add
                // 3.
                if (Singleton<ProgressSortManage>.Instance.AddPlayer(s))
                {
                    Singleton<GameLogic>.Instance.histroyMaxPlayer += 1;
                }
                UnityEngine.Debug.Log("房间最高人数=" + Singleton<GameLogic>.Instance.histroyMaxPlayer);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_USER_OFFLINE:
                ProtoCmd.UserOffline o = CProtoCommand.ProtobufDeserialize<ProtoCmd.UserOffline>(rev.data);
                Singleton<ProgressSortManage>.Instance.DelPlayer(o);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_TIME:
                ProtoCmd.GameTime gameTime = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameTime>(rev.data);
                // The time field is cast to int before it reaches GameLogic.
                Singleton<GameLogic>.Instance.setTimeGame((int)gameTime.time);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_PROGRESS:
                ProtoCmd.GameProgress p = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameProgress>(rev.data);
                Singleton<ProgressSortManage>.Instance.SetProgress(p);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_RESPONSE_HALLINFO:
                ProtoCmd.GameResponseHallInfo hall = CProtoCommand.ProtobufDeserialize<ProtoCmd.GameResponseHallInfo>(rev.data);
                Singleton<CNetClient>.Instance.hallin(hall);
                break;
            case (byte)ProtoCmd.ParaType.PARA_GAME_RESPONSE_USEOBJECT:
                ProtoCmd.ResponseUseObject item = CProtoCommand.ProtobufDeserialize<ProtoCmd.ResponseUseObject>(rev.data);
                MainCharacter.Instance.responseUseObject(item);
                break;
        }
    }

    public static void parseGm(CProtoCommand rev, byte paraCmd)
    {
        switch (paraCmd)
        {
            case (byte)ProtoCmd.ParaType.PARA_GM_ADDOBJECT:
                ProtoCmd.GMAddObject item = CProtoCommand.ProtobufDeserialize<ProtoCmd.GMAddObject>(rev.data);
                // Both ids are narrowed to int before the item is added to the main character.
                MainCharacter.Instance.AddGameItem((int)item.objid, (int)item.objcount);
                break;
        }
    }

    public static void parseHall(CProtoCommand rev, byte paraCmd)
    {
        switch (paraCmd)
        {
            case (byte)ProtoCmd.ParaType.PARA_HALL_MAINDATA:
                ProtoCmd.BinaryFile file = CProtoCommand.ProtobufDeserialize<ProtoCmd.BinaryFile>(rev.data);
                // Main data is applied first, so listeners of the HallConnected broadcast below
                // run after updateFromServer has returned.
                Singleton<MainNetData>.Instance.updateFromServer(file);

                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.HallConnected, string.Empty);

                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_MATCHING_USERLIST:
                ProtoCmd.MatchingUserList manys = CProtoCommand.ProtobufDeserialize<ProtoCmd.MatchingUserList>(rev.data);

                Messager.Broadcast<ProtoCmd.MatchingUserList>(MainEType.PkWait.ToString(), manys);

                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_RESPONSE_GAMEINFO:// 开始了 ,发送 PARA_HALL_RESPONSE_GAMEINFO 信息给服务器

                ProtoCmd.HallResponseGameInfo wait = CProtoCommand.ProtobufDeserialize<ProtoCmd.HallResponseGameInfo>(rev.data);
                Singleton<CNetClient>.Instance.gamein(wait);
                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_RESPONSE_FRIENDSTAGE:
                ProtoCmd.ResponseFriendStage friendStage = CProtoCommand.ProtobufDeserialize<ProtoCmd.ResponseFriendStage>(rev.data);
                Singleton<FBSocial>.Instance.responseAppFriendNextStage(friendStage);
                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_RESPONSE_FRIENDSELECTEDSTAGE:
                ProtoCmd.ResponseFriendSelectedStage friendSelected = CProtoCommand.ProtobufDeserialize<ProtoCmd.ResponseFriendSelectedStage>(rev.data);
                Singleton<StageScoreManager>.Instance.responseAppFriendSelectedStage(friendSelected);
                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_RESPONSE_SHOPDATA:

                ProtoCmd.ResponseShopData shopData = CProtoCommand.ProtobufDeserialize<ProtoCmd.ResponseShopData>(rev.data);
                Singleton<ShopManager>.Instance.responseShopData(shopData);
                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_QUIT_MATCHING:

                // This message carries no payload, so nothing is deserialized; the menu switches
                // to single play before PKWaitOut is broadcast.
                Singleton<MenuManager>.Instance.setState<SingleMenu>();
                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.PKWaitOut, string.Empty);
                break;
            case (byte)ProtoCmd.ParaType.PARA_HALL_SYN_STAGEDATA:
                ProtoCmd.SynStageData totalStageScore = CProtoCommand.ProtobufDeserialize<ProtoCmd.SynStageData>(rev.data);
                MainCharacter.Instance.responseTotalStage(totalStageScore);
                break;
            default:
                break;
        }
        // Runs for every hall sub-command, including unmatched ones.
        parseOver(rev);
    }

    public static CProtoCommand parseBase(byte paraCmd, CMessage cmd)
    {
        // The command is decoded from the whole stream buffer of the incoming message.
        CProtoCommand rev = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
        rev.ReadFromBytes(cmd.stream.Buffer);
        return rev;
    }

    public static void parseOver(CProtoCommand rev)
    {
        // After this call rev belongs to the pool and may be handed out again, so it must not be
        // read afterwards.
        CCommandPool.Instance.PushMessage(rev);
    }

    public static void DisToSingle()
    {
        Singleton<MenuManager>.Instance.setState<SingleMenu>();
    }

    /// <summary>
    /// As an iterator this does nothing unless run as a coroutine: it shows the indicator with text
    /// s, hides it 3 seconds later, then switches to the single-player menu.
    /// </summary>
    public static IEnumerator ChangeUiByDisconnet(string s)
    {

        Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), true, s);
        yield return new WaitForSeconds(3f);
        Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), false, string.Empty);
        UnityEngine.Debug.Log("ChangeUiByDisconnet showBJuhua=false");
        DisToSingle();

    }

    /// <summary>
    /// Only shows the indicator; hiding it is left to a later ShowBJuhua broadcast, such as
    /// netConnectedUI with show false.
    /// </summary>
    public static void ChangeUiByBeginconnct(string s)
    {
        Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), true, s);
    }
    /// <summary>
    /// 菊花,防止网不好的时候点击
    /// </summary>
    public static void netConnectedUI(string s, bool show)
    {
        Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), show, s);
    }

    /// <summary>
    /// A disapearTime of 0 leaves the indicator as set. Any other value hides it after that many
    /// seconds, even when show was false, e.g. (s, true, 5) shows it and clears it 5 seconds later.
    /// Like the other iterator, it only runs when started as a coroutine.
    /// </summary>
    public static IEnumerator netConnectedUI(string s, bool show, int disapearTime)
    {
        Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), show, s);
        if (disapearTime != 0)
        {
            yield return new WaitForSeconds(disapearTime);
            Messager.Broadcast<bool, string>(MainEType.ShowBJuhua.ToString(), false, string.Empty);
        }
    }
}
