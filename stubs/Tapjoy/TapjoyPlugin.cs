// Stand-in for the Tapjoy Unity plugin (TapjoyPlugin): each call is only logged.
using UnityEngine;

public class TapjoyPlugin
{
    public static void EnableLogging(bool enable)
    {
        Debug.Log("[Tapjoy] EnableLogging " + enable);
    }

    public static void SetCallbackHandler(string handlerName)
    {
        Debug.Log("[Tapjoy] SetCallbackHandler " + handlerName);
    }

    public static void RequestTapjoyConnect(string appID, string secretKey)
    {
        Debug.Log("[Tapjoy] RequestTapjoyConnect " + appID);
    }
}
