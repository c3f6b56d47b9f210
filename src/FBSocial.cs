/*
 * Keeps the player's Facebook friends and the ids of friends who have the game, sends those ids to
 * the game server, and collects the server's stage progress for each friend. FBUtils fills the
 * collections and sets the two static flags from its Graph callbacks, then calls
 * synAppFriendToServer, which sends the app-friend list and ends by requesting stage data. The
 * reply enters through responseAppFriendNextStage, which stores each friend's entry and
 * rebroadcasts them all keyed by next stage id. The friend collections are created in Awake, so
 * the add and lookup methods rely on it having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FBSocial : Singleton<FBSocial> {

    /// <summary>
    /// Set by FBUtils when a friends reply holds at least one entry; in this class it is only read
    /// for logging.
    /// </summary>
    public static bool friendsok = false;//好友信息获取完毕
    /// <summary>
    /// Set by FBUtils when an app-friends reply lists any friend, installed or not;
    /// synAppFriendToServer returns without sending until it is true.
    /// </summary>
    public static bool appfriendsok = false;//安装了此游戏的好友信息获取完毕
    
    private MultiDictionary<string, FBFriendData> _friends = null;//所有好友
    private List<string> _appFriends = null;//已安装游戏的好友
    /// <summary>
    /// Stage progress keyed by friend uid; entries from successive responses accumulate here until
    /// reset clears them.
    /// </summary>
    private MultiDictionary<ulong, ProtoCmd.ResponseFriendStage.FriendStage> _friendsStageMap = new MultiDictionary<ulong, ProtoCmd.ResponseFriendStage.FriendStage>();
    private ProgressSort _progressSort = new ProgressSort();
    #region 	startup function

    /// <summary>
    /// 映射好友数据.
    /// </summary>
    /// <param name="f">FFriendData.</param>
    public void addFriend(FBFriendData f) {
        // An existing friend is removed and re-added as the same object, updated with f's id and
        // name, so references already held to it stay current. f itself is stored only for a new
        // id.
        FBFriendData tFriend = getFriend(f.fbId);
        if (tFriend == null) {
            tFriend = f;
        } else {
            _friends.Remove(f.fbId);
            tFriend.update(f.fbId, f.fbName);
        }
        _friends.Add(f.fbId, tFriend);
    }

    public void addFriend(string name, string id) {
        FBFriendData tFriend = getFriend(id);
        if (tFriend == null) {
            tFriend = new FBFriendData(id, name);
        } else {
            _friends.Remove(id);
            tFriend.update(id, name);
        }
        _friends.Add(id, tFriend);
    }
    public void addAppFriend(string id){
        // Duplicate ids are ignored, so repeated app-friend replies do not grow the list.
        if (! _appFriends.Contains(id)) _appFriends.Add(id);
    }

    public class RankUser
    {
        public string fbAccount;
        public int ranking;
        public int stageScore;
    }

    /// <summary>
    /// 同步游戏好友到服务器
    /// </summary>
    public void testSynAppFriendToServer() {
        ProtoCmd.SynFriendData proto = (ProtoCmd.SynFriendData)CCommandPool.Instance.GetProto(typeof(ProtoCmd.SynFriendData));
        proto.accid = CNetClient.accid;
        ProtoCmd.SynFriendData.Friend pro = new ProtoCmd.SynFriendData.Friend();
        pro.uid = ulong.Parse("123456");
        pro.add = true;
        proto.friendList.Add(pro);
        MirebexSend.send(proto, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_SYN_FRIEND);
    }

    /// <summary>
    /// 请求游戏好友关卡信息
    /// 测试 
    /// </summary>
    public void testRequestAppFriendStage() {
        requestAppFriendStage();
    }

	
	/// <summary>
	/// 同步游戏好友到服务器
	/// 游戏开始检查好友关系列表,将未同步的好友发送到服务器,请求每个好友的关卡进度
	/// </summary>
	public void synAppFriendToServer() {
        if (!appfriendsok) {
            Debug.Log("FBSocial:synAppFriendToServer error, friendsok=" + (friendsok ? "true" : "false") + " appfriendsok=" + (appfriendsok ? "true" : "false"));
            return;
        }

        if (!CNetClient.Instance.isConnected()) {
            Debug.Log("FBSocial:synAppFriendToServer error, CNetClient disConnected");
            return;
        }
        Debug.Log("start synAppFriendToServer");
        ProtoCmd.SynFriendData synAppFriend = (ProtoCmd.SynFriendData)CCommandPool.Instance.GetProto(typeof(ProtoCmd.SynFriendData));
        synAppFriend.accid = MainCharacter.Instance.UlongID;
        // Every collected id is sent on each call. ulong.Parse throws FormatException for an id
        // that is not a decimal unsigned number.
        foreach (string fd in _appFriends) {
            ProtoCmd.SynFriendData.Friend pro = new ProtoCmd.SynFriendData.Friend();
            pro.uid = ulong.Parse(fd);
            pro.add = true;
            synAppFriend.friendList.Add(pro);
        }       
        //如果有待同步的好友,向服务器发送好友关系列表
		if(synAppFriend.friendList.Count != 0 ){
            // Reached only with a non-empty list. The connection is checked again before sending,
            // and the character's AppFriend is assigned whether or not the send happened. Stage
            // progress is requested after this even when the list was empty.
            if (CNetClient.Instance.isConnected()) {                
                Debug.Log("同步好友列表到服务器 个数=" + synAppFriend.friendList.Count);
                MirebexSend.send(synAppFriend, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_SYN_FRIEND);
            }
            //缓存好友之后,直接写入角色
            MainCharacter.Instance.AppFriend = _appFriends;
        }

        //请求好友最新闯关进度,返回token
        requestAppFriendStage();
	}

	/// <summary>
	///  使用token请求好友列表的关卡数据
	/// </summary>
	public void requestAppFriendStage() {
		//发送请求,请求玩家进度
        if(! CNetClient.Instance.isConnected()) return;
		ProtoCmd.RequestFriendStage req = (ProtoCmd.RequestFriendStage)CCommandPool.Instance.GetProto(typeof(ProtoCmd.RequestFriendStage));
        MirebexSend.send(req, ProtoCmd.MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_REQUEST_FRIENDSTAGE);
		Debug.Log("发送好友关卡进度请求");
        

	}



    /// <summary>
    /// 重置新的闯关关卡进度列表
    /// </summary>
    public void reset() {
        _friendsStageMap.Clear();
    }
    /// <summary>
    ///  返回新的关卡进度并排序
    /// </summary>
    private void sortFriendsStageMap() {
        //得到关卡id排序的所有闯关进度
        MultiDictionary<int, ProtoCmd.ResponseFriendStage.FriendStage> Infos = new MultiDictionary<int, ProtoCmd.ResponseFriendStage.FriendStage>(true);
        // Re-keys the stored entries by nextStageID instead of uid and broadcasts the whole
        // collection under UpdateAllStage.
        foreach (ProtoCmd.ResponseFriendStage.FriendStage stage in _friendsStageMap.ValueOneList) {
            Debug.Log("好友关卡进度排序 id=" + stage.nextStageID + ", udi=" + stage.uid);
            Infos.Add(stage.nextStageID, stage);
        }
		
		//发送所有闯关进度更新
		Messager.Broadcast(MainEType.UpdateAllStage.ToString(), Infos);
    }



    /// <summary>
    /// 响应好友闯关进度
    /// </summary>
    /// <param name="rev"></param>
    public void responseAppFriendNextStage(ProtoCmd.ResponseFriendStage rev) {
      
        foreach (ProtoCmd.ResponseFriendStage.FriendStage stage in rev.friendStageList) {
            Debug.Log("收到好友关卡进度 uid=" + stage.uid + ", id=" + stage.nextStageID);
            // Entries for the local player are skipped by comparing the uid's decimal text with
            // MainCharacter.uid.
            if (stage.uid.ToString().CompareTo(MainCharacter.uid) == 0) //自己
                continue;
            // The server's next stage id is stored one lower and clamped at zero: 5 becomes 4, and
            // 0 stays 0.
            stage.nextStageID--;
            if (stage.nextStageID < 0)
                stage.nextStageID = 0;
            _friendsStageMap.Add(stage.uid, stage);
        }
        sortFriendsStageMap();
    }
    #endregion
    #region 	tool function
    public FBFriendData getFriend(string uid) {
        // hasFriend is checked first, so an unknown id yields null.
        if (hasFriend(uid)) {
            return _friends.FindOne(uid);
        } else {
            return null;
        }
    }
    public FBFriendData getFriendByName(string fbname) {
        // Linear scan that returns the first friend whose name compares equal, or null.
        // String.CompareTo uses culture-sensitive comparison.
        foreach (FBFriendData fr in _friends.ValueOneList) {
            if (fr.fbName.CompareTo(fbname) == 0) return fr;
        }
        return null;
    }
    public bool hasFriend(string uid) {
        return _friends.ContainsKey(uid);
    }
    /// <summary>
    /// The only place the friend collections are created; before it runs they are null.
    /// </summary>
    private void Awake() {
        _friends = new MultiDictionary<string, FBFriendData>();
        _appFriends = new List<string>();
    }

    #endregion

}
