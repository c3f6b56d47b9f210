/*
 * Wraps the Prime31 Facebook plugin in static calls for login, Graph queries, request dialogs and
 * app requests, and routes Graph replies into the game. updateMyFBInfo stores the player's
 * Facebook id and name on MainCharacter and broadcasts a login step. updateFriends and
 * updateAppFriends feed FBSocial, and the app-friends reply ends by having FBSocial sync with the
 * server. updateHeadPic hands picture URLs to ImageLoader. Every update method checks
 * isSessionValid first and does nothing without a session.
 */
using Prime31;
using System;
using System.Collections.Generic;

public class FBUtils {

    /// <summary>
    /// 标识当前玩家fb用户id
    /// </summary>
    public static string myuid = "0";
    /// <summary>
    /// 标识当前玩家fb名字
    /// </summary>
    public static string myname = string.Empty;

    /// <summary>
    /// appid和secret是需要向facebook申请的,申请界面https://developers.facebook.com/
    /// </summary>
	public static string app_id = "YOUR_FACEBOOK_APP_ID";
    //填入App id
    public static string app_srt = "YOUR_FACEBOOK_APP_SECRET";
    //填入Secret Key

	/// <summary>
	/// 初始化时需要指定appid
	/// </summary>
	public static void init() {
		FacebookAndroid.init();
	}

	/// <summary>
	/// 登录
	/// </summary>
	public static void login() {
		FacebookAndroid.login();
	}

	/// <summary>
	/// 登出
	/// </summary>
	public static void logout() {
		if (isSessionValid())
			FacebookAndroid.logout();
	}

	/// <summary>
	/// 返回是否登录了
	/// </summary>
	/// <returns></returns>
	public static bool isSessionValid() {
		return FacebookAndroid.isSessionValid();
	}

    /// <summary>
    /// Only stored here; no method in this class sets it, so callers keep it in step with the
    /// session.
    /// </summary>
    private static bool _isLogin = false;
    public static bool IsLogin{
        get{return _isLogin;}
        set{_isLogin = value;}
    }

    

	/// <summary>
	/// 返回自己的token
	/// </summary>
	/// <returns></returns>
	public static string getSessionToken() {
		return FacebookAndroid.getAccessToken();
	}

	/// <summary>
	/// 返回应用token
	/// </summary>
	public static void getAppToken () {
		Facebook.instance.getAppAccessToken(app_id, app_srt);
	}

    /// <summary>
    /// 返回自己fb名称和id
    /// </summary>
    public static void updateMyFBInfo() {
        if (isSessionValid()) {
            Facebook.instance.graphRequest("me?fields=id,name", _meHandler);
        }
    }

    /// <summary>
    /// 更新头像
    /// </summary>
    /// <param name="uid"></param>
    public static void updateHeadPic(string uid) {
        if (isSessionValid()) {
            // A cached texture is loaded straight from ImageLoader with no URL. Otherwise a Graph
            // request for name and picture is sent, unless ImageLoader already reports the uid as
            // prepared, in which case nothing is sent.
            if (! Singleton<ImageLoader>.Instance.hasTex(uid)) {
                if (! Singleton<ImageLoader>.Instance.wasPrepare(uid))
                    Facebook.instance.graphRequest(uid + "?fields=name,picture", _headPicHandler);
            }
            else
                Singleton<ImageLoader>.Instance.load(string.Empty, uid, Singleton<ImageLoader>.Instance.getName(uid));
        }
    }

    public static void shareDialog(string message, string description, string link, string linkName, string linkToImage, string caption) {
        Dictionary<string, string> dic = new Dictionary<string, string>() {
                { "message", message},
                { "description", description},
                { "link", link},
                { "name", linkName},
                { "picture", linkToImage},
                { "caption", caption}
            };
        FacebookAndroid.showDialog("stream.publish", dic);
    }

    public static void requestDialog(string msg, string objid, string requesttype) {
        Dictionary<string, string> message = new Dictionary<string, string>();
        message.Add("message", msg);
        // The data payload is attached only when objid differs from an empty string; objid and
        // requesttype are JSON-encoded into that one field.
        if (objid != string.Empty) {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("objid", objid);
            data.Add("requesttype", requesttype);
            message.Add("data", Json.jsonEncode(data));
        }
        FacebookAndroid.showDialog("apprequests", message);
    }

    public static void requestDialogTo(string msg, string objid, string requesttype, string touid) {
        Dictionary<string, string> message = new Dictionary<string, string>();
        message.Add("message", msg);
        // Same as requestDialog, but adds touid as the to field.
        message.Add("to", touid);
        if (objid != string.Empty) {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("objid", objid);
            data.Add("requesttype", requesttype);
            message.Add("data", Json.jsonEncode(data));
        }
        FacebookAndroid.showDialog("apprequests", message);
    }

