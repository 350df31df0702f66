// Stand-in for the Vungle video ads plugin (Vungle, VungleAndroid): prints each call; an ad is cached at init and a played video is watched to its end.
using System;

public static class Vungle
{
	/// <summary>
	/// Length in seconds of the stand-in video.
	/// </summary>
	public static double videoLength = 15;

	/// <summary>
	/// Set by a test: the viewer stops after this part of the video (1 = watched to the end).
	/// </summary>
	public static double viewedFraction = 1;

	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	public static void playAd(bool incentivized, string user)
	{
		double watched = viewedFraction >= 1 ? videoLength : videoLength * viewedFraction;
		UnityEngine.Engine.Print("[Vungle] playAd incentivized=" + incentivized + " user=" + user + ": watched " + watched + " of " + videoLength + "s");
		if (onAdStartedEvent != null)
		{
			onAdStartedEvent();
		}
		if (onAdViewedEvent != null)
		{
			onAdViewedEvent(watched, videoLength);
		}
		if (onAdEndedEvent != null)
		{
			onAdEndedEvent();
		}
	}

	internal static void CachedAdAvailable()
	{
		UnityEngine.Engine.Print("[Vungle] cached ad available");
		if (onCachedAdAvailableEvent != null)
		{
			onCachedAdAvailableEvent();
		}
	}
}

public static class VungleAndroid
{
	public static void init(string appId)
	{
		UnityEngine.Engine.Print("[Vungle] init appId=" + appId);
		Vungle.CachedAdAvailable();
	}
}
