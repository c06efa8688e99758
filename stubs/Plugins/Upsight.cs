// Stand-in for the Upsight (PlayHaven) plugin (not the real plugin): no network here; each call is
// logged with Debug.Log and kept in Upsight.Calls, and no content is ever shown.
using System.Collections.Generic;
using UnityEngine;

public class Upsight {
	public static List<string> Calls = new List<string>();

	public static void init(string androidAppToken, string androidAppSecret, string gcmProjectNumber = null)
	{
		Record("init(" + androidAppToken + ")");
	}

	public static void requestAppOpen()
	{
		Record("requestAppOpen()");
	}

	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate = true, Dictionary<string, object> dimensions = null)
	{
		Record("sendContentRequest(" + placementID + ")");
	}

	static void Record(string call)
	{
		Calls.Add(call);
		Debug.Log("Upsight: " + call + " (stand-in: no network)");
	}
}
