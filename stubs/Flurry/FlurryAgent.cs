// Stand-in for the Flurry analytics Android wrapper (FlurryAgent): each call is only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void onStartSession()
    {
        Debug.Log("[Flurry] onStartSession");
    }

    public void onEndSession()
    {
        Debug.Log("[Flurry] onEndSession");
    }

    /// <summary>
    /// The flag is ignored and later calls still log, whereas Flurry's own setLogEnabled switches
    /// SDK logging.
    /// </summary>
    public void setLogEnabled(bool enabled)
    {
        Debug.Log("[Flurry] setLogEnabled " + enabled);
    }

    public void setUserID(string userId)
    {
        Debug.Log("[Flurry] setUserID " + userId);
    }

    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        string args = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("[Flurry] logEvent " + eventId + " {" + args + "}");
    }
}
