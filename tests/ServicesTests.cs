/*
 * Tests the game's service glue: the push handler's exit call on pause, the ad manager's request
 * and show order and its gating rules, the service start-up on the first frame, the one-time offer
 * flow, the test panel, UI time while paused, and a few plain data objects. Each test starts from
 * Kit.Reset plus the extra clearing in the constructor, so recorded call lists and ad statics hold
 * only that test's calls. Tests drive frames and pauses through Engine and then read the effects
 * back from the recorded call lists, PlayerPrefs and scene objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests {

	/// <summary>
	/// Prefix of every call the push handler makes on its Java object; Exit finds appExit calls by
	/// it.
	/// </summary>
	const string Push = "com.velmevo.fuelPushManager.MainActivity.";

	/// <summary>
	/// xUnit builds a new instance for each test, so this constructor clears the static call lists,
	/// ad counters, fuel time and UI clock before every test; Kit turns off test parallelization,
	/// so no two tests touch these statics at once.
	/// </summary>
	public ServicesTests() {
		Kit.Reset();
		InterstitialAd.Calls.Clear();
		Upsight.Calls.Clear();
		TapjoyPlugin.Calls.Clear();
		PlayGamesPlatform.Calls.Clear();
		AdManager.interstitial = null;
		AdManager.AD_COUNT = 0;
		FuelManager.RemainingSeconds = 0f;
		Constant.playWithOneTimeChopperOffer = false;
		tk2dUITime.Init();
	}

	/// <summary>
	/// Advances tk2dUITime once a frame, which the animator test needs to play frames while
	/// Time.timeScale is 0.
	/// </summary>
	class UIClock : MonoBehaviour {
		void Update() {
			tk2dUITime.Update();
		}
	}

	/// <summary>
	/// The component is added while the object is inactive, and the object is then activated so the
	/// component wakes in place.
	/// </summary>
	static T Add<T>(string name, string tag = null) where T : Component {
		GameObject go = Kit.Make(name, tag);
		T c = go.AddComponent<T>();
		go.SetActive(true);
		return c;
	}

	// Arguments of the last appExit call, null if there is none.
	static int[] Exit() {
		string call = AndroidJavaObject.Calls.LastOrDefault(c => c.StartsWith(Push + "appExit("));
		if(call == null) {
			return null;
		}
		// Skipping Push plus 8 characters drops "appExit(", so "appExit(90000, 86400)" yields
		// "90000, 86400"; the closing bracket is trimmed and each comma-separated part is trimmed
		// and parsed.
		return call.Substring(Push.Length + 8).TrimEnd(')').Split(',').Select(s => int.Parse(s.Trim())).ToArray();
	}

	[Fact]
	public void Job28_PauseSendsFuelAndShortestTimersResumeStopsServiceOneInstance() {
		// Registering the scene lets it be loaded twice, which checks that the second handler does
		// not survive next to the first.
		Engine.RegisterScene("Menu", () => Add<FuelPushServiceHandler>("Push", "FuelServiceManager"));
		Application.LoadLevel("Menu");
		Engine.Step();
		// On start the handler stops the running service.
		Assert.Equal(Push + "StopService()", AndroidJavaObject.Calls.Last());
		Application.LoadLevel("Menu");
		Engine.Step();
		Assert.Single(GameObject.FindGameObjectsWithTag("FuelServiceManager"));

		// 90 s of fuel is sent as 90000 in the first argument.
		FuelManager.RemainingSeconds = 90f;
		TimerPreference.SetHeliBuyTimer(2);
		TimerPreference.SetCannonUpgradeTimer(3, 9);
		AndroidJavaObject.Calls.Clear();
		Engine.Pause(true);
		int[] a = Exit();
		Assert.Equal(new[] { 90000, 86400 }, a.Take(2));
		// 45 min heli buy, 105 min cannon upgrade, less the sub-second part dropped when saved
		Assert.InRange(a[2], 2698, 2699);
		Assert.InRange(a[3], 6298, 6299);
		// The two remaining slots have no timer set here and report -100.
		Assert.Equal(new[] { -100, -100 }, a.Skip(4));

		// Resuming stops the service again.
		Engine.Pause(false);
		Assert.Equal(Push + "StopService()", AndroidJavaObject.Calls.Last());
		// With notifications switched off in prefs, pausing sends no appExit call at all.
		PlayerPrefs.SetInt(PlayerPreferenceManager.NOTIFICATION_ON, 0);
		AndroidJavaObject.Calls.Clear();
		Engine.Pause(true);
		Assert.Null(Exit());
	}

	[Fact]
	public void Job29_AdManagerReloadsAdMobShowsPlacementAndRotatesMoPubVideoOnThirdCount() {
		// The expected calls show that Show checks IsLoaded, destroys the ad, and then builds and
		// loads a new one for the same unit.
		AdManager.RequestAdMobInterstitial();
		AdManager.ShowAdmobInterstitial();
		string unit = AdManager.AdMob_AllInterstitial;
		Assert.Equal(new[] { "InterstitialAd(" + unit + ")", "LoadAd(" + unit + ")", "IsLoaded()", "Destroy()", "InterstitialAd(" + unit + ")", "LoadAd(" + unit + ")" }, InterstitialAd.Calls);

		Add<UpsightAdmanager>("Upsight", "UpsightManager");
		// The placement is sent through the tagged UpsightManager as a content request named
		// store_open.
		AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
		Assert.Equal(new[] { "sendContentRequest(store_open)" }, Upsight.Calls);

		// A play count of 2 gets past the rule that blocks MoPub loads in the first session.
		PreferenceManager.NumberOfTimesGameIsPlayed = 2;
		for(int i = 0; i < 3; i++) {
			AdManager.LoadMopub();
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADED;
			AdManager.ShowMopub();
		}
		string v = "requestInterstitalAd(" + AdManager.MP_VIDEO + ")", s = "showInterstitalAd()";
		// Over three load and show rounds the video unit is requested in rounds one and three and
		// the all-interstitial unit in round two, and each show follows its request.
		Assert.Equal(new[] { v, s, "requestInterstitalAd(" + AdManager.MP_AllInterstitial + ")", s, v, s }, MoPubAndroid.Calls);
		Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.SHOWING, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
	}

	[Fact]
	public void Job29_GameStateActivatesPlayGamesAndShowsResumeAdEveryOtherResumeAfter25s() {
		// The token is set before the object wakes, so the first frame's init call carries it.
		GameObject up = Kit.Make("Upsight", "UpsightManager");
		up.AddComponent<UpsightAdmanager>().androidAppToken = "token";
		up.SetActive(true);
		Add<GameState>("GameState");
		Add<CustomTapJoyScript>("Tapjoy");
		Engine.Step();
		Assert.Equal(new[] { "DebugLogEnabled=True", "Activate()" }, PlayGamesPlatform.Calls);
		Assert.Equal(new[] { "reportApplicationOpen()" }, MoPubAndroid.Calls);
		Assert.Equal(new[] { "init(token)", "requestAppOpen()" }, Upsight.Calls);
		Assert.Equal(new[] { "RequestTapjoyConnect(" + AdManager.TAPJOY_APP_ID + ")" }, TapjoyPlugin.Calls);
		Assert.Contains("AndroidJNI.AttachCurrentThread()", AndroidJavaObject.Calls);

		Func<int> ads = () => Upsight.Calls.Count(c => c == "sendContentRequest(game_resume)");
		// The pause right after start-up comes before the 25 s have passed and shows no ad; after
		// the 25 s run the three later resumes show ads on the first and third only, giving 1, 1,
		// 2.
		Engine.Pause(true);
		Engine.Pause(false);
		Engine.Run(25f);
		List<int> shown = new List<int>();
		for(int i = 0; i < 3; i++) {
			Engine.Pause(true);
			Engine.Pause(false);
			shown.Add(ads());
		}
		Assert.Equal(new[] { 1, 1, 2 }, shown);
		// One app-open request at start plus one for each of the four resumes makes 5.
		Assert.Equal(5, Upsight.Calls.Count(c => c == "requestAppOpen()"));
	}

	[Fact]
	public void Job30_OneTimeOfferLogsDismissesCancelsAndTryLoadsIntermediateScene() {
		// The flag records that loading IntermediateScene ran its builder.
		bool built = false;
		Engine.RegisterScene("IntermediateScene", () => built = true);
		GameObject warning = Kit.Make("Warning");
		GameObject go = Kit.Make("Offer");
		TryOneTimeOffer offer = go.AddComponent<TryOneTimeOffer>();
		offer.OfferID = TryOneTimeOffer.OneTimeOfferEnum.ONE_TIME_AP3D_ROCKET_INTERMEDIATE;
		offer.WarningDialog = warning;
		go.SetActive(true);
		Add<TryOneTimeOffer>("Other");
		// Enabling the two offers logs one "Presented" entry each, joined by colons.
		Assert.Equal("Presented OnetimeOffer1:Presented OnetimeOffer2", GAEventLogger.OneTimeOfferFlow);

		// Dismissing opens the warning; Cancel closes only the warning; a second dismiss followed
		// by Dismiss hides both and logs Dismiss2.
		go.SendMessage("OfferDismissed");
		Assert.True(warning.activeSelf);
		go.SendMessage("Cancel");
		Assert.False(warning.activeSelf);
		Assert.True(go.activeSelf);
		go.SendMessage("OfferDismissed");
		go.SendMessage("Dismiss");
		Assert.False(warning.activeSelf || go.activeSelf);
		Assert.Equal("Presented OnetimeOffer1:Presented OnetimeOffer2:Cancel:Dismiss2", GAEventLogger.OneTimeOfferFlow);

		go.SetActive(true);
		// With time stopped and a score of 50, tryOffer is expected to restore timeScale 1, clear
		// the score, set the chopper offer flag and load the intermediate scene, which destroys
		// the offer object, so Unity's overloaded == reports it as null.
		Time.timeScale = 0;
		Scorecard.GetInstance().AddScore(50);
		go.SendMessage("tryOffer");
		Assert.True(built && Constant.playWithOneTimeChopperOffer);
		Assert.Equal("IntermediateScene", Engine.LoadedScene);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Scorecard.GetInstance().GetScore());
		Assert.True(go == null);
	}

	[Fact]
	public void Job31_TestPanelAddGoldAdds500Gold() {
		TestPanel panel = Add<TestPanel>("TestPanel");
		PlayerPreferenceManager.AddGold(20);
		// AddGold adds 500 to the 20 already held, making 520.
		panel.SendMessage("AddGold");
		Assert.Equal(520, PlayerPreferenceManager.GetGold());
	}

	[Fact]
	public void Job32_UISpriteAnimatorPlaysOnUITimeWhilePausedAndTouchIsCopied() {
		Add<UIClock>("UIManager");
		// Each frame carries event info, so the callback fires as each frame is reached.
		tk2dSpriteAnimationFrame[] frames = Enumerable.Range(0, 4).Select(i => new tk2dSpriteAnimationFrame { eventInfo = "f" }).ToArray();
		tk2dUISpriteAnimator anim = Add<tk2dUISpriteAnimator>("Sprite");
		anim.clips = new[] { new tk2dSpriteAnimationClip { name = "spin", fps = 10, frames = frames } };
		List<int> seen = new List<int>();
		anim.AnimationEventTriggered = (a, c, f) => seen.Add(f);
		Time.timeScale = 0;
		anim.Play("spin");
		// Game time is frozen, but UIClock advances UI time by 0.05 s a step; at 10 fps, 0.2 s
		// reaches frames 0, 1 and 2.
		Engine.Run(0.2f, 0.05f);
		Assert.Equal(new[] { 0, 1, 2 }, seen);

		Touch touch = new Touch { phase = TouchPhase.Moved, fingerId = 2, position = new Vector2(1, 2), deltaPosition = new Vector2(0.5f, 0), deltaTime = 0.1f };
		tk2dUITouch copy = new tk2dUITouch(touch);
		Assert.Equal(new Vector2(1, 2), copy.position);
		// ToString gives phase, finger id, position, delta and delta time, separated by commas.
		Assert.Equal("Moved,2,(1.0, 2.0),(0.5, 0.0),0.1", copy.ToString());
	}

	[Fact]
	public void Job33_WeaponInfoCopiesAreIndependentAndResponsesStartEmpty() {
		WeaponInfo w = new WeaponInfo { id = 7, name = "Hellfire", count = 3, buyingAmount = 120 };
		// Changing a field on either copy leaves the original as it was.
		WeaponInfo c = (WeaponInfo)w.Clone();
		WeaponInfo s = w.ShallowCopy();
		c.count = 9;
		s.name = "Hydra";
		Assert.Equal(3, w.count);
		Assert.Equal("Hellfire", w.name);
		Assert.Equal(120, c.buyingAmount);
		Assert.Equal(7, s.id);

		// Fresh response and leaderboard objects start with empty lists, and ArrListOfGangBO stays
		// null.
		Assert.Empty(new FinalServerResponse().ServerResponse.Response);
		LeaderBoard board = new LeaderBoard();
		Assert.Empty(board.dilyRewardLeaderBoard);
		Assert.Empty(board.WeeklyRewardLeaderBoard);
		Assert.Empty(board.MonthlyRewardLeaderBoard);
		Assert.Empty(board.ListGang);
		Assert.Null(board.ArrListOfGangBO);
	}

	[Fact]
	public void Rule_AdsRemovedEveryAdManagerEntryPointDoesNothing() {
		// With ads removed, loads leave the MoPub state at NONE, shows leave it at LOADED, and no
		// ad SDK records a call.
		PlayerPrefs.SetInt(PlayerPreferenceManager.HAS_REMOVED_ADS, 1);
		PreferenceManager.NumberOfTimesGameIsPlayed = 2;
		Add<UpsightAdmanager>("Upsight", "UpsightManager");
		AdManager.RequestAdMobInterstitial();
		AdManager.ShowAdmobInterstitial();
		AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);
		AdManager.LoadMopubInterstitial();
		AdManager.LoadMopubVideo();
		AdManager.LoadMopub();
		Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.NONE, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADED;
		AdManager.ShowMopubContent();
		AdManager.ShowMopub();
		Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.LOADED, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		Assert.Empty(InterstitialAd.Calls);
		Assert.Empty(Upsight.Calls);
		Assert.Empty(MoPubAndroid.Calls);
	}

	[Fact]
	public void Rule_MoPubSkipsRequestWhileLoadingOrLoadedAndShowsOnlyWhenLoaded() {
		AdManager.LoadMopubInterstitial();
		// The first request moves the state to LOADING; further loads while LOADING or LOADED, and
		// a show while LOADING, record nothing.
		Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.LOADING, MoPubAndroidManager.INTERSTITIAL_AD_STATE);
		AdManager.LoadMopubInterstitial();
		AdManager.LoadMopubVideo();
		AdManager.ShowMopubContent();
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADED;
		AdManager.LoadMopubVideo();
		AdManager.LoadMopubInterstitial();
		Assert.Equal(new[] { "requestInterstitalAd(" + AdManager.MP_AllInterstitial + ")" }, MoPubAndroid.Calls);
		AdManager.ShowMopubContent();
		AdManager.LoadMopubVideo();
		// A show is made only while LOADED, and once it has been made a video request goes through
		// again.
		Assert.Equal(new[] { "showInterstitalAd()", "requestInterstitalAd(" + AdManager.MP_VIDEO + ")" }, MoPubAndroid.Calls.Skip(1));
	}

	[Fact]
	public void Rule_MoPubLoadsNothingInTheFirstSession() {
		PreferenceManager.NumberOfTimesGameIsPlayed = 1;
		AdManager.LoadMopub();
		Assert.Empty(MoPubAndroid.Calls);
	}

	[Fact]
	public void Rule_PushReminderSentinelsAndShortestTimers() {
		Add<FuelPushServiceHandler>("Push", "FuelServiceManager");
		// The handler is started and one frame is run before the pause.
		Engine.Step();
		FuelManager.RemainingSeconds = 5f;
		PlayerPrefs.SetString(string.Format(TimerPreference.WWII_APACHE_ATTACK_CANNON_BUY_TIMER, 1), DateTime.UtcNow.AddSeconds(5).ToString());
		PlayerPrefs.SetString(string.Format(TimerPreference.WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, 0, 0), DateTime.UtcNow.AddSeconds(5).ToString());
		TimerPreference.ClearHeliBuyTimer(3);
		Engine.Pause(true);
		// With 5 s of fuel the first argument is -2000; every timer slot reads -100 with the heli
		// timer cleared and the other timers 5 s out.
		Assert.Equal(new[] { -2000, 86400, -100, -100, -100, -100 }, Exit());

		FuelManager.RemainingSeconds = 5.5f;
		TimerPreference.SetHeliBuyTimer(3);
		TimerPreference.SetBombBuyTimer(3);
		TimerPreference.SetMissleBuyTimer(2);
		TimerPreference.SetCannonUpgradeTimer(3, 9);
		TimerPreference.SetMissleUpgradeTimer(0, 8);
		Engine.Pause(true);
		int[] a = Exit();
		// 5.5 s of fuel is sent as 5500 ms.
		Assert.Equal(5500, a[0]);
		// missile 2 buy 30 min, missile 0 upgrade 8 is 7 min
		Assert.InRange(a[2], 1798, 1799);
		Assert.InRange(a[3], 418, 419);
	}

	[Fact]
	public void Rule_UITimeUndoesTimeScaleAndCapsPausedDeltaAtAFifteenth() {
		// At timeScale 0.5 a 0.02 s step still gives a UI delta of 0.02, because UI time undoes
		// the scale.
		Time.timeScale = 0.5f;
		Engine.Step(0.02f);
		tk2dUITime.Update();
		Assert.Equal(0.02f, tk2dUITime.deltaTime, 5);
		Time.timeScale = 0;
		Engine.Step(0.05f);
		tk2dUITime.Update();
		Assert.Equal(0.05f, tk2dUITime.deltaTime, 5);
		// A paused 0.5 s step is capped at 1/15 s, about 0.0667.
		Engine.Step(0.5f);
		tk2dUITime.Update();
		Assert.Equal(1 / 15f, tk2dUITime.deltaTime, 5);
	}
}
