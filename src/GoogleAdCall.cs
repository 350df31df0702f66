/*
 * Requests Google Mobile Ads interstitials and, through RequestBanner, a smart banner at the top
 * of the screen, both built from the same request settings. Start loads the first interstitial,
 * and ShowInterstitial displays it only once it has finished loading. Load, open, close and leave
 * events of both ad types are routed to the handler methods below.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleAdCall : MonoBehaviour {

	private BannerView bannerView;
    public InterstitialAd interstitial;

	void Start()
	{
		RequestInterstitial();
	}
	
	private string error;

    
    private void RequestBanner()
    {
				string unitId = "ca-app-pub-0000000000000000/0000000000";
               
				
                // Create a smart banner at the top of the screen.
                
                bannerView = new BannerView(unitId, AdSize.SmartBanner, AdPosition.Top);

				// Register for ad events.
				bannerView.AdLoaded += HandleAdLoaded;
				bannerView.AdFailedToLoad += HandleAdFailedToLoad;
				bannerView.AdOpened += HandleAdOpened;
				bannerView.AdClosing += HandleAdClosing;
				bannerView.AdClosed += HandleAdClosed;
				bannerView.AdLeftApplication += HandleAdLeftApplication;
                // Load a banner ad.
                bannerView.LoadAd(createAdRequest());
    }

	/// <summary>
	/// Each call destroys the previous ad and replaces the interstitial field with a new ad that has
	/// to load again before ShowInterstitial can display it.
	/// </summary>
	public void RequestInterstitial()
    {
			
			string unitId = "ca-app-pub-0000000000000000/0000000000";

			// Releases the ad held by the field before it is overwritten; after the assignment
			// below, the old object cannot be reached from here.
			if (interstitial != null)
			{
				interstitial.Destroy();
			}
            // Create an interstitial.
			interstitial = new InterstitialAd(unitId);

			// Register for ad events.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.AdOpened += HandleInterstitialOpened;
			interstitial.AdClosing += HandleInterstitialClosing;
			interstitial.AdClosed += HandleInterstitialClosed;
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

            // Load an interstitial ad.
            
			interstitial.LoadAd(createAdRequest());
    }

    private AdRequest createAdRequest()
    {
	        // Every request, banner or interstitial, lists the same test device identifiers and is
	        // tagged for child-directed treatment.
	        return new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice("CB9490DAEAC9305C7791BE13BF1E3A1B")
				.AddTestDevice("115A605743299B4DA3592C517736A26D")
				.AddTestDevice("F090B4B3AA5076AFA719A242B30DDD07")
				.AddTestDevice("3658C5F942A92574E6836929FDBE9A34")
				.AddTestDevice("365FB4331D44A74ED67B78A34CAEF842")
				.AddTestDevice("A2B50FC19619661695E56C5FCC9771DE")
				.AddTestDevice("B3E9AE4AA34AE89D9C3796964C110216")
				.AddTestDevice("64037E86C3E713C0336F4C3670802E54")
				.AddTestDevice("EFC3CA4FE569A0A81CFD104A965D1E13")
				.AddTestDevice("4E8DEC54783D30183AEB1C20995FA1CE")
				.AddTestDevice("24BBA847EFBD0E53BAE34820424B0CB9")
				.AddTestDevice("9225AE95077C9A38A8EBC3DC0E6E72D2")
		        .TagForChildDirectedTreatment(true)
				.Build();
    }

	public void ShowInterstitial()
    {
        // RequestInterstitial must have run first, or interstitial is null and this throws
        // NullReferenceException. While the ad is still loading the call does nothing, so it can
        // be tried again later.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

        else
        {

        }
    }

	public void HandleAdLoaded(object sender, EventArgs args) 
	{
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
	}

	public void HandleAdOpened(object sender, EventArgs args) {
		}

	private void HandleAdClosing(object sender, EventArgs args) {
		}

	public void HandleAdClosed(object sender, EventArgs args) {
		}

	public void HandleAdLeftApplication(object sender, EventArgs args) {
		}

	public void HandleInterstitialLoaded(object sender, EventArgs args) 
	{
		}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		}

	public void HandleInterstitialOpened(object sender, EventArgs args) {
		}

	private void HandleInterstitialClosing(object sender, EventArgs args) {
		}

	public void HandleInterstitialClosed(object sender, EventArgs args) {
		}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
		}

	
    public void OnClickOkButton()
	{
	}
}
