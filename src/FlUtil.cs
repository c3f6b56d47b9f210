/*
 * Forwards analytics to FlurryAgent: session start and end, the Facebook user id, and events with
 * a single key-value parameter. Every method returns at once when MirebexTool.isDebugPlat() is
 * true, so nothing is sent on that platform.
 */
using System.Collections.Generic;

public class FlUtil
{
    /**
    * start:初始化统计服务
    */
    public static void init() {
        if (MirebexTool.isDebugPlat()) {
            return;
        }
        FlurryAgent.Instance.onStartSession();
        FlurryAgent.Instance.setLogEnabled(true);
    }
    /**
    * 登陆之后设置fb标识
    */
    public static void setUser(string fbid) {
        if (MirebexTool.isDebugPlat()) {
            return;
        }
        FlurryAgent.Instance.setUserID(fbid);
    }
    /**
    * stop:
    */
    public static void dispose() {
        if (MirebexTool.isDebugPlat()) {
            return;
        }
        FlurryAgent.Instance.onEndSession();
    }

	/*
	* UIevt:创建消息体即可统计所有数据
	* 
	*/
    public static void clickEvt(string evtID, string btnName, string btnValue) {
        if (MirebexTool.isDebugPlat()) {
            return;
        }
        // The button name becomes the parameter key and btnValue its value, e.g. ("buy", "gold")
        // logs the single pair buy=gold under evtID.
        Dictionary<string, string> dic = new Dictionary<string, string>() { 
            {btnName, btnValue}
        };
        FlurryAgent.Instance.logEvent(evtID, dic);
    }

    public static void dataEvt(string evtID, string fbid, string data) {
        if (MirebexTool.isDebugPlat()) {
            return;
        }
        Dictionary<string, string> dic = new Dictionary<string, string>() { 
            {fbid, data}
        };
        FlurryAgent.Instance.logEvent(evtID, dic);
    }
   
}
