/*
 * Shares game content on Android through ACTION_SEND intents built with JNI calls: the score
 * screenshot to any app, to WhatsApp, or to Facebook, and an unlocked car's picture. The button
 * handlers center the polaroid screenshot, then run the matching share two seconds later through
 * Invoke, which disableInvokeMethods can cancel. The score shares read Screenshot.png from
 * persistentDataPath rather than writing it, except on the main menu, so the file must already
 * exist; Start writes the default image when Global.deathScreenShot is null. The WhatsApp and
 * Facebook paths fall back to the generic ShareIntent when a JNI step throws, and each share
 * appends a comma-joined analytics record to Global.flurryEventList when that list exists.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Share : MenuState {

	// pop ups
	public GameObject gachaPopUp, printerPopUp, videoAdsPopUp, whatsAppPopUp, exitMenu, noInternetConnectionPopUp, iapPitchPop, screenshotPermission,adsFreeNotification;



	bool internetConnection;

	public DeathMenuState deathMenuScript;
	public CaptureScreenShot captureScreenshotScript;

	public BoxCollider whatsAppButton;

	bool isScreenshotSaved;

	public Gacha gachaScript;

	/// <summary>
	/// Indexed by gachaScript.giftIndex in newCarShare, in step with Global.carName, so both need
	/// an entry at that index.
	/// </summary>
	public Texture2D[] carScreenshots;

	void Start()
	{
		// With no death screenshot, the default texture is written now so a later share still
		// finds Screenshot.png on disk.
		if(Global.deathScreenShot == null)
		{
			DefaultScreenshot();
		}
	}

	public disablePolaroidScreenshot polaroidScreenshotScript;
	public GameObject screenshotFrame,screenshotBgMask;
	/// <summary>
	/// Default picture that DefaultScreenshot encodes; EncodeToPNG needs the texture to be
	/// readable.
	/// </summary>
	public Texture2D tex;

	/// <summary>
	/// The share runs two seconds after moveToCenter is called, unless disableInvokeMethods cancels
	/// it first.
	/// </summary>
	public void OnClickIntentShareButton()
	{
		polaroidScreenshotScript.moveToCenter();
		Invoke("ShareIntent",2f);
	}

	public void OnClickFbButton()
	{
		polaroidScreenshotScript.moveToCenter();
		Invoke("CallFacebook",2f);
	}

	public void OnClickWhatsAppButton()
	{
		polaroidScreenshotScript.moveToCenter();
		Invoke("CallWhatsApp",2f);
	}

	public void disableInvokeMethods()
	{
		// With no arguments, CancelInvoke drops every pending Invoke on this component, so
		// whichever delayed share an OnClick handler queued never runs.
		CancelInvoke();
	}
	
	/// <summary>
	/// Hides the screenshot overlays, re-enables the WhatsApp button collider and closes any open
	/// popup, then, on device only, sends a generic ACTION_SEND carrying text, subject and
	/// Screenshot.png.
	/// </summary>
	public void ShareIntent()
	{
		screenshotFrame.SetActive(false);
		screenshotBgMask.SetActive(false);

		whatsAppButton.enabled = true;

		adsFreeNotification.SetActive(false);

		if(screenshotPermission.activeSelf)
			screenshotPermission.SetActive(false);
		
		if(whatsAppPopUp.activeSelf)
			whatsAppPopUp.SetActive(false);

		// Only when the no-internet popup was showing is control handed back to
		// deathMenuScript.enablePopUp.
		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
			deathMenuScript.enablePopUp();
			
		}
		
		if(exitMenu.activeSelf)
			exitMenu.SetActive(false);
		
		// The intent is built only outside the editor; in the editor just the UI reset above runs.
		if(!Application.isEditor)
		{
			try
			{
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

				if(Global.CurrentSateId.ID == StateID.MainMenu)
				{
					DefaultScreenshot();
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"My top score in Bring Me Home is "+Global.totalMove+". Can you beat me? : http://www.share-link.example/");
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Have you played Bring Me Home?");
					// Each record is eight comma-joined fields: event name, five product details,
					// currency delta and balance; nothing is logged when the list is null.
					if(Global.flurryEventList != null){
						Global.flurryEventList.Add (EventName.Intent_Share_Shared_Main_Screen + "," + ProductDetail_1.MAIN_SCREEN + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.MEDIUM + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
					}
				}
				else
				{
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Can you beat my score in Bring Me Home?");
					intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I just scored "+Global.currentMoves+" in Bring Me Home. My top score is "+Global.totalMove+". Can you beat me? : http://www.share-link.example/");

					if(Global.flurryEventList != null){
						Global.flurryEventList.Add (EventName.Intent_Share_Shared_Result_Screen + "," + ProductDetail_1.RESULT_SCREEN + "," + ProductDetail_2.PLAYER_SCORE + "," + ProductDetail_3.MEDIUM + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
					}
				}

				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				// The attachment is a file Uri made from the absolute path
				// persistentDataPath/Screenshot.png.
				AndroidJavaObject uriObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/Screenshot.png");
				AndroidJavaObject uRi = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriObject);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uRi);
				string message = string.Empty;
				intentObject.Call<AndroidJavaObject>("setType", "image/*");
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				// startActivity is handed to UnityThreadHelper.Dispatcher as a closure over
				// currentActivity and intentObject rather than called inline.
				UnityThreadHelper.Dispatcher.Dispatch(() => { currentActivity.Call("startActivity", intentObject); });

				
			}
			catch (System.Exception e)
			{
			}
			
		}

	}

	/// <summary>
	/// Points Global.screenImage at tex and overwrites Screenshot.png with tex's PNG bytes, so
	/// later shares attach the default picture.
	/// </summary>
	void DefaultScreenshot()
	{

		Global.screenImage = tex;
		var bytes = tex.EncodeToPNG();
		File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png", bytes);

	}
	 
	public void sendEmail() 
	{
		// The address is URL-escaped, and the subject is appended as a mailto query before the
		// link is opened.
		var emailAddress = WWW.EscapeURL("feedback@studio.example");
		var mailto = string.Format("mailto:"+emailAddress+"?subject=Feedback Mail");
		Application.OpenURL(mailto);
	}

	public void fillTheForm()
	{
		Application.OpenURL("https://docs.google.com/forms/d/FEEDBACK_FORM_ID/viewform");
	}
	
	IEnumerator waitForTime(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}

	/// <summary>
	/// Reports Unity's reachability setting, true for Wi-Fi/LAN or carrier data and false
	/// otherwise; it does not test that any server answers.
	/// </summary>
	public bool checkInternetConnection()
	{
		switch(Application.internetReachability)
		{
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
			
		default:
			return false;
		}
	}

	void disableWhatsAppCollider()
	{
		whatsAppButton.enabled = false;
	}

	/// <summary>
	/// Builds the same image-and-text intent as ShareIntent's result branch, but
	/// setPackage("com.whatsapp") directs it to that app alone, and no subject is set.
	/// </summary>
	public void CallWhatsApp()
	{
		screenshotFrame.SetActive(false);
		screenshotBgMask.SetActive(false);

		if(Global.flurryEventList != null){
			Global.flurryEventList.Add (EventName.FB_Share_Shared_Result_Screen + "," + ProductDetail_1.RESULT_SCREEN + "," + ProductDetail_2.PLAYER_SCORE + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + ","+ CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
		}

		try
		{
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaObject getPackageManagerObject = currentActivity.Call<AndroidJavaObject>("getPackageManager");
			
			AndroidJavaObject getLaunchIntentForPackageObject = getPackageManagerObject.Call<AndroidJavaObject>("getLaunchIntentForPackage","com.whatsapp");
			
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/Screenshot.png");

			AndroidJavaObject uRi = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriObject);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uRi);
			string message = string.Empty;

			
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"I just scored "+Global.currentMoves+" in Bring Me Home. My top score is "+Global.totalMove+". Can you beat me? : http://www.share-link.example/");
			
			intentObject.Call<AndroidJavaObject>("setPackage","com.whatsapp");
			
			intentObject.Call<AndroidJavaObject>("setType", "image/*");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject Activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			UnityThreadHelper.Dispatcher.Dispatch(() => { Activity.Call("startActivity", intentObject); });
			
			
		}
		catch (System.Exception e)
		{
			// An exception from any JNI step above falls back to the generic share, which also
			// resets the popups.
			ShareIntent();
		}

	}

	public void newCarShare()
	{
		// The car texture is written to CarScreen.png before the editor check, so the file is
		// produced even in the editor.
		Texture2D fullScreen = carScreenshots[gachaScript.giftIndex];
		var bytes = fullScreen.EncodeToPNG();
		
		File.WriteAllBytes(Application.persistentDataPath + "/CarScreen.png", bytes);

		if(!Application.isEditor)
		{
			if(Global.flurryEventList != null){
				Global.flurryEventList.Add (EventName.Intent_Share_Shared_Car_Unlocked + "," + ProductDetail_1.GATCH_WIN_SCREEN + "," + ProductDetail_2.CAR_NAME + "," + ProductDetail_3.MEDIUM + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
			}
			try
			{
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject uriObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/CarScreen.png");
				
				AndroidJavaObject uRi = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriObject);
				
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uRi);
				// Underscores in the car name become spaces in both texts, e.g. "Blue_Fox" reads
				// "Blue Fox".
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "What do you think of this hovercraft? This is "+Global.carName[gachaScript.giftIndex].Replace('_',' '));
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), " I just unlocked "+Global.carName[gachaScript.giftIndex].Replace('_',' ')+" in Bring Me Home");
				string message = string.Empty;
				intentObject.Call<AndroidJavaObject>("setType", "image/*");
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				UnityThreadHelper.Dispatcher.Dispatch(() => { currentActivity.Call("startActivity", intentObject); });
				
				
			}
			catch (System.Exception e)
			{
			}
		}

	}

	/// <summary>
	/// Mirrors CallWhatsApp with package com.facebook.katana and the same fallback to ShareIntent.
	/// </summary>
	public void CallFacebook()
	{
		screenshotFrame.SetActive(false);
		screenshotBgMask.SetActive(false);

		if(Global.flurryEventList != null){
			Global.flurryEventList.Add (EventName.FB_Share_Shared_Result_Screen + "," + ProductDetail_1.RESULT_SCREEN + "," + ProductDetail_2.PLAYER_SCORE + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + ","+ CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
		}

		try
		{
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaObject getPackageManagerObject = currentActivity.Call<AndroidJavaObject>("getPackageManager");
			
			AndroidJavaObject getLaunchIntentForPackageObject = getPackageManagerObject.Call<AndroidJavaObject>("getLaunchIntentForPackage","com.facebook.katana");
			
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = new AndroidJavaObject("java.io.File", Application.persistentDataPath + "/Screenshot.png");
			
			AndroidJavaObject uRi = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriObject);
			
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uRi);
			string message = string.Empty;
			
			
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"I just scored "+Global.currentMoves+" in Bring Me Home. My top score is "+Global.totalMove+". Can you beat me? : http://www.share-link.example/");
			
			intentObject.Call<AndroidJavaObject>("setPackage","com.facebook.katana");
			
			intentObject.Call<AndroidJavaObject>("setType", "image/*");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject Activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			UnityThreadHelper.Dispatcher.Dispatch(() => { Activity.Call("startActivity", intentObject); });
			
			
		}
		catch (System.Exception e)
		{
			ShareIntent();
		}
		
	}

}
