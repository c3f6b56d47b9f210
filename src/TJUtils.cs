/*
 * On Android only, starts the ad plugin: it attaches the current thread to the Java VM, enables
 * logging, sets the callback object and connects with the two static id fields.
 */
using UnityEngine;

public class TJUtils : Singleton<TJUtils>
{
	/// tj appid
	public static string tj_appid = "YOUR_TAPJOY_APP_ID";
	/// tj secret
	public static string tj_secret = "YOUR_TAPJOY_SECRET_KEY";
	
	public void init()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
            AndroidJNI.AttachCurrentThread();

            TapjoyPlugin.EnableLogging(true);
            TapjoyPlugin.SetCallbackHandler("Singleton");
            TapjoyPlugin.RequestTapjoyConnect(tj_appid,tj_secret);
		}
	}
}
