// Stand-in for the Heyzap Ads SDK's ad classes as DeathMenuState and GamePlayState name them without a using: the same classes and state as com.heyzap.sdk.ads.
// A global-namespace type is found before a using-imported one, so HeyzapManager's HZIncentivizedAd.AdDisplayListener is the inherited nested delegate, one type under both names.

public class HZIncentivizedAd : com.heyzap.sdk.ads.HZIncentivizedAd
{
	private HZIncentivizedAd()
	{
	}
}

public class HZInterstitialAd : com.heyzap.sdk.ads.HZInterstitialAd
{
	private HZInterstitialAd()
	{
	}
}
