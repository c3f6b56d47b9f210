extern alias server;
using System;
using System.Net.Sockets;
using Prime31;
using ProtoCmd;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer.Server;

// PVP, the record sync and the friend ranking through the started program and the server stand-in.
// The other player (or friend) is the test itself, speaking the protocol over a TcpClient.
public class PvpTests
{
    private class Other
    {
        public TcpClient tcp;
        public ulong accid;

        public Other(ulong fbid)
        {
            Connect(GameServer.LoginPort);
            Send(2, 1, new LoginVerifyVersion { version = GameServer.Version });
            Send(2, 2, new LoginVerifyAccount { account = fbid.ToString() });
            LoginResponseHallInfo hall = Read<LoginResponseHallInfo>(2, 4);
            accid = hall.accid;
            Connect(GameServer.HallPort);
            Send(2, 5, new LoginGameVerifyAccount { accid = accid, passwd = hall.passwd, fbid = fbid });
        }

        public void Connect(int port)
        {
            tcp?.Close();
            tcp = new TcpClient(GameServer.Host, port) { ReceiveTimeout = 5000 };
        }

        public void Send<T>(byte main, byte para, T msg)
        {
            CProtoCommand cmd = new CProtoCommand { mainCmd = main, paraCmd = para, data = CProtoCommand.ProtobufSerialize(msg) };
            cmd.count = cmd.data.Length;
            cmd.WriteToBuff();
            tcp.GetStream().Write(cmd.stream.Buffer, 0, cmd.stream.Length);
        }

        public T Read<T>(byte main, byte para)
        {
            CProtoCommand cmd = new CProtoCommand();
            do
            {
                cmd.ReadFromBytes(CProtoCommand.ReadFrame(tcp.GetStream()));
            }
            while (cmd.mainCmd != main || cmd.paraCmd != para);
            return CProtoCommand.ProtobufDeserialize<T>(cmd.data);
        }
    }

    // The server stand-in in-process around the body, and the other player made by it.
    private static void Online(Action<Func<ulong, Other>> body)
    {
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        GameServer.Start();
        Other other = null;
        try
        {
            body(fbid => other = new Other(fbid));
        }
        finally
        {
            other?.tcp.Close();
            GameServer.Stop();
            GameServer.Param = new server::ProtoCmd.GSParam();
        }
    }

    // GameRun.Until, which must end done.
    private static void Until(Func<bool> done)
    {
        Assert.True(GameRun.Until(done));
    }

    // A fresh start and the Facebook login; a new account chooses its hero and reads the first talk.
    private static void LogIn(bool newAccount, string friend = null)
    {
        GameRun.Start();
        if (friend != null)
        {
            FacebookStandIn.AddFriend(friend, "Bob");
        }
        GameRun.Type("click FB登陆");
        Until(() => GameRun.Shown<ChooseHeroMenu>() || GameRun.Shown<SingleMenu>());
        if (newAccount)
        {
            GameRun.Type("click 选人OK");
            GameRun.Type("click QuestMenu");
            GameRun.Type("click QuestMenu");
        }
        Host.Run(0.5f);
    }

    private static Head Head<T>(int i) where T : MirebexMenu
    {
        return Singleton<MenuManager>.Instance.getControl<Head>(typeof(T), "头像_" + i);
    }

    // Loading, then the 3-2-1, whose wall-clock ticks (RTime) the test sends itself.
    private static void Countdown()
    {
        GameRun.Type("wait 1.2");
        for (int i = 0; i < 5 && !GameRun.Shown<GameMenu>(); i++)
        {
            Messager.Broadcast(MainEType.Time321.ToString());
        }
    }

    // "在线pk" and "匹配" with the other (fbid 200) waiting too: matched, the other's head in slot 1;
    // after a sync the client moves to the game server, then loading and the 3-2-1.
    private static void Race(Other other)
    {
        GameRun.Type("click 在线pk");
        other.Send(3, 4, new WantMatching { accid = other.accid, mode = 2 });
        GameRun.Type("click 匹配");
        Until(() => Head<PKWaitMenu>(1).Fbid == "200");
        HallResponseGameInfo room = other.Read<HallResponseGameInfo>(3, 3);
        other.Connect(GameServer.GamePort);
        other.Send(2, 5, new LoginGameVerifyAccount { accid = other.accid, roomid = room.roomid, fbid = 200 });
        GameRun.Type("wait 5.5");
        Until(() => GameRun.Shown<LoadingMenu>());
        Countdown();
    }

    private static string QuestItem()
    {
        foreach (ObjLogic o in Singleton<MeiObjManager>.Instance.TotalObjList)
        {
            foreach (string key in Singleton<GameQuestManager>.Instance.QuestKeyArray)
            {
                if (key != "" && ((MeiObjData)o.ObjDat).ValueList.Contains(key))
                {
                    return "click " + o.ObjUI.name;
                }
            }
        }
        return null;
    }

