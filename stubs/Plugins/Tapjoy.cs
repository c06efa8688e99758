// Stand-in for the Tapjoy plugin (not the real plugin): no network here, so a connect request is
// logged with Debug.Log, kept in TapjoyPlugin.Calls and answered at once with connectCallFailed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TapjoyPlugin : MonoBehaviour {
	public static List<string> Calls = new List<string>();

	// Never raised (no network), so handlers are not kept.
	public static event Action connectCallSucceeded { add { } remove { } }
	public static event Action connectCallFailed;

	public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags)
	{
		string call = "RequestTapjoyConnect(" + appID + ")";
		Calls.Add(call);
		Debug.Log("Tapjoy: " + call + " (stand-in: no network, connect fails)");
		if (connectCallFailed != null)
			connectCallFailed();
	}
}
