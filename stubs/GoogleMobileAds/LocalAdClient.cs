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
			Console.WriteLine("[AdMob] create interstitial " + adUnitId);
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Console.WriteLine("[AdMob] create banner " + adUnitId + " " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("[AdMob] load " + adUnitId + " " + request);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			Console.WriteLine("[AdMob] show interstitial " + adUnitId);
			loaded = false;
		}

		public void DestroyInterstitial()
		{
			Console.WriteLine("[AdMob] destroy interstitial " + adUnitId);
			loaded = false;
		}

		public void ShowBannerView()
		{
			Console.WriteLine("[AdMob] show banner " + adUnitId);
		}

		public void HideBannerView()
		{
			Console.WriteLine("[AdMob] hide banner " + adUnitId);
		}

		public void DestroyBannerView()
		{
			loaded = false;
			Console.WriteLine("[AdMob] destroy banner " + adUnitId);
		}
	}
}
