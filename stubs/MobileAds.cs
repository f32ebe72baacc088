// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): an ad service, not rebuilt. A loaded
// interstitial is "shown" by a log line and is then used up.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			Debug.Log("ads: interstitial shown (" + adUnitId + ")");
			loaded = false;
		}
	}
}
