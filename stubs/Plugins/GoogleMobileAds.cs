// Stand-in for the Google Mobile Ads (AdMob) plugin (not the real plugin): no network here, so no ad
// ever loads; each call is logged with Debug.Log and kept in InterstitialAd.Calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class BannerView {
	}

	public class InterstitialAd {
		public static List<string> Calls = new List<string>();

		readonly string adUnitId;

		// Never raised (no ad is ever shown), so handlers are not kept.
		public event EventHandler<EventArgs> AdClosed { add { } remove { } }

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			Record("InterstitialAd(" + adUnitId + ")");
		}

		public void LoadAd(AdRequest request)
		{
			Record("LoadAd(" + adUnitId + ")");
		}

		public bool IsLoaded()
		{
			Record("IsLoaded()");
			return false;
		}

		public void Show()
		{
			Record("Show()");
		}

		public void Destroy()
		{
			Record("Destroy()");
		}

		static void Record(string call)
		{
			Calls.Add(call);
			Debug.Log("GoogleMobileAds: " + call + " (stand-in: no network, no ad loads)");
		}
	}
}
