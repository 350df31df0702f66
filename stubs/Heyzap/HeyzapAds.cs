// Stand-in for the Heyzap Ads SDK for Unity (com.heyzap.sdk.ads): prints each call; a fetched ad becomes available and a shown one reports its states.
using System;

namespace com.heyzap.sdk.ads
{
	public class HeyzapAds
	{
		public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;

		public static void start(string publisherId, int flags)
		{
			UnityEngine.Engine.Print("[Heyzap] start publisherId=" + publisherId + " flags=" + flags);
		}
	}

	/// <summary>
	/// Not static so that the global-namespace HZIncentivizedAd can derive from it and share its state.
	/// </summary>
	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		private static bool available = false;
		private static AdDisplayListener displayListener;

		protected HZIncentivizedAd()
		{
		}

		public static void setDisplayListener(AdDisplayListener listener)
		{
			displayListener = listener;
		}

		public static void fetch()
		{
			UnityEngine.Engine.Print("[Heyzap] fetch incentivized");
			available = true;
		}

		public static bool isAvailable()
		{
			return available;
		}

		public static void show()
		{
			show("default");
		}

		/// <summary>
		/// A shown video is watched to its end: "show", "incentivized_result_complete", "hide".
		/// </summary>
		public static void show(string tag)
		{
			if (!available)
			{
				UnityEngine.Engine.Print("[Heyzap] show incentivized tag=" + tag + ": none available");
				Report("failed", tag);
				return;
			}
			available = false;
			UnityEngine.Engine.Print("[Heyzap] show incentivized tag=" + tag);
			Report("show", tag);
			Report("incentivized_result_complete", tag);
			Report("hide", tag);
		}

		private static void Report(string adState, string adTag)
		{
			UnityEngine.Engine.Print("[Heyzap] incentivized " + adState);
			if (displayListener != null)
			{
				displayListener(adState, adTag);
			}
		}
	}

	public class HZInterstitialAd
	{
		private static bool available = false;

		protected HZInterstitialAd()
		{
		}

		public static void fetch()
		{
			UnityEngine.Engine.Print("[Heyzap] fetch interstitial");
			available = true;
		}

		public static bool isAvailable()
		{
			return available;
		}

		/// <summary>
		/// No display listener is set for interstitials, so "show" and "hide" go to nobody.
		/// </summary>
		public static void show()
		{
			if (!available)
			{
				UnityEngine.Engine.Print("[Heyzap] show interstitial: none available, failed");
				return;
			}
			available = false;
			UnityEngine.Engine.Print("[Heyzap] show interstitial: show");
			UnityEngine.Engine.Print("[Heyzap] show interstitial: hide");
		}
	}
}
