// Stands in for the game's login, hall and game servers: three TCP listeners on 127.0.0.1 speaking
// CProtoCommand frames with the ProtoCmd messages. All state is in memory and every reply is
// computed from what the clients sent. Each message goes with the (main, para) pair the client
// actually sends or reads (see the names beside each case).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using ProtoCmd;

namespace GameServer
{
    public static class Server
    {
        public const string Host = "127.0.0.1";
        public const int LoginPort = 20100;
        public const int HallPort = 20101;
        public const int GamePort = 20102;
        /// <summary> the client version the login accepts </summary>
        public static string Version = "0.1.1";
        /// <summary> round settings: basetime, questcount, userwingold, userfailgold </summary>
        public static GSParam Param = new GSParam();

        private class Account
        {
            public ulong accid;
            public ulong fbid;
            public ulong passwd;
            public bool ticket;     // one hall entry allowed, with passwd
            public BinaryFile file;
            public SortedDictionary<int, SynStageData.StageData> stages = new SortedDictionary<int, SynStageData.StageData>();
            public HashSet<ulong> friends = new HashSet<ulong>();
        }

        private class Room
        {
            public uint id;
            public List<Account> members;
            public List<Peer> peers = new List<Peer>();
            public Dictionary<ulong, GameProgress.ProgressData> progress = new Dictionary<ulong, GameProgress.ProgressData>();
            public DateTime start;
            public Timer timer;
        }

        private class Peer
        {
            public int port;
            public TcpClient client;
            public Account acc;
            public Room room;
            public bool versionOk;
        }

        private static readonly object s_lock = new object();
        private static readonly List<TcpListener> s_listeners = new List<TcpListener>();
        private static readonly List<Peer> s_peers = new List<Peer>();
        private static readonly Dictionary<string, Account> s_accounts = new Dictionary<string, Account>();
        private static readonly Dictionary<uint, List<Peer>> s_waiting = new Dictionary<uint, List<Peer>>();
        private static readonly Dictionary<uint, Room> s_rooms = new Dictionary<uint, Room>();
        private static readonly Random s_random = new Random();
        private static uint s_lastRoom;

        /// <summary>
        /// Opens the three ports, with no accounts.
        /// </summary>
        public static void Start()
        {
            lock (s_lock)
            {
                s_accounts.Clear();
                s_waiting.Clear();
                s_rooms.Clear();
                foreach (int port in new int[] { LoginPort, HallPort, GamePort })
                {
                    TcpListener listener = new TcpListener(IPAddress.Parse(Host), port);
                    listener.Start();
                    s_listeners.Add(listener);
                    Run(() => Accept(listener, port));
                }
            }
        }

        public static void Stop()
        {
            lock (s_lock)
            {
                s_listeners.ForEach(l => l.Stop());
                s_peers.ForEach(p => p.client.Close());
                foreach (Room room in s_rooms.Values)
                {
                    room.timer?.Dispose();
                }
                s_listeners.Clear();
                s_peers.Clear();
            }
        }

        private static void Run(ThreadStart body)
        {
            Thread thread = new Thread(body);
            thread.IsBackground = true;
            thread.Start();
        }

