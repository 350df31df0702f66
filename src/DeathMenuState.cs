/*
 * Runs the screen shown after a run ends. OnEnter starts a screenshot capture, restores
 * orientation, fills the chips, moves and best-score labels, and schedules a pop-up and a rating
 * prompt. Which pop-up appears is chosen by Global.popUpSequence, which GamePlayState cycles
 * through 1–5: gacha, printer, ad, premium-car pitch or polaroid screenshot. enablePopUp shows
 * one, and CheckEnableDeathMenu decides whether to chain into it again after another pop-up
 * closes. Escape closes the topmost pop-up or reloads the scene. Buttons switch to the car-select
 * state and centre its grid on a page after a short Invoke delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Death menu state.
/// </summary>

public class DeathMenuState : MenuState
{
	
	public GameObject deathMenu,carSelectMenu,playButton,screenshotPermission,screenshotConfirmation;
	public GameObject BestScore;
	public GameObject grid;
	public GameObject inGamePrinterNotification,printerPopUpClaimButton,printerPopUpFreeChipsButton;
	
	public UILabel chips,hops;
	public MenuSystem menuSystem;
	public UICenterOnChild gridScript;
	public Rating ratingScript;
	public GameObject gachaMachinePopUp,printerPopUp,playVideoPopUp,whatsAppPopUp,mainMenuPrinterNotification,noInternetConnectionPopUp;
	public GoogleAdCall adsScript;
	
	/// <summary>
	/// Copy of the BestScore label colour, read in OnEnter, whose alpha Update raises every frame
	/// to fade the label in.
	/// </summary>
	private Color alpha;
	private bool tempFlag=true;
	public GameObject whatsAppButton;
	public bool onClickTryMe,onClickFreeChps;
	public GameObject IapPitchPopUp;
	public GameObject IapPitchPopUpGrid;
	public GameObject polaroidScreenShot;
	public GameObject UiCamera;
	public Animator topScoreAnimator;
	public GameObject loadingScreen,adCompleteOkButton;
	/// <summary>
	/// Cars IDs as premium are: 4,6,10,12,17,20,21,22,23,24.
	/// </summary>
	public ArrayList premiumCars=new ArrayList ( )
	{
		3,
		5,
		9,
		11,
		16,
		19,
		20,
		21,
		22,
		23
	};
	/// <summary>
	/// Index into premiumCars, not a car ID. checkIAP sets it, and enablePopUp, centerOnIAP and
	/// focusCar read it. checkIAP also removes unlocked cars from premiumCars, so the list shrinks
	/// over the component's life.
	/// </summary>
	public int randomIAP;
	/// <summary>
	/// Set by checkAdSequence from the session count and cleared only after enablePopUp or
	/// CheckEnableDeathMenu acts on it; checkAdSequence never sets it back to false.
	/// </summary>
	private bool showAd;
	/// <summary>
	/// True only while the printer timer is running and not finished (see checkPrinter);
	/// CheckEnableDeathMenu chains a new pop-up only when this is false.
	/// </summary>
	private bool isPrinterEnabled;
	private bool showInterstialAd;
	private bool adAvailable;
	private bool internetConnection;
	public VungleAdCall vungleScript;
	public CarSelectState carSelectScript;
	public UITexture screenshotTexture;
	public CaptureScreenShot captureSscreenShot;
	public BoxCollider whatsAppButtonCollider;
	/// <summary>
	/// Records which ad branch enablePopUp took.
	/// </summary>
	private string adStatus;
	public GamePlayState gamePlayStateScript;
	public GameObject screenshotBgMask;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ( )
	{
		// The state stays disabled until MenuSystem calls OnEnter, so Update only runs while the
		// death menu is the active state.
		enabled=false;
		stateID=StateID.DeathMenu;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ( )
	{
	
	}
	/// <summary>
	/// This is the start function which is called when this script is triggered.
	/// </summary>
	public override void OnEnter ( )
	{
		// The capture starts here; ShowPolaroidScreenshot later reads Global.screenImage, and the
		// earliest pop-up is scheduled 0.5 s after this.
		StartCoroutine(captureSscreenShot.SaveScereenShot());
		UiCamera.transform.position=new Vector3(0,0,0);
		alpha=BestScore.GetComponent<UILabel> ( ).color;
		if(!gamePlayStateScript.portraitMode&&gamePlayStateScript.currentOrientation=="LandscapeLeft")
		{
			Screen.orientation=ScreenOrientation.LandscapeLeft;
		}
		else if(!gamePlayStateScript.portraitMode&&gamePlayStateScript.currentOrientation=="LandscapeRight")
		{
			Screen.orientation=ScreenOrientation.LandscapeRight;
		}
		Screen.orientation=ScreenOrientation.AutoRotation; 
		BestScore.GetComponent<UILabel> ( ).text ="BEST "+Global.totalMove.ToString ( );
		if(Global.flurryEventList==null)
		{
			Global.flurryEventList=new List<string>();
		}
		chips.text =Global.totalChips.ToString ( );
		hops.text =Global.currentMoves.ToString ( );
		enabled=true;
		deathMenu.SetActive (true);
		// The post-death pop-up is scheduled only when arriving from gameplay; the rating prompt
		// is scheduled on every entry.
		if(backID==StateID.GamePlay)
		{
			Invoke("enablePopUp",0.5f);
		}
		Invoke("enableRatingPopUp",1.25f);

	}

	/// <summary>
	/// This is the exit function which is called when this script is triggered.
	/// </summary>
	public override void OnExit ( )
	{
		// If the ad-complete OK button is still showing, the 5-chip reward is granted on leaving.
		// Update and GamePlayState.OnReplay do the same.
		if(adCompleteOkButton.activeSelf)
		{
			Global.totalChips+=5;
		}
		enabled=false;
		gachaMachinePopUp.SetActive(false);
		printerPopUp.SetActive (false);
		IapPitchPopUp.SetActive (false);
		playVideoPopUp.SetActive (false);
		noInternetConnectionPopUp.SetActive (false);
		whatsAppPopUp.SetActive (false);
		screenshotPermission.SetActive (false);
		screenshotConfirmation.SetActive (false);
		// Stores the orientation in GamePlayState so the next OnEnter can restore it.
		if(Screen.orientation==ScreenOrientation.LandscapeLeft||Screen.orientation==ScreenOrientation.LandscapeRight)
		{
			gamePlayStateScript.portraitMode=false;
		}
		else
		{
			gamePlayStateScript.portraitMode=true;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Escape is ignored while the screenshot mask or car-select menu is up, or while
		// MainMenuState has facebookSelected set. Each press closes only the first open pop-up in
		// this order: rating, feedback, no-internet, WhatsApp, screenshot permission. With none
		// open, any pending 5-chip reward is granted and the current scene reloads.
		if(!screenshotBgMask.activeSelf&&!carSelectMenu.activeSelf&&!GetComponent<MenuSystem>().GetComponent<MainMenuState>().facebookSelected&&Input.GetKeyDown(KeyCode.Escape))
		{
			if(ratingScript.gameRatingsPopUp.activeSelf)
			{
				ratingScript.disableRatingsPopUp();
			}
			else if(ratingScript.lessRatingPopUp.activeSelf)
			{
				ratingScript.disableFeedbackPopUp();
			}
			else if(noInternetConnectionPopUp.activeSelf)
			{
				disableInternetConnectionPopUp();
			}
			else if(whatsAppPopUp.activeSelf)
			{
				disableWhatsAppPopUp();
			}
			else if(screenshotPermission.activeSelf)
			{
				screenshotPermission.SetActive(false);
			}
			else
			{
				if(adCompleteOkButton.activeSelf)
				{
					Global.totalChips+=5;
				}
				loadingScreen.SetActive(true);
				Global.isGamePlayState=false;
				Application.LoadLevel (Application.loadedLevel);
			}
		}
		// Alpha rises at 3 per second from the value read in OnEnter; starting at 0 it reaches 1
		// after about a third of a second.
		if(BestScore.activeSelf)
		{
			alpha.a += 3*Time.deltaTime;
			BestScore.GetComponent<UILabel> ().color=alpha;
		}
	}

	/// <summary>
	/// Enables the death state.
	/// </summary>
	void EnableDeathState ( )
	{
		// Clearing facebookSelected lets Update react to Escape again.
		GetComponent<MenuSystem>().GetComponent<MainMenuState>().facebookSelected=false;
	}
	
	/// <summary>
	/// Raises the back event.
	/// </summary>
	public override void OnBack ( )
	{
		GetComponent<MenuSystem> ( ).changeState (backID, true);
	}
	
	/// <summary>
	/// Raises the click try me event.
	/// </summary>
	public void OnClickTryMe()
	{
		// Centring is deferred 0.01 s instead of called directly, so it runs after changeState has
		// switched to car select.
		menuSystem.GetComponent<MenuSystem>().changeState(StateID.CarSelect,false);
		Invoke ("centerOnGacha",0.01f);
	}
	
	/// <summary>
	/// Calls the center on gacha.
	/// </summary>
	public void callCenterOnGacha()
	{
		Invoke ("centerOnGacha",0.01f);
	}
	
	/// <summary>
	/// Calls the center on printer.
	/// </summary>
	public void callCenterOnPrinter()
	{
		Invoke ("centerOnPrinter",0.01f);
	}
	
	/// <summary>
	/// Centers the on gacha.
	/// </summary>
	void centerOnGacha()
	{
		// Grid child 1 is the page centred by the gacha actions; centerOnPrinter uses child 0.
		gridScript.CenterOn(grid.transform.GetChild(1));
	}
	
	/// <summary>
	/// Centers the on printer.
	/// </summary>
	void centerOnPrinter()
	{
		gridScript.CenterOn(grid.transform.GetChild(0));
	}
	
	/// <summary>
	/// Raises the click free chips event.
	/// </summary>
	public void OnClickFreeChips()
	{
		// Hides both printer notifications. The state changes only if car select is not already
		// current, then the grid is centred on child 0.
		if(mainMenuPrinterNotification.activeSelf)
		{
			mainMenuPrinterNotification.SetActive(false);
		}
		if(inGamePrinterNotification.activeSelf)
		{
			inGamePrinterNotification.SetActive(false);
		}
		if(Global.CurrentSateId.ID!=StateID.CarSelect)
		{
			menuSystem.GetComponent<MenuSystem>().changeState(StateID.CarSelect,false);
		}
		Invoke ("centerOnPrinter",0.01f);
	}
	
	/// <summary>
	/// Disables the internet connection pop up.
	/// </summary>
	public void disableInternetConnectionPopUp()
	{
		// Closing this pop-up re-runs enablePopUp for the current sequence and brings the play
		// button back if it was hidden.
		noInternetConnectionPopUp.SetActive (false);
		enablePopUp ();
		if(!playButton.activeSelf)
		{
			playButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// Disables the whats app pop up.
	/// </summary>
	public void disableWhatsAppPopUp()
	{
		whatsAppPopUp.SetActive (false);
		// Re-enables the WhatsApp button, then lets CheckEnableDeathMenu decide whether another
		// pop-up follows.
		whatsAppButtonCollider.enabled=true;
		CheckEnableDeathMenu ();
	}
	
	/// <summary>
	/// This function enables pop up according to the sequence . These sequence decides in which sequence pop up
	/// will appear one by one after death.
	/// </summary>
	public void enablePopUp()
	{
		// Shows at most one pop-up per call, based on Global.popUpSequence. Values outside 1–5
		// show nothing.
		switch(Global.popUpSequence)
		{
		case 1: 
			gachaMachinePopUp.SetActive(true);
			break;
		case 2:
			// checkPrinter shows the printer pop-up itself when the timer has not started or has
			// finished. The polaroid appears only while the timer runs and the device is online.
			checkPrinter();
			if(isPrinterEnabled)
			{			
				internetConnection=checkInternetConnection();
				if(internetConnection)
				{
					ShowPolaroidScreenshot();
				}
			}
			break;
		case 3:
			// Offline, case 3 shows nothing.
			internetConnection=checkInternetConnection();
			if(internetConnection)
			{
				checkAdSequence();
				if(showAd)
				{
					// A rewarded video is offered first. Otherwise a non-ad-free player gets an
					// interstitial if one is loaded, and the polaroid is the fallback.
					if(HZIncentivizedAd.isAvailable())
					{
						
						playVideoPopUp.SetActive(true);
						adStatus="Video Available";
					}
					else if(!Global.isAdFree)
					{
						if(HZInterstitialAd.isAvailable())
						{
							HZInterstitialAd.show();
							adStatus="Interstial Available";
						}
						else
						{
							ShowPolaroidScreenshot();
						}
					}
					else
					{
						ShowPolaroidScreenshot();
					}
					// The flag is cleared after one attempt; checkAdSequence sets it again on the
					// next call if the session count still matches.
					showAd=false;
				}
				else if(showInterstialAd)
				{
					if(!Global.isAdFree)
					{
						if(HZInterstitialAd.isAvailable())
						{
							HZInterstitialAd.show();
							adStatus="Interstial Available";
						}
						else
						{
							ShowPolaroidScreenshot();
						}
					}
					else
					{
						ShowPolaroidScreenshot();
					}
					showInterstialAd=false;
				}
			}
			break;
		case 4:
			// checkIAP drops unlocked cars and picks randomIAP. Every grid child is hidden, then
			// only the chosen car's child is shown. Example: premiumCars {3,5,9} with randomIAP 1
			// shows grid child 5. With an empty list the polaroid is shown when online.
			checkIAP();
			for(int i=0;i<IapPitchPopUpGrid.transform.childCount;i++)
			{
				IapPitchPopUpGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
			if(premiumCars.Count>1)
			{
				IapPitchPopUp.SetActive(true);
				IapPitchPopUpGrid.transform.GetChild((int)premiumCars[randomIAP]).gameObject.SetActive(true);
			}
			else if(premiumCars.Count==1)
			{
				IapPitchPopUp.SetActive(true);
				IapPitchPopUpGrid.transform.GetChild((int)premiumCars[0]).gameObject.SetActive(true);
			}
			else
			{
				internetConnection=checkInternetConnection();
				if(internetConnection)
				{
					ShowPolaroidScreenshot();
				}
			}
			break;
		case 5:
			internetConnection=checkInternetConnection();
			if(internetConnection)
			{
				ShowPolaroidScreenshot();
			}
			break;
		}
	}
	
	/// <summary>
	/// Shows the polaroid screenshot.
	/// </summary>
	void ShowPolaroidScreenshot()
	{		
		// Uses the image captured in OnEnter and forces the texture to 842×893.
		screenshotTexture.mainTexture=Global.screenImage;
		screenshotTexture.SetDimensions(842,893);
		polaroidScreenShot.SetActive(true);
	}
	
	/// <summary>
	/// Checks the I ap.
	/// </summary>
	public void checkIAP()
	{
		// i advances only when nothing is removed, because Remove shifts later entries down.
		// Example: {3,5,9} with car 5 unlocked: at i=1 the 5 is removed, the list becomes {3,9},
		// and i=1 now checks 9.
		for(int i=0;i<premiumCars.Count;)
		{
			if(Global.unlockedCars[(int)premiumCars[i]]==true)
			{
				premiumCars.Remove(premiumCars[i]);
			}
			else
			{
				i++;
			}
		}
		// Random.Range with ints excludes the upper bound, giving 0..Count-1. With 0 or 1 entries
		// the index is 0, and enablePopUp does not index an empty list.
		if(premiumCars.Count>1)
		{
			randomIAP=Random.Range(0,premiumCars.Count);
		}
		else
		{
			randomIAP=0;
		}
	}
	
	/// <summary>
	/// Checks the ad sequence.
	/// </summary>
	public void checkAdSequence()
	{
		// showAd is set on sessions 3, 8, 13, 18 and 23, and showInterstialAd on every session
		// after 23. Example: session 8 sets showAd, session 24 sets showInterstialAd, and session
		// 23 sets only showAd.
		int[] gameplaySeq=new int[]{3,8,13,18,23};
		for(int i=0;i<gameplaySeq.Length;i++)
		{
			if(gameplaySeq[i]==Global.numberOfGameplaySessions)
			{
				showAd=true;
				break;
			}
		}
		if(Global.numberOfGameplaySessions>23)
		{
			showInterstialAd=true;
		}
	}
	
	/// <summary>
	/// Checks the printer.
	/// </summary>
	public void checkPrinter()
	{
		// Three outcomes. Timer not started shows the printer pop-up with the free-chips button.
		// Timer finished shows it with the claim button. Timer running shows no pop-up and sets
		// isPrinterEnabled.
		if(!Global.isTimerStart)
		{
			isPrinterEnabled=false;
			printerPopUp.SetActive(true);
			printerPopUpClaimButton.SetActive(false);
			printerPopUpFreeChipsButton.SetActive(true);
		}
		else if(Global.isTimerFinish)
		{
			isPrinterEnabled=false;
			printerPopUp.SetActive(true);
			printerPopUpClaimButton.SetActive(true);
			printerPopUpFreeChipsButton.SetActive(false);			
		}
		else
		{
			isPrinterEnabled=true;
		}
	}
	
	/// <summary>
	/// Raises the even get it event.
	/// </summary>
	public void onClickGetIt ( )
	{
		// Closes the pitch, switches to car select and, after 0.01 s, centres on the page of the
		// pitched car.
		IapPitchPopUp.SetActive (false);
		menuSystem.GetComponent<MenuSystem>().changeState(StateID.CarSelect,false);
		Invoke ("centerOnIAP",0.01f);
	}
	
	/// <summary>
	/// Centers the on I ap.
	/// </summary>
	void centerOnIAP ( )
	{
		// Car IDs form pages of six: 0–5 go to Bottom_carset_01, 6–11 to 02, 12–17 to 03, and
		// anything higher to 04. Example: car 20 centres Bottom_carset_04 and calls focusCar(3).
		if((int)premiumCars[randomIAP]<6)
		{
			gridScript.CenterOn (carSelectScript.Grid.transform.FindChild( "Bottom_carset_01").gameObject.transform);
			focusCar(0);
		}
		else if((int)premiumCars[randomIAP]>=6&&(int)premiumCars[randomIAP]<12)
		{
			gridScript.CenterOn (carSelectScript.Grid.transform.FindChild( "Bottom_carset_02").gameObject.transform);
			focusCar(1);
		}
		else if((int)premiumCars[randomIAP]>=12&&(int)premiumCars[randomIAP]<18)
		{
			gridScript.CenterOn (carSelectScript.Grid.transform.FindChild( "Bottom_carset_03").gameObject.transform);
			focusCar(2);
		}
		else
		{
			gridScript.CenterOn (carSelectScript.Grid.transform.FindChild( "Bottom_carset_04").gameObject.transform);
			focusCar(3);
		}
	}
	/// <summary>
	/// Turns off the first grandchild of each of the six cars on the page, then turns it on for the
	/// pitched car. Next it hides every child of all four car_HUDS, then in the page's HUD enables
	/// the child whose index equals the car ID.
	/// </summary>
	void focusCar(int index)
	{
		switch(index)
		{
		case 0: 
			for(int i=0;i<6;i++)
			{
				carSelectScript.cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
			carSelectScript.cars[(int)premiumCars[randomIAP]].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive (true);
			break;
		case 1: 
			for(int i=6;i<12;i++)
			{
				carSelectScript.cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
			carSelectScript.cars[(int)premiumCars[randomIAP]].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive (true);
			break;
		case 2: 
			for(int i=12;i<18;i++)
			{
				carSelectScript.cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
			carSelectScript.cars[(int)premiumCars[randomIAP]].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive (true);
			break;
		case 3: 
			for(int i=18;i<24;i++)
			{
				carSelectScript.cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
			carSelectScript.cars[(int)premiumCars[randomIAP]].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive (true);
			break;
		}
		for(int j=0;j<4;j++)
		{
			for(int i=0;i<carSelectScript.car_HUDS[j].childCount;i++)
			{
				carSelectScript.car_HUDS[j].GetChild(i).gameObject.SetActive(false);
			}
		}
		for(int i=0;i<carSelectScript.car_HUDS[index].childCount;i++)
		{
			if((int)premiumCars[randomIAP]==i)
			{
				carSelectScript.car_HUDS[index].GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				carSelectScript.car_HUDS[index].GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Checks the enable death menu.
	/// </summary>
	public void CheckEnableDeathMenu ( )
	{
		// Runs after a pop-up closes to decide whether enablePopUp should show the next one. Case
		// 1 always chains. Case 2 chains only when the printer pop-up was shown. Case 3 chains
		// only online with an ad ready, using adsScript.interstitial.IsLoaded() for the non-video
		// check. Case 4 chains only while premium cars remain (as counted by the last checkIAP).
		// Case 5 never chains.
		switch(Global.popUpSequence)
		{
		case 1: 
			enablePopUp();
			break;
		case 2:
			if(!isPrinterEnabled)
			{
				enablePopUp();
			}
			break;
		case 3:
			internetConnection=checkInternetConnection();
			if(internetConnection)
			{
				checkAdSequence();
				if(showAd)
				{
					vungleScript.adAvailable="checkAdsAvailable";
					if(HZIncentivizedAd.isAvailable())
					{
						enablePopUp();	
						// showAd is cleared only when a pop-up follows; otherwise it stays set for
						// the next check.
						showAd=false;
					}
					else if(!Global.isAdFree)
					{
						if(adsScript.interstitial.IsLoaded())
						{
						enablePopUp();
						showAd=false;
						}
					}
				}
				else if(showInterstialAd)
				{
					if(!Global.isAdFree)
					{
						if(HZInterstitialAd.isAvailable())
						{
							enablePopUp();	
							showInterstialAd=false;
						}
					}
				}
			}
			break;
		case 4:
			if(premiumCars.Count>0)
			{
				enablePopUp();
			}
			break;
		case 5:
			break;
		}
	}
	
	/// <summary>
	/// Carrier data and local-area reachability both count as connected; any other value returns
	/// false.
	/// </summary>
	public bool checkInternetConnection()
	{
		switch (Application.internetReachability)
		{
		case NetworkReachability.ReachableViaCarrierDataNetwork:                    
			return true;        
		case NetworkReachability.ReachableViaLocalAreaNetwork:                    
			return true;        
		default:                    
			return false;        
		}
	}
	/// <summary>
	/// Invoked 1.25 s after OnEnter to let the rating script decide on its prompt.
	/// </summary>
	public void enableRatingPopUp()
	{
		ratingScript.ratings();
	}
}
