// Stand-in for the Google Mobile Ads (AdMob) Unity plugin's API: banner and interstitial ads that load at once through a local client and print each call.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdSize
	{
		/// <summary>
		/// Full screen width, height chosen by the device; 0 stands for that here.
		/// </summary>
		public static readonly AdSize SmartBanner = new AdSize(0, 0);

		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public override string ToString()
		{
			return this == SmartBanner ? "SmartBanner" : Width + "x" + Height;
		}
	}

	public class AdRequest
	{
		public List<string> TestDevices { get; private set; }
		public bool? TagForChildDirectedTreatment { get; private set; }

		private AdRequest(Builder builder)
		{
			TestDevices = new List<string>(builder.testDevices);
			TagForChildDirectedTreatment = builder.childDirectedTreatment;
		}

		public override string ToString()
		{
			return "request(test devices " + TestDevices.Count + ", child-directed " + (TagForChildDirectedTreatment.HasValue ? TagForChildDirectedTreatment.Value.ToString() : "unset") + ")";
		}

		public class Builder
		{
			internal List<string> testDevices = new List<string>();
			internal bool? childDirectedTreatment;

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				childDirectedTreatment = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}

	public class BannerView
	{
		private IGoogleMobileAdsBannerClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new LocalAdClient();
			client.CreateBannerView(adUnitId, adSize, position);
		}

		/// <summary>
		/// The banner loads at once and is shown where it was placed.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
			// AdLoaded is raised inside the LoadAd call itself, and AdFailedToLoad is never raised
			// here, unlike the real plugin, which loads over the network and raises one of them
			// later.
			if (AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}
	}

	public class InterstitialAd
	{
		private IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId)
		{
			client = new LocalAdClient();
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
			if (client.IsLoaded() && AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return client.IsLoaded();
		}

		public void Destroy()
		{
			client.DestroyInterstitial();
		}

		/// <summary>
		/// A loaded ad is opened, closed and used up; with none loaded nothing is shown.
		/// </summary>
		public void Show()
		{
			if (!client.IsLoaded())
			{
				UnityEngine.Engine.Print("[AdMob] interstitial Show: not loaded");
				return;
			}
			// All three events fire within this call, one after another, while with the real
			// plugin AdClosed comes only when the user dismisses the ad.
			client.ShowInterstitial();
			if (AdOpened != null)
			{
				AdOpened(this, EventArgs.Empty);
			}
			if (AdClosing != null)
			{
				AdClosing(this, EventArgs.Empty);
			}
			if (AdClosed != null)
			{
				AdClosed(this, EventArgs.Empty);
			}
		}
	}
}
