/*
 * Connects to Tapjoy when running on Android, using the app ID and secret key from AdManager and
 * turning on the plugin's logging flag. While the component is enabled, it listens to the plugin's
 * connect success and failure events, and both handlers only log.
 */
using UnityEngine;
using System.Collections.Generic;


public class CustomTapJoyScript : MonoBehaviour {


	static string ENABLE_LOGGING_ANDROID = "enable_logging";
	
	// Use this for initialization
	void Start () {
		
			// Attaches the current thread to the Java VM before the Tapjoy plugin makes its JNI
			// calls.
			if (Application.platform == RuntimePlatform.Android)
				AndroidJNI.AttachCurrentThread ();

			Dictionary < string, object > connectFlags = new Dictionary < string, object > ();
			//Connecting to Tapjoy 
			if (Application.platform == RuntimePlatform.Android) {
				connectFlags.Add (ENABLE_LOGGING_ANDROID, true);
				TapjoyPlugin.RequestTapjoyConnect (AdManager.TAPJOY_APP_ID, AdManager.TAPJOY_APP_SECRET_KEY, connectFlags);
			}
		
	}
	
		
	void OnEnable() 
	{
		
		// Unity runs OnEnable before Start, so both handlers are subscribed before the connect
		// request is sent.
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		
	}
		
	void OnDisable()
	{		
		// The plugin events are static, so removing the handlers here keeps a disabled or
		// destroyed component from being called.
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		  
	}
	
	public void HandleTapjoyConnectSuccess() 
	{
		Debug.Log ("C#: HandleTapjoyConnectSuccess");
	}
	
	public void  HandleTapjoyConnectFailed()
	{
		Debug.Log ("C#: HandleTapjoyConnectFailed");
	}

}
