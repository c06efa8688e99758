// Stand-in for the MoPub ads plugin (not the real plugin) and the game's MoPub interstitial state:
// no network here, so no ad ever loads and nothing sets LOADED; each call is logged with Debug.Log
// and kept in MoPubAndroid.Calls.
using System.Collections.Generic;
using UnityEngine;

public static class MoPubAndroid {
	public static List<string> Calls = new List<string>();

	public static void requestInterstitalAd(string adUnitId)
	{
		Record("requestInterstitalAd(" + adUnitId + ")");
	}

	public static void showInterstitalAd()
	{
		Record("showInterstitalAd()");
	}

	public static void reportApplicationOpen()
	{
		Record("reportApplicationOpen()");
	}

	static void Record(string call)
	{
		Calls.Add(call);
		Debug.Log("MoPub: " + call + " (stand-in: no network, no ad loads)");
	}
}

public class MoPubAndroidManager : MonoBehaviour {
	public enum INTERSTITIAL_STATES { NONE, LOADING, LOADED, SHOWING }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
}
