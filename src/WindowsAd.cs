/*
 * Relays platform requests as static events. Each method raises its event only if a handler is
 * attached, so a call with no subscriber does nothing. Sender and arguments are null, except in
 * FireOpenUrl, which passes the URL as the sender.
 */
using UnityEngine;
using System;

public class WindowsAd : MonoBehaviour {

	/// <summary>
	/// This class only declares this flag and never changes it.
	/// </summary>
	public static bool isAdLoaded = false;

	public static event EventHandler RequestInterstitialAdOn;
	public static void RequestIntersitialAd()
	{
		if (RequestInterstitialAdOn != null)
		{
			RequestInterstitialAdOn(null, null);

		}
	}

	public static event EventHandler InterstitialAdOn;
	public static void DisplayInterstitialAd() 
	{
		
		if (InterstitialAdOn!=null) 
		{
			
			InterstitialAdOn(null,null);
			
		}
	}

	public static event EventHandler ShowNotification;
	public static void ShowToastNotification() {
		if(ShowNotification != null) {
			ShowNotification(null,null);
		}
	}

	public static event EventHandler CloseNotification;
	public static void CloseToastNotification() {
		if(CloseNotification != null) {
			CloseNotification(null,null);
		}
	}

	public static event EventHandler OpenUrlHandle;
	public static void FireOpenUrl(string url) {
		if(OpenUrlHandle!=null) {
			OpenUrlHandle(url,null);
		}
	}
}
