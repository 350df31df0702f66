// Stand-in for the Google Mobile Ads plugin's platform client: keeps a banner's or interstitial's state on this machine and prints each call.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class LocalAdClient : IGoogleMobileAdsInterstitialClient, IGoogleMobileAdsBannerClient
	{
		private string adUnitId;
		private bool loaded;

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			UnityEngine.Engine.Print("[AdMob] create interstitial " + adUnitId);
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			UnityEngine.Engine.Print("[AdMob] create banner " + adUnitId + " " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			// The ad counts as loaded at once here, with no network request and no loaded or
			// failed event, unlike the real SDK, which loads asynchronously.
			loaded = true;
			UnityEngine.Engine.Print("[AdMob] load " + adUnitId + " " + request);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			UnityEngine.Engine.Print("[AdMob] show interstitial " + adUnitId);
			loaded = false;
		}

		public void DestroyInterstitial()
		{
			UnityEngine.Engine.Print("[AdMob] destroy interstitial " + adUnitId);
			loaded = false;
		}

		public void ShowBannerView()
		{
			UnityEngine.Engine.Print("[AdMob] show banner " + adUnitId);
		}

		public void HideBannerView()
		{
			UnityEngine.Engine.Print("[AdMob] hide banner " + adUnitId);
		}

		public void DestroyBannerView()
		{
			loaded = false;
			UnityEngine.Engine.Print("[AdMob] destroy banner " + adUnitId);
		}
	}
}