        private static void Accept(TcpListener listener, int port)
        {
            try
            {
                while (true)
                {
                    Peer p = new Peer { port = port, client = listener.AcceptTcpClient() };
                    lock (s_lock)
                    {
                        s_peers.Add(p);
                    }
                    Run(() => Read(p));
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        private static void Read(Peer p)
        {
            try
            {
                while (true)
                {
                    CProtoCommand cmd = new CProtoCommand();
                    cmd.ReadFromBytes(CProtoCommand.ReadFrame(p.client.GetStream()));
                    lock (s_lock)
                    {
                        Handle(p, cmd);
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException || e is InvalidOperationException))
                {
                    Console.WriteLine("GameServer: " + e);
                }
            }
            lock (s_lock)
            {
                Closed(p);
            }
        }

        private static T Get<T>(CProtoCommand cmd)
        {
            return CProtoCommand.ProtobufDeserialize<T>(cmd.data);
        }

        private static void Send<T>(Peer p, MainType main, ParaType para, T msg) where T : IExtensible
        {
            CProtoCommand cmd = (CProtoCommand)CCommandPool.Instance.GetMessage(typeof(CProtoCommand));
            cmd.mainCmd = (byte)main;
            cmd.paraCmd = (byte)para;
            cmd.data = CProtoCommand.ProtobufSerialize<T>(msg);
            cmd.count = cmd.data.Length;
            cmd.WriteToBuff();
            try
            {
                p.client.GetStream().Write(cmd.stream.Buffer, cmd.stream.ReadIndex, cmd.stream.Length);
            }
            catch (Exception)
            {
                p.client.Close();
            }
        }

        private static void Handle(Peer p, CProtoCommand cmd)
        {
            Console.WriteLine("GameServer {0}: ({1},{2}) {3} bytes", p.port, cmd.mainCmd, cmd.paraCmd, cmd.count);
            if (p.port == LoginPort)
            {
                Login(p, cmd);
            }
            else if (cmd.mainCmd == (byte)MainType.USERCMD_LOGIN && cmd.paraCmd == (byte)ParaType.PARA_LOGIN_GAME_VERIFY_ACCOUNT)
            {
                Verify(p, Get<LoginGameVerifyAccount>(cmd));
            }
            else if (p.acc != null && cmd.mainCmd == (byte)MainType.USERCMD_HALL
                && (p.port == HallPort || cmd.paraCmd == (byte)ParaType.PARA_HALL_MAINDATA))
            {
                // the record sync also goes over the game socket (a round's gold, CloseGameSocket)
                Hall(p, cmd);
            }
            else if (p.acc != null && p.port == GamePort && cmd.mainCmd == (byte)MainType.USERCMD_GAME)
            {
                Game(p, cmd);
            }
        }

        private static void Login(Peer p, CProtoCommand cmd)
        {
            if (cmd.paraCmd == (byte)ParaType.PARA_LOGIN_VERIFY_VERSION)
            {
                p.versionOk = Get<LoginVerifyVersion>(cmd).version == Version;
            }
            else if (cmd.paraCmd == (byte)ParaType.PARA_LOGIN_VERIFY_ACCOUNT)
            {
                string name = Get<LoginVerifyAccount>(cmd).account;
                LoginError error = new LoginError();
                if (!p.versionOk || string.IsNullOrEmpty(name))
                {
                    error.error = p.versionOk ? LoginError.ErrorType.LOGIN_RET_USERDATANOEXIST : LoginError.ErrorType.LOGIN_RET_VERSIONERROR;
                    Send(p, MainType.USERCMD_LOGIN, ParaType.PARA_LOGIN_ERROR, error);
                    return;
                }
                Account acc;
                if (!s_accounts.TryGetValue(name, out acc))
                {
                    acc = new Account { accid = 10001 + (ulong)s_accounts.Count };
                    s_accounts.Add(name, acc);
                }
                acc.passwd = (ulong)s_random.NextInt64(1, long.MaxValue);
                acc.ticket = true;
                LoginResponseHallInfo hall = new LoginResponseHallInfo { accid = acc.accid, passwd = acc.passwd, hallip = Host, hallport = HallPort };
                Send(p, MainType.USERCMD_LOGIN, ParaType.PARA_LOGIN_RESPONSE_HALLINFO, hall);
            }
        }

        /// <summary>
        /// LoginGameVerifyAccount (2,5) opens both the hall (one-time passwd from the login, or 0
        /// after a round) and the game (a member of roomid).
        /// </summary>
        private static void Verify(Peer p, LoginGameVerifyAccount v)
        {
            Account acc = s_accounts.Values.FirstOrDefault(a => a.accid == v.accid);
            Room room = null;
            bool ok = acc != null && (p.port == HallPort
                ? acc.ticket && v.passwd == acc.passwd
                : s_rooms.TryGetValue(v.roomid, out room) && room.members.Contains(acc) && !room.peers.Any(x => x.acc == acc));
            if (!ok)
            {
                p.client.Close();
                return;
            }
            p.acc = acc;
            if (v.fbid != 0)
            {
                acc.fbid = v.fbid;
            }
            if (p.port == HallPort)
            {
                acc.ticket = false;
                Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_MAINDATA, acc.file ?? new BinaryFile { newchar = true });
                return;
            }
            p.room = room;
            room.peers.Add(p);
            if (room.peers.Count == room.members.Count)
            {
                StartRoom(room);
            }
        }

        private static void Hall(Peer p, CProtoCommand cmd)
        {
            Account acc = p.acc;
            switch (cmd.paraCmd)
            {
                case (byte)ParaType.PARA_HALL_MAINDATA:
                    BinaryFile file = Get<BinaryFile>(cmd);
                    file.newchar = file.heroid == 0;
                    acc.file = file;
                    break;
                case (byte)ParaType.PARA_HALL_TIMECHECK:
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_TIMECHECK, Get<TimeCheck>(cmd));
                    break;
                case (byte)ParaType.PARA_HALL_REQUEST_SHOPDATA:
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_RESPONSE_SHOPDATA, Shop());
                    break;
                case (byte)ParaType.PARA_HALL_SYN_STAGEDATA:
                    foreach (SynStageData.StageData s in Get<SynStageData>(cmd).stageList)
                    {
                        SynStageData.StageData old;
                        if (!acc.stages.TryGetValue(s.lastStageID, out old) || s.lastStageScore >= old.lastStageScore)
                        {
                            acc.stages[s.lastStageID] = s;
                        }
                    }
                    break;
                case (byte)ParaType.PARA_HALL_REQUEST_TOTALSTAGEDATA:
                    SynStageData total = new SynStageData { accid = acc.accid };
                    total.stageList.AddRange(acc.stages.Values);
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_SYN_STAGEDATA, total);
                    break;
                case (byte)ParaType.PARA_HALL_SYN_FRIEND:
                    foreach (SynFriendData.Friend f in Get<SynFriendData>(cmd).friendList)
                    {
                        if (f.add)
                        {
                            acc.friends.Add(f.uid);
                        }
                        else
                        {
                            acc.friends.Remove(f.uid);
                        }
                    }
                    break;
                case (byte)ParaType.PARA_HALL_REQUEST_FRIENDSTAGE:
                    ResponseFriendStage next = new ResponseFriendStage();
                    foreach (Account f in Friends(acc).Where(a => a.stages.Count > 0))
                    {
                        next.friendStageList.Add(new ResponseFriendStage.FriendStage
                        {
                            uid = f.fbid,
                            lastStageTime = f.stages.Values.Max(s => s.lastStageTime),
                            nextStageID = f.stages.Values.Max(s => s.nextStageID)
                        });
                    }
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_RESPONSE_FRIENDSTAGE, next);
                    break;
                case (byte)ParaType.PARA_HALL_REQUEST_FRIENDSELECTEDSTAGE:
                    int stage = Get<RequestFriendSelectedStage>(cmd).selectedStageID;
                    ResponseFriendSelectedStage ranking = new ResponseFriendSelectedStage();
                    foreach (Account a in Friends(acc).Append(acc).Where(a => a.stages.ContainsKey(stage)).OrderByDescending(a => a.stages[stage].lastStageScore))
                    {
                        ranking.friendStageList.Add(new ResponseFriendSelectedStage.FriendStage
                        {
                            rank = ranking.friendStageList.Count,     // zero-based: the client shows rank + 1
                            uid = a.fbid,
                            score = a.stages[stage].lastStageScore
                        });
                    }
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_RESPONSE_FRIENDSELECTEDSTAGE, ranking);
                    break;
                case (byte)ParaType.PARA_HALL_WANT_MATCHING:
                    uint mode = Math.Clamp(Get<WantMatching>(cmd).mode, 1u, 4u);
                    Unwait(p);
                    if (!s_waiting.ContainsKey(mode))
                    {
                        s_waiting.Add(mode, new List<Peer>());
                    }
                    List<Peer> waiting = s_waiting[mode];
                    waiting.Add(p);
                    SendWaiting(mode);
                    if (waiting.Count == mode)
                    {
                        Room room = new Room { id = ++s_lastRoom, members = waiting.Select(x => x.acc).ToList() };
                        s_rooms.Add(room.id, room);
                        HallResponseGameInfo game = new HallResponseGameInfo { serverip = Host, serverport = GamePort, roomid = room.id, roommode = mode };
                        waiting.ForEach(x => Send(x, MainType.USERCMD_HALL, ParaType.PARA_HALL_RESPONSE_GAMEINFO, game));
                        waiting.Clear();
                    }
                    break;
                case (byte)ParaType.PARA_HALL_QUIT_MATCHING:
                    Unwait(p);
                    Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_QUIT_MATCHING, Get<QuitMatching>(cmd));
                    break;
            }
        }

        private static IEnumerable<Account> Friends(Account acc)
        {
            return s_accounts.Values.Where(a => a != acc && a.fbid != 0 && acc.friends.Contains(a.fbid));
        }

        /// <summary>
        /// Shop rows: 4-digit ids whose thousands give the page (1 hero, 2 skill, 3 special, else
        /// gold pack), with the price in gold (0: the skill's own price), or in money for a gold pack.
        /// </summary>
        private static ResponseShopData Shop()
        {
            ResponseShopData shop = new ResponseShopData();
            int[] ids = { 1001, 1002, 1003, 1004, 2001, 3001, 3002, 3003, 3004, 4001, 4002 };
            float[] prices = { 0, 500, 800, 1200, 0, 100, 100, 100, 150, 0.99f, 4.99f };
            for (int i = 0; i < ids.Length; i++)
            {
                shop.shopDataList.Add(new ResponseShopData.ShopData { id = ids[i], gold = prices[i] });
            }
            return shop;
        }

        /// <summary>
        /// Tells each player waiting for a room of this size who else waits.
        /// </summary>
        private static void SendWaiting(uint mode)
        {
            List<Peer> waiting = s_waiting[mode];
            foreach (Peer p in waiting)
            {
                MatchingUserList list = new MatchingUserList { roommode = mode };
                list.userfbid.AddRange(waiting.Where(x => x != p).Select(x => x.acc.fbid));
                Send(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_MATCHING_USERLIST, list);
            }
        }

        private static void Unwait(Peer p)
        {
            foreach (KeyValuePair<uint, List<Peer>> w in s_waiting)
            {
                if (w.Value.Remove(p))
                {
                    SendWaiting(w.Key);
                }
            }
        }

        private static void Game(Peer p, CProtoCommand cmd)
        {
            Room room = p.room;
            if (room.timer == null || !s_rooms.ContainsKey(room.id))
            {
                return;     // not started, or over
            }
            switch (cmd.paraCmd)
            {
                case (byte)ParaType.PARA_GAME_CLICKOK:
                    GameProgress.ProgressData mine = room.progress[p.acc.accid];
                    if (Get<GameClickOK>(cmd).ok && mine.progress < Param.questcount)
                    {
                        mine.progress++;
                        mine.time = (uint)(DateTime.UtcNow - room.start).TotalMilliseconds;
                        SendProgress(room);
                        if (room.progress.Values.All(d => d.progress >= Param.questcount))
                        {
                            EndRoom(room);
                        }
                    }
                    break;
                case (byte)ParaType.PARA_GAME_REQUEST_USEOBJECT:
                    RequestUseObject use = Get<RequestUseObject>(cmd);
                    ResponseUseObject used = new ResponseUseObject { accid = p.acc.accid, objid = use.objid, time = use.time, value = use.value };
                    foreach (Peer x in room.peers.ToList())
                    {
                        if (use.targettype == (uint)SkillTarget.All
                            || (use.targettype == (uint)SkillTarget.Self && x == p)
                            || (use.targettype == (uint)SkillTarget.RankFirst && x.acc.accid == use.targetid))
                        {
                            Send(x, MainType.USERCMD_GAME, ParaType.PARA_GAME_RESPONSE_USEOBJECT, used);
                        }
                    }
                    break;
                case (byte)ParaType.PARA_GAME_TIMECHECK:
                    double left = Param.basetime - (DateTime.UtcNow - room.start).TotalSeconds;
                    Send(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_TIME, new GameTime { time = (uint)Math.Max(0, left) });
                    break;
            }
        }

        private static void StartRoom(Room room)
        {
            GameInitParam init = new GameInitParam { time = Param.basetime, questcount = Param.questcount };
            foreach (Peer p in room.peers)
            {
                init.userdataList.Add(new GameUserInitData { accid = p.acc.accid, username = p.acc.file == null ? string.Empty : p.acc.file.name, fbid = p.acc.fbid });
                room.progress[p.acc.accid] = new GameProgress.ProgressData { accid = p.acc.accid };
            }
            room.peers.ForEach(p => Send(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_INITPARAM, init));
            SendProgress(room);     // everyone at 0: the client ranks itself only from progress
            room.start = DateTime.UtcNow;
            room.timer = new Timer(_ => { lock (s_lock) { EndRoom(room); } }, null, (int)Param.basetime * 1000, Timeout.Infinite);
        }

        private static void SendProgress(Room room)
        {
            GameProgress progress = new GameProgress();
            progress.progressdataList.AddRange(room.progress.Values);
            room.peers.ForEach(p => Send(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_PROGRESS, progress));
        }

        /// <summary>
        /// GameResult in ranking order (most found, then soonest); the first wins if it found any.
        /// A room of several then goes back to the hall (a single player logs in again itself).
        /// </summary>
        private static void EndRoom(Room room)
        {
            if (!s_rooms.Remove(room.id))
            {
                return;
            }
            room.timer?.Dispose();
            GameResult result = new GameResult();
            foreach (GameProgress.ProgressData d in room.progress.Values.OrderByDescending(d => d.progress).ThenBy(d => d.time))
            {
                bool win = result.userdataList.Count == 0 && d.progress > 0;
                result.userdataList.Add(new GameResult.UserData { accid = d.accid, gold = win ? Param.userwingold : Param.userfailgold });
            }
            foreach (Peer p in room.peers.ToList())
            {
                Send(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_RESULT, result);
                if (result.userdataList.Count > 1)
                {
                    p.acc.passwd = 0;
                    p.acc.ticket = true;
                    Send(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_RESPONSE_HALLINFO, new GameResponseHallInfo { serverip = Host, serverport = HallPort });
                }
            }
        }

        private static void Closed(Peer p)
        {
            s_peers.Remove(p);
            Unwait(p);
            Room room = p.room;
            if (room == null || !room.peers.Remove(p))
            {
                return;
            }
            room.progress.Remove(p.acc.accid);
            if (room.timer == null)
            {
                room.members.Remove(p.acc);
            }
            room.peers.ForEach(x => Send(x, MainType.USERCMD_GAME, ParaType.PARA_GAME_USER_OFFLINE, new UserOffline { accid = p.acc.accid }));
            if (room.peers.Count == 0)
            {
                room.timer?.Dispose();
                s_rooms.Remove(room.id);
            }
            else if (room.timer == null && room.peers.Count == room.members.Count)
            {
                StartRoom(room);
            }
            else if (room.timer != null && room.progress.Values.All(d => d.progress >= Param.questcount))
            {
                EndRoom(room);     // as after a find: every remaining player has found all
            }
        }
    }
}