    public static void requestTo(string msg, string objid, string requesttype, string touid, Action<string, object> completionHandler) {
        Dictionary<string, object> message = new Dictionary<string, object>();
        message.Add("message", msg);
        // Sent with whatever Facebook.instance.appAccessToken holds at call time rather than the
        // user session; fromname in the payload carries MainCharacter.name.
        message.Add("access_token", Facebook.instance.appAccessToken);
        if (objid != string.Empty) {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("objid", objid);
            data.Add("requesttype", requesttype);
            data.Add("fromname", MainCharacter.name);
            message.Add("data", Json.jsonEncode(data));
        }
        Facebook.instance.graphRequest(touid + "/apprequests", Prime31.HTTPVerb.POST, message, completionHandler);
    }

    public static void postRequestTo(string msg, string objid, string requesttype, string touid, Action<string, object> completionHandler) {
        string url = touid + "/apprequests";
        Dictionary<string, object> message = new Dictionary<string, object>();
        message.Add("message", msg);
        message.Add("access_token", Facebook.instance.appAccessToken);
        if (objid != string.Empty) {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("objid", objid);
            data.Add("requesttype", requesttype);
            data.Add("fromname", MainCharacter.name);
            message.Add("data", Json.jsonEncode(data));
        }
        // Only a bool result is passed through. An error, or any non-bool result, reaches
        // completionHandler as false, along with the error string when there is one.
        Facebook.instance.post(url, message, (string error, object obj) => {
            if(error == null && obj is bool) {
                bool success = (bool)obj;
                completionHandler(error, success);
            } else {
                completionHandler(error, false);
            }
        });
    }

    public static void updateFriends() {
        if (isSessionValid())
            Facebook.instance.getFriends(_friendsHandler);
    }

    public static void updateAppFriends() {
        if (isSessionValid())
            Facebook.instance.getAppFriends(_appFriendsHandler);
    }

    public static void updateRequests(Action<string, object> completionHandler) {
        if (isSessionValid())
            Facebook.instance.graphRequest("me/apprequests", completionHandler);
    }

    public static void deleteRequest(string id, Action<string, object> completionHandler) {
        // Deletion is a POST with method=delete in the path, and no session check is made here.
        Facebook.instance.graphRequest(id + "?method=delete", Prime31.HTTPVerb.POST, completionHandler);
    }

    #region FBhandler functions

    private static void _meHandler(string error, object result) {
        if (error != null) {
            UnityEngine.Debug.LogError(error);
            // An error still broadcasts FBSelfInfoOk, carrying the error text. Listeners must test
            // the string: it is empty on success.
            Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.FBSelfInfoOk, error);
        } else {
            string json = Json.jsonEncode(result);
            FBMyData fbuid = FBMyData.fromJson(json);
            // If the reply cannot be parsed into FBMyData, nothing is stored or broadcast.
            if (fbuid != null) {
                MainCharacter.uid = fbuid.fbId;
                MainCharacter.name = fbuid.fbName;
                Messager.Broadcast<LoginType, string>(MainEType.LoginModel.ToString(), LoginType.FBSelfInfoOk, string.Empty);
            }
        }
    }

    private static void _headPicHandler(string error, object result) {
        if (error != null) {
            UnityEngine.Debug.LogError(error);
        }
        else {
            string json = Json.jsonEncode(result);
            FBHeadPic headPic = FBHeadPic.fromJson(json);
            if (headPic != null) {
                Singleton<ImageLoader>.Instance.load(headPic.headUrl, headPic.fbId, headPic.fbName);
            }
        }
    }

    private static void _friendsHandler(string error, object result) {
        if (error != null) {
            UnityEngine.Debug.LogError(error);
            return;
        }
        string json = Json.jsonEncode(result);
        List<FBFriendData> friends = FBFriendData.fromJson(json);
        foreach (FBFriendData fr in friends) {
            FBSocial.Instance.addFriend(fr);
        }
        // friendsok is set only when the reply held at least one friend; an empty list leaves it
        // unchanged.
        if (friends.Count != 0)
            FBSocial.friendsok = true;
    }

    //使用http方式异步请求相关信息
    private static void _appFriendsHandler(string error, object result) {
        if (error != null) {
            // Errors return without logging and without calling synAppFriendToServer.
            return;
        }
        string json = Json.jsonEncode(result);
        List<FBAppFriendData> friends = FBAppFriendData.fromJson(json);
        foreach (FBAppFriendData fr in friends) {
            // Only friends flagged as installed are recorded and get their head picture fetched.
            if (fr.installed) {
                FBSocial.Instance.addAppFriend(fr.fbId);
                updateHeadPic(fr.fbId);
            }
        }
        // appfriendsok depends on the reply being non-empty, not on any friend being installed. A
        // reply listing only uninstalled friends therefore still lets the sync run with whatever
        // ids are stored.
        if (friends.Count != 0) 
            FBSocial.appfriendsok = true;
        FBSocial.Instance.synAppFriendToServer();
    }
    #endregion 
}
