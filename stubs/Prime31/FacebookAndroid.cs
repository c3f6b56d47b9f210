// Stand-in for Prime31's Android social plugin (FacebookAndroid): no session until login; login opens
// a session for the local user named by env FB_USER_ID / FB_USER_NAME, who becomes known to FacebookStandIn's
// shared state. Dialogs act on that state; a share is logged.
using System;
using System.Collections.Generic;
using Prime31;

public static class FacebookAndroid
{
    public static void init()
    {
    }

    /// <summary>
    /// The session opens at once, with no login dialog, no network and no event raised, unlike
    /// Prime31's plugin, which shows Facebook's login and reports the outcome later.
    /// </summary>
    public static void login()
    {
        FacebookStandIn.UserId = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "100000000000001";
        FacebookStandIn.UserName = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Player";
        FacebookStandIn.AccessToken = "standin-token-" + FacebookStandIn.UserId + "-" + DateTime.UtcNow.Ticks;
        FacebookStandIn.AddFriend(FacebookStandIn.UserId, FacebookStandIn.UserName);
    }

    public static void logout()
    {
        FacebookStandIn.UserId = null;
        FacebookStandIn.UserName = null;
        FacebookStandIn.AccessToken = null;
    }

    public static bool isSessionValid()
    {
        return FacebookStandIn.UserId != null;
    }

    public static string getAccessToken()
    {
        return FacebookStandIn.AccessToken ?? string.Empty;
    }

    /// <summary>
    /// In this stub no dialog window opens and nothing is reported back; the share or the requests
    /// go straight into the shared state.
    /// </summary>
    public static void showDialog(string dialogType, Dictionary<string, string> parameters)
    {
        if (!isSessionValid())
            return;
        FacebookStandIn.Shared(() =>
        {
            if (dialogType == "stream.publish")
            {
                Dictionary<string, object> share = new Dictionary<string, object> { { "from", FacebookStandIn.UserId } };
                foreach (KeyValuePair<string, string> p in parameters)
                    share[p.Key] = p.Value;
                FacebookStandIn.Shares.Add(share);
                UnityEngine.Debug.Log("[Facebook] share by " + FacebookStandIn.UserId + ": " + Json.jsonEncode(parameters));
            }
            else if (dialogType == "apprequests")
            {
                string to, data, message;
                parameters.TryGetValue("data", out data);
                parameters.TryGetValue("message", out message);
                List<string> ids = new List<string>();
                if (parameters.TryGetValue("to", out to) && !string.IsNullOrEmpty(to))
                    ids.AddRange(to.Split(','));
                else
                    foreach (Dictionary<string, object> f in FacebookStandIn.Friends)
                        if ((string)f["id"] != FacebookStandIn.UserId)
                            ids.Add((string)f["id"]);
                foreach (string id in ids)
                    FacebookStandIn.AddRequest(FacebookStandIn.UserId, id.Trim(), data, message);
            }
            return true;
        });
    }
}