    [Fact]
    public void MatchIsRacedToItsResultAndTheClientGoesBackToTheHall()
    {
        Online(otherOf =>
        {
            GameServer.Param.questcount = 3;
            LogIn(true);
            Other other = otherOf(200);
            int listeners = GameRun.Listeners(MainEType.DataSynComplete);
            // A closed socket of an earlier room, elsewhere: the new room's address is the one connected.
            CNetClient.gameSocket = new CSocketConnector(CSocketType.SOCKET_GAME, GameServer.Host, 1);
            Race(other);
            // The same for the hall the round ends in.
            CNetClient.hallSocket = new CSocketConnector(CSocketType.SOCKET_HALL, GameServer.Host, 1);
            Assert.Equal(CSocketType.SOCKET_GAME, CNetClient.socketType);
            Assert.True(GameRun.Shown<PVPMenu>() && GameRun.Shown<GameMenu>());
            Assert.Equal(("0/3", "0/3"), (Head<PVPMenu>(0).nameLabel.getTxt(), Head<PVPMenu>(1).nameLabel.getTxt()));

            // The other leads: the heads reorder.
            other.Send(4, 4, new GameClickOK { ok = true });
            Until(() => Head<PVPMenu>(0).nameLabel.getTxt() == "1/3");
            Assert.Equal("0/3", Head<PVPMenu>(1).nameLabel.getTxt());

            // A magnifier goes through the server: its count drops on the answer.
            MirebexLabel magn = Singleton<MenuManager>.Instance.getControl<PropUI>(typeof(PVPMenu), "物品_0").num;
            Assert.Equal("×4", magn.getTxt());
            GameRun.Type("click btn_item");
            Until(() => magn.getTxt() == "×3");

            other.Send(4, 4, new GameClickOK { ok = true });
            other.Send(4, 4, new GameClickOK { ok = true });
            int gold = MainCharacter.Instance.Gold;
            for (int i = 0; i < 3; i++)
            {
                GameRun.Type(QuestItem());
            }
            Until(() => GameRun.Shown<PKScoreMenu>());
            Assert.Equal("   $100", Head<PKScoreMenu>(0).nameLabel.getTxt());
            Assert.Equal("Player   $30", Head<PKScoreMenu>(1).nameLabel.getTxt());
            Assert.Equal(gold + 3 + 30, MainCharacter.Instance.Gold);     // 1 a find, 30 for second place

            // The hall address takes the client back to the hall, not to the closed one of earlier;
            // "结算返回" logs in again, and the server's record has the round's gold (synced over the
            // game socket).
            Until(() => CNetClient.socketType == CSocketType.SOCKET_HALL && CNetClient.hallSocket.IsConnect());
            Assert.Equal(listeners, GameRun.Listeners(MainEType.DataSynComplete));
            BinaryFile record = Singleton<MainNetData>.Instance.NetData;
            GameRun.Type("click 结算返回");
            Assert.True(GameRun.Shown<SingleMenu>());
            Until(() => Singleton<MainNetData>.Instance.NetData != record);
            Assert.Equal(gold + 33, (int)Singleton<MainNetData>.Instance.NetData.gold);
        });
    }

    [Fact]
    public void LeavingARaceLogsInAgainAndLandsOnTheMap()
    {
        Online(otherOf =>
        {
            LogIn(true);
            int listeners = GameRun.Listeners(MainEType.DataSynComplete);
            Race(otherOf(200));
            GameRun.Type("click 暂停");
            GameRun.Type("click 退出关卡");

            Until(() => GameRun.Shown<SingleMenu>());
            Assert.Equal(listeners, GameRun.Listeners(MainEType.DataSynComplete));
            Assert.False(GameRun.Shown<GameMenu>());
            Assert.Equal(CSocketType.SOCKET_HALL, CNetClient.socketType);
        });
    }

    [Fact]
    public void RecordAndStageResultsGoUpAndComeBackOnTheNextLogin()
    {
        Online(otherOf =>
        {
            LogIn(true);
            // Level 1 won: the level end uploads the stage and syncs the record.
            GameRun.Type("click 关卡1");
            GameRun.Type("click 推图");
            Countdown();
            Assert.Equal(0, MainCharacter.Instance.LevelProcess);     // no stage on the server yet
            while (GameRun.Shown<QuestMenu>())
            {
                GameRun.Type("click QuestMenu");
            }
            for (int i = 0; i < 40 && GameRun.Shown<GameMenu>(); i++)
            {
                GameRun.Type(QuestItem());
            }
            Assert.True(GameRun.Shown<ScoreWinMenu>());
            LevelLogic won = MainCharacter.Instance.levelSaveDic.FindOne(0);
            int gold = MainCharacter.Instance.Gold;
            Until(() => Program.Find("netComplete") != null);

            // A new start with no local save: the server's record and the stage totals.
            LogIn(false);
            Assert.True(GameRun.Shown<SingleMenu>());
            Assert.Equal(gold, MainCharacter.Instance.Gold);
            Assert.True(MainCharacter.Instance.InductDoneMap.ContainsKey(2));
            LevelLogic back = MainCharacter.Instance.levelSaveDic.FindOne(0);
            Assert.Equal((1, won.Score, won.Star), (MainCharacter.Instance.LevelProcess, back.Score, back.Star));
        });
    }

    [Fact]
    public void LevelRankingShowsAFriendsStageAndTheMapItsHead()
    {
        Online(otherOf =>
        {
            Other friend = otherOf(200);
            SynStageData stage = new SynStageData { accid = friend.accid };
            stage.stageList.Add(new SynStageData.StageData { lastStageID = 1, lastStageScore = 500, nextStageID = 2, lastStageStar = 2 });
            friend.Send(3, 5, stage);
            LogIn(true, "200");

            // The friend's head on the map, then its row in level 1's ranking.
            HeadFB head = null;
            Until(() => (head = Program.Find("headFBBase")?.GetComponent<HeadFB>()) != null);
            Assert.Equal("200", head.iconList[0].Sprite.spriteName);
            GameRun.Type("click 关卡1");
            StageScoreUI row = null;
            Until(() => (row = Program.Find("stage_score_base")?.GetComponent<StageScoreUI>()) != null);
            Assert.Equal(("Bob", "1", "500"), (row.uiname.getTxt(), row.uirank.getTxt(), row.uiscore.getTxt()));
        });
    }
}
