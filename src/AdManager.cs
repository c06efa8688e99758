/*
 * Requests and shows ads from AdMob, MoPub and Upsight, and every entry point except LoadMopub
 * first checks PlayerPreferenceManager.GetHasRemovedAds so nothing is requested or shown once ads
 * are removed. The AdMob interstitial lives in the static interstitial field:
 * RequestAdMobInterstitial replaces and loads it, and ShowAdmobInterstitial shows it and queues
 * the next request. MoPub loads and shows read and write the shared
 * MoPubAndroidManager.INTERSTITIAL_AD_STATE so that a load in progress or a ready ad is not
 * requested again. LoadMopub uses a per-session counter to pick a video or an interstitial.
 * Upsight placements go through an UpsightAdmanager that is looked up by tag.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdManager
{
	public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
	public const int 	SKIP_AD_TILL 	    = 1; 


	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID  = "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";
	
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_INAPPOPEN = "iap_open";

	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = P_ANDROID;

	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";

	public static bool TAPJOY_INIT = false;

	public static BannerView bannerView;
	public static InterstitialAd interstitial;
	static EventHandler<EventArgs> abh;


	/// <summary>
	/// Static, so the count starts at 0 on each launch; AD_COUNT only wraps this field and never
	/// persists it.
	/// </summary>
	public static int AD_COUNT_SESSION = 0;
	public static int AD_COUNT {
		set
		{
			AD_COUNT_SESSION = value;
			
		}
		get
		{
			return AD_COUNT_SESSION;
		}
	}

	public static void RequestAdMobInterstitial ()
	{
	    if (PlayerPreferenceManager.GetHasRemovedAds ()) {
		    return;
		}

		// Each call destroys the previous InterstitialAd and creates a new one.
		if (interstitial != null)
			interstitial.Destroy ();
		interstitial = new InterstitialAd (AdMob_AllInterstitial);

		// A default request with no targeting or extras set on the builder.
		AdRequest request = new AdRequest.Builder ().Build ();

		// Load the interstitial with the request.
		interstitial.LoadAd (request);
		Debug.Log("RequestAdMobInterstitial");
	}

	public static void ShowAdmobInterstitial()
	{
		if (PlayerPreferenceManager.GetHasRemovedAds ()) {
			return;
		}

		// Requires that RequestAdMobInterstitial has run at least once, because interstitial is
		// dereferenced here without a null check.
		if(interstitial.IsLoaded())
		{
			// The handler is attached to the instance about to be shown. The request it makes
			// creates a fresh InterstitialAd, so handlers never pile up on one object, and the
			// next ad starts loading as soon as this one closes.
			interstitial.AdClosed += (object sender, EventArgs e) => {
				RequestAdMobInterstitial();
			};

			interstitial.Show ();
			Debug.Log("ShowAdmonInterstitial");
		}
		else
		{
			// When the ad is not ready, nothing is shown on this call; the pending ad is destroyed
			// and a new load is started.
			RequestAdMobInterstitial(); // to restart Admob request
			
			return;
		}
	}

	/// <summary>
	/// These instance handlers have Google Mobile Ads event signatures and only write to the Unity
	/// log.
	/// </summary>
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("HandleFailedToReceiveAd event received with message: "
				          + args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdOpened event received");
	}

	private void HandleAdClosing (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosing event received");
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosed event received");
	}


	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		Debug.Log ("HandleAdLeftApplication event received");
	}
	

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log ("HandleInterstitialFailedToLoad event received with message: "
				          + args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialOpened event received");
	}
	
	private void HandleInterstitialClosing (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialLeftApplication event received");
	}
	// Upsight

	public static UpsightAdmanager upSightAdmanager {
	
		// Searched for on every access, so the scene must hold an active object tagged
		// UpsightManager with an UpsightAdmanager on it; otherwise FindGameObjectWithTag returns
		// null and GetComponent throws.
		get{return GameObject.FindGameObjectWithTag ("UpsightManager").GetComponent< UpsightAdmanager >();}
	
	}

	public static void ShowPHContent(string tag)
	{
	    if (!PlayerPreferenceManager.GetHasRemovedAds ()) {
			upSightAdmanager.SendContentRequest(tag);
		}
	}


	// Mopub

	public static void LoadMopubInterstitial()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
	    if (!PlayerPreferenceManager.GetHasRemovedAds ()) {
			// Both LOADED and LOADING block a new request. The state is set to LOADING straight
			// after the request, so repeated calls before the ad arrives send only one request.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING) {
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitalAd (MP_AllInterstitial);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
			} else {
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void LoadMopubVideo()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
	    if (!PlayerPreferenceManager.GetHasRemovedAds ()) {
			// Uses the same state field and the same requestInterstitalAd call as
			// LoadMopubInterstitial, only with the video unit ID. A pending interstitial therefore
			// blocks a video load, and the reverse is also true.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING) {
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitalAd (MP_VIDEO);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
			} else {
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void ShowMopubContent()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		 if (!PlayerPreferenceManager.GetHasRemovedAds ()) {
			Debug.Log("AD_LOG: Mopub full show");
			// SHOWING is neither LOADED nor LOADING, so the next Load call after a show is allowed
			// to request again.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.LOADED) {
				MoPubAndroid.showInterstitalAd ();
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.SHOWING;
			} else {
				Debug.Log("AD_LOG: Ad is not ready. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void ShowMopub()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopub");
		ShowMopubContent ();
	}

	public static void LoadMopub()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopub");
	    // Incremented on every call, even when the play-count check below skips loading. Skipped
	    // calls still move the video/interstitial pattern forward.
	    AD_COUNT++;
		
		if (PreferenceManager.NumberOfTimesGameIsPlayed > 1) {
			// Counts 1, 3, 6, 9… load a video; counts 2, 4, 5, 7, 8… load an interstitial. For
			// example, the fourth call gives 4 % 3 = 1, so an interstitial is loaded.
			if (AD_COUNT == 1 || AD_COUNT % 3 == 0) {

			Debug.LogError("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
				LoadMopubVideo ();
			} else {
				Debug.LogError("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
				LoadMopubInterstitial ();
			}
		}
	}
}
