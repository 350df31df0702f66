/*
 * Main menu state. On entry it reloads car unlocks, resets time scale and orientation, and chooses
 * between the first-run onboarding button and the full menu. Update shows the free-gift panel and
 * printer notification from Global flags, and it routes Escape through the open popups in a fixed
 * priority order before toggling the exit dialog. Button handlers either ask MenuSystem to change
 * state or run online actions, which check reachability first and show the no-connection popup
 * when offline. Facebook sharing goes through login and then OnLoggedIn. From the death menu that
 * leads to a screenshot upload via OnClickYayButton and Callback; from other states it opens a
 * feed dialog.
 */
using UnityEngine;
using System.Collections;

public class MainMenuState : MenuState {
	
	public UICamera camera;
	public GameObject mainMenuBg;
	public GameObject onboardPlayButton;
	public GameObject playButton;
	public GameObject exitMenu,mainMenuPrinterNotification;
	public GameObject adsFreeNotification;
	public GameObject deathMenu;
	public GameObject mainMenu;
	public GameObject noInternetConnectionPopUp;
	public GameObject gachaPopUp,printerPopUp,videoAdsPopUp,iapPitchPop,whatsAppPopUp;
	public AudioManager audioScript;
	protected Texture2D lastResponseTexture; 
	public GooglePlayGameServiceManager googlePlayServices;

	private AndroidJavaObject nativeObj;

	public GameObject Leaderboard, BgMask, removeAdsAgreement;
	
	bool internetConnection;
    public bool facebookSelected, isReadyToStart, isLoggedForLeader;

	public static int FBLog = 0;
	
	public int isCompleted;
	public float buttonPositionOffset;
	public bool onClickCarSelect;
	public bool onClickLeader;
	public bool onClickReplay;
	public GameObject fbLoading;
	public GameObject noAdsButton;
	public GameObject mainMenuButtonsParent;
	public UISprite loadingImage;
	public PrinterScript printerScript;
	public AudioSource audioBG;
	public GameObject loadingScreen;
	public GameObject freeGiftPanel;
	public GameObject screenshotConfirmation;
	public GameObject screenshotPermission;
	public UILabel screenshotConfirmationLabel;

	private static System.Action np;
	protected string lastResponse = string.Empty;

	// Use this for initialization
	void Start () {

		// FB.Init gets empty init and hide callbacks. The native receiver object is created only
		// when none is held yet.
		FB.Init(this.SetInit,this.OnHideUnity, null);

		if(nativeObj == null)
		{
			nativeObj = new AndroidJavaObject("com.nordenex.notificationmanager.AlarmReceiver");
		}
	}

	void CheckForLoadLevel()
	{
		bool isLoadRunning = true;
		while(isLoadRunning)
		{
			if(!Application.isLoadingLevel)
			{
				isLoadRunning = false;	
				AudioListener.pause = false;	
			}
		}
	}

	public FreeGiftCoins freeGiftPanelScript;
	public FreeGiftNotification freeGiftNotificationScript;
	public CaptureScreenShot captureSscreenShot;
	public BoxCollider whatsAppButton;

	void Awake()
	{
		audioBG.volume = 0.7f;
		// This is the ID MenuSystem.changeState matches when switching to the main menu.
		stateID = StateID.MainMenu;	
	}
	
	// Update is called once per frame
	void Update () {
		// isFreeGiftGiven works as a one-shot flag: clearing it stops the panel from being
		// reactivated every frame.
		if(Global.isFreeGiftGiven)
		{
			freeGiftPanel.SetActive(true);
			Global.isFreeGiftGiven = false;
		}

		// This only switches the printer notification on; this class never hides it.
		if(Global.isTimerStart && Global.isTimerFinish)
		{
			mainMenuPrinterNotification.SetActive(true);
		}

		// Each Escape press handles one layer. The order is: the free-gift panel (which collects
		// chips), then the no-connection popup. Then, only while facebookSelected is false: the
		// ads agreement, the ads-free notice, and finally the exit dialog toggle.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(freeGiftPanel.activeSelf)
			{
				freeGiftPanelScript.AddChips();
			}
			else if(noInternetConnectionPopUp.activeSelf)
			{
				noInternetConnectionPopUp.SetActive(false);
				if(!playButton.activeSelf)
				{
					playButton.SetActive(true);
				}
			}
			else if(!facebookSelected)
			{
				if(removeAdsAgreement.activeSelf)
				{
					removeAdsAgreement.SetActive(false);
				}
				else if(adsFreeNotification.activeSelf)
				{
					adsFreeNotification.SetActive(false);
				}
				else
				{
					if(!exitMenu.activeSelf)
					{
						// FlurryClass.SendFlurryEvents is called each time the exit dialog opens,
						// before the player can quit through OnClickTickButton.
						FlurryClass.SendFlurryEvents();
						playButton.SetActive(false);
						exitMenu.SetActive(true);
					}
					else
					{
						playButton.SetActive(true);
						exitMenu.SetActive(false);
					}
				}
			}
		}
	}
	
	void EnableExit()
	{
		// Clearing facebookSelected lets Escape reach the ads popups and the exit dialog again.
		facebookSelected = false;
	}
	
	public void OnClickMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	public void OnClickReplayButton()
	{
		// Audio stays paused through the reload until OnLevelWasLoaded sees scene index 0.
		AudioListener.pause = true;
		
		if(Global.flurryEventList != null)
		{
			// Each event entry is one comma-joined string of eight fields: the event name, five
			// product details, then the currency delta and balance.
			Global.flurryEventList.Add(EventName.Gameplay_Gameplay_Restart + "," + ProductDetail_1.TIME_TAKEN + "," + ProductDetail_2.CHIPS_COLLECT + "," + ProductDetail_3.CAR_NAME + "," + ProductDetail_4.CURRENT_SCORE + "," + ProductDetail_5.GAMEOVER_STATE + ","+ CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
		}
		// Global.isGamePlayState is set before the scene reloads, so MenuSystem.Start enters
		// GamePlay instead of the main menu after the reload.
		Global.isGamePlayState = true;

		StartCoroutine(LoadLevelWithAsync());
		loadingScreen.SetActive(true);
	}
	
	public void OnClickMainMenu()
	{
		GetComponent<MenuSystem>().changeState(StateID.MainMenu,true);
	}
	
	public void OnClickDeathMenu()
	{
		GetComponent<MenuSystem>().changeState(StateID.DeathMenu,false);
	}
	
	public void OnClickGamePlay()
	{	
		GetComponent<MenuSystem>().changeState(StateID.GamePlay,false);
		if(Global.flurryEventList != null)
		{
			Global.flurryEventList.Add(EventName.Gameplay_Gameplay_Start + "," + ProductDetail_1.EMPTY + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.HIGH_SCORE + "," + ProductDetail_5.EMPTY + ","+ CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
		}
	}
	
	public void OnClickSettingButton()
	{
		adsFreeNotification.SetActive(false);
		GetComponent<MenuSystem>().changeState(StateID.SettingMenu,false);
		
	}
	
	public void OnClickPauseButton()
	{
		GetComponent<MenuSystem>().changeState(StateID.PauseMenu, false);
	}
	
	public void OnClickLeaderBoardButton()
	{ 
		// The leaderboard and Facebook buttons re-enable the share button's collider and close the
		// open overlays before checking the network.
		whatsAppButton.enabled = true;

		if(exitMenu.activeSelf)
			exitMenu.SetActive(false);
		if(adsFreeNotification.activeSelf)
		{
			adsFreeNotification.SetActive(false);
		}

		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
		}

		if(whatsAppPopUp.activeSelf)
		{
			whatsAppPopUp.SetActive(false);
		}

		if(screenshotPermission.activeSelf)
		{
			screenshotPermission.SetActive(false);
		}

		if(screenshotConfirmation.activeSelf)
		{
			screenshotConfirmation.SetActive(false);
		}

		// Reachability is read fresh on each click and stored in internetConnection.
		internetConnection = checkInternetConnection();
		
		if(internetConnection)
		{
			googlePlayServices.ShowSpecificLeaderboardUI();
		}
		else
		{
			// When offline, the other promo popups close so that the no-connection popup is the
			// only one shown.
			if(gachaPopUp.activeSelf)
				gachaPopUp.SetActive(false); 
			if(videoAdsPopUp.activeSelf)
				videoAdsPopUp.SetActive(false);
			if(printerPopUp.activeSelf)
				printerPopUp.SetActive(false); 
			if(iapPitchPop.activeSelf)
				iapPitchPop.SetActive(false); 
			noInternetConnectionPopUp.SetActive(true);
		}
	}

	public void OnClickFbShareButton()
	{
		adsFreeNotification.SetActive(false);
		whatsAppButton.enabled = true;
		if(screenshotConfirmation.activeSelf)
		{
			screenshotConfirmation.SetActive(false);
		}

		if(whatsAppPopUp.activeSelf)
		{
			whatsAppPopUp.SetActive(false);
		}

		if(exitMenu.activeSelf)
			exitMenu.SetActive(false);
		internetConnection = checkInternetConnection();
			
		if(internetConnection)
		{	
			// If already logged in, the login dialog is skipped. Otherwise LoginCallback reaches
			// OnLoggedIn after a successful login.
			if(FB.IsLoggedIn)
			{
				OnLoggedIn();
			}
			else
			{	
				checkFBLogin();
			}

		}
		else
		{
			if(gachaPopUp.activeSelf)
				gachaPopUp.SetActive(false); 
			if(videoAdsPopUp.activeSelf)
				videoAdsPopUp.SetActive(false);
			if(printerPopUp.activeSelf)
				printerPopUp.SetActive(false); 
			if(iapPitchPop.activeSelf)
				iapPitchPop.SetActive(false); 
			noInternetConnectionPopUp.SetActive(true);
		}
	}
	
	public void OnClickIntentShareButton()
	{
		adsFreeNotification.SetActive(false);
		GetComponent<MenuSystem>().changeState(StateID.IntentShare,false);
		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
		}
		if(exitMenu.activeSelf)
			exitMenu.SetActive(false);
	}

	public void OnClickCarSelectButton()
	{
		adsFreeNotification.SetActive(false);
		whatsAppButton.enabled = true;
		GetComponent<MenuSystem>().changeState(StateID.CarSelect,false);
		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
		}
	}

	public void OnClickGatchaButton()
	{
		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
		}
		GetComponent<MenuSystem>().changeState(StateID.Gatcha,false);
	}
	
	public void OnClickTickButton()
	{	
		Application.Quit();
	}
	
	public void OnClickCrossButton()
	{
		exitMenu.SetActive(false);
		playButton.SetActive(true);
	}
	
	public override void OnEnter()
	{	
		// Car 0 is unlocked and saved on every entry, so the first car stays available whatever
		// the saved data holds.
		Global.loadCars();
		Global.unlockedCars[0] = true;
		Global.saveCars();
		
		// Time scale is set back to 1 on each entry, whatever the previous state left it at.
		Time.timeScale = 1;
		Screen.orientation = ScreenOrientation.Portrait;
	
		// For ad-free players the no-ads button is hidden and the button row is moved to
		// buttonPositionOffset on x.
		if(Global.isAdFree)
		{
			noAdsButton.SetActive(false);
			mainMenuButtonsParent.transform.localPosition = new Vector3(buttonPositionOffset,0f,0f);
		}

		if (Global.flurryEventList == null) {
			Global.flurryEventList = new System.Collections.Generic.List<string>();	
		}

		mainMenu.SetActive(true);

		audioScript.checkAudio();
		enabled = true;
		mainMenuBg.SetActive(true);
		Global.isGamePlayState = false;
		
		// The first run shows only the onboarding play button with the background animation.
		// Clearing isFirstTime means later entries show the full menu, enable the background
		// collider and check the free-gift timer.
		if(Global.isFirstTime)
		{
			mainMenu.SetActive(false);
			onboardPlayButton.SetActive(true);
			mainMenuBg.GetComponent<Animator>().enabled = true;
			Global.isFirstTime = false;
		}
		else
		{
			onboardPlayButton.SetActive(false);
			mainMenuBg.transform.FindChild("bg").gameObject.GetComponent<Collider>().enabled = true;
				freeGiftNotificationScript.checkFreeGiftTimer();
		}

		if(deathMenu.activeSelf)
		{
			deathMenu.SetActive(false);
		}
		// Audio is unpaused 0.3 seconds after entry, through EnableAudio.
		Invoke("EnableAudio",0.3f);
	}

	void EnableAudio()
	{
		AudioListener.pause = false;
	}
	
	public override void OnExit()
	{	
		enabled = false;
		mainMenu.SetActive(false);
		if(noInternetConnectionPopUp.activeSelf)
		{
			noInternetConnectionPopUp.SetActive(false);
		}
	}

	public override void OnBack()
	{
	}
	
	void OnApplicationQuit()
	{
		// On quit the current time is stored as a string for the free-gift timer. Then
		// setNotifications runs, the cars are saved and checkFreeGift is set.
		Global.freeGiftTimerSet = System.DateTime.Now.ToString();
		freeGiftNotificationScript.setNotifications();
		Global.saveCars();
		GetComponent<MenuSystem>().changeState(StateID.MainMenu,false);
		Global.checkFreeGift = true;
	}


	public void checkFBLogin()
	{	
		try
		{
			// Login is dispatched through UnityThreadHelper.Dispatcher and asks for the email and
			// publish_actions permissions. LoginCallback runs when it completes, and any exception
			// thrown while dispatching is ignored.
			UnityThreadHelper.Dispatcher.Dispatch(()=>
		   		{
				FB.Login("email,publish_actions", this.LoginCallback);
			});
			
		}
		catch(System.Exception e)
		{
		}
	}

	void LoginCallback(FBResult result)
	{
		// Only a successful login continues; otherwise the menu is left as it is.
		if (FB.IsLoggedIn)
		{				
			OnLoggedIn();
		}
	}

	private void OnLoggedIn()
	{
		// MenuSystem.changeState keeps Global.CurrentSateId up to date. From the death menu, the
		// screenshot is saved and the permission popup asks before OnClickYayButton uploads it.
		if(Global.CurrentSateId.ID == StateID.DeathMenu)
		{
			captureSscreenShot.SaveScereenShot();
			disableAllPopUps();
			// The confirmation fade is rewound so its next showing plays from the start.
			screenshotConfirmation.GetComponent<TweenAlpha>().ResetToBeginning();
			screenshotPermission.SetActive(true);
		}
		else
		{
			try
			{
				UnityThreadHelper.Dispatcher.Dispatch(()=>
			     	{
					FB.Feed(string.Empty, "http://www.game-site.example/", "Bring Me Home", "Bring the hovercraft back home", "This game is driving me crazy! Try it.", "http://203.0.113.10/Mobility/BMH/BMH-Screenshot.png");
				});
			}
			catch(System.Exception e)
			{
			}
			if(Global.flurryEventList != null)
			{
				Global.flurryEventList.Add(EventName.FB_Share_Shared_Main_Screen + "," + ProductDetail_1.MAIN_SCREEN + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + ","+ CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
			}
		}
	}

	/// <summary>
	/// Turns the upload result into the confirmation popup. Error text is checked first, so it wins
	/// even when other fields are set. Text or a texture means success, and an entirely empty
	/// result counts as failure. lastResponse keeps a summary in every case.
	/// </summary>
	protected void Callback(FBResult result)
	{
		lastResponseTexture = null;
		if(!string.IsNullOrEmpty(result.Error))
		{
			disableAllPopUps();
			screenshotConfirmationLabel.text = "Facebook Share failed!";
			screenshotConfirmation.SetActive(true);
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{	
			disableAllPopUps();
			screenshotConfirmationLabel.text = "Successfully shared on Facebook";
			screenshotConfirmation.SetActive(true);
			lastResponse = "Success Response:\n" + result.Text;
		}
		else if (result.Texture != null)
		{		
			disableAllPopUps();
			lastResponseTexture = result.Texture;
			screenshotConfirmationLabel.text = "Successfully shared on Facebook";
			screenshotConfirmation.SetActive(true);
			lastResponse = "Success Response: texture\n";
		}
		else
		{
			disableAllPopUps();
			screenshotConfirmationLabel.text = "Facebook Share failed!";
			screenshotConfirmation.SetActive(true);
			lastResponse = "Empty Response\n";
		}
	}
	
	/// <summary>
	/// Only carrier data and local network reachability count as online; any other value returns
	/// false.
	/// </summary>
	public bool checkInternetConnection()
	{
		switch (Application.internetReachability)
		{
		case NetworkReachability.ReachableViaCarrierDataNetwork :
			return true;
		case NetworkReachability.ReachableViaLocalAreaNetwork :
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Unlocks indices 0 through 19 in memory only, without saving; Global.unlockedCars must hold
	/// at least 20 entries.
	/// </summary>
	public void unlockCars()
	{
		for(int i = 0;i < 20;i++)
		{
			Global.unlockedCars[i] = true;  
		}
	}
	
	public void OnClickYayButton()
	{
		// Posts Global.deathScreenShot with a POST to me/photos and lets Callback report the
		// outcome. The death menu is rechecked straight away, without waiting for the upload.
		FB.API("me/photos", HttpMethod.POST, Callback, Global.deathScreenShot);
		if(screenshotPermission.activeSelf)
		{
			screenshotPermission.SetActive(false);
		}
		GetComponent<DeathMenuState>().CheckEnableDeathMenu();
	}

	void OnLevelWasLoaded(int level)
	{
		// Scene index 0 unpauses audio when it loads, matching the pause set in
		// OnClickReplayButton.
		if(level == 0)
		{
			AudioListener.pause = false;
		}
	}

	void SetInit()
	{ 
	}

	void OnHideUnity(bool isGameShown)
	{ 
	}

	void disableAllPopUps()
	{
		if(gachaPopUp.activeSelf)
			gachaPopUp.SetActive(false);
		if(videoAdsPopUp.activeSelf)
			videoAdsPopUp.SetActive(false);
		if(printerPopUp.activeSelf)
			printerPopUp.SetActive(false);
		if(iapPitchPop.activeSelf)
			iapPitchPop.SetActive(false);
		if(screenshotPermission.activeSelf)
		{
			screenshotPermission.SetActive(false);
		}
		if(whatsAppPopUp.activeSelf)
		{
			whatsAppPopUp.SetActive(false);
		}
		// The confirmation's TweenAlpha is enabled before the popup is hidden, so it is already on
		// when a caller shows the confirmation again.
		screenshotConfirmation.GetComponent<TweenAlpha>().enabled = true;
		if(screenshotConfirmation.activeSelf)
		{
			screenshotConfirmation.SetActive(false);
		}
	}

	public void OnGPlusButtonClick()
	{
		Application.OpenURL("https://plus.google.com/000000000000000000000");
	}
	IEnumerator LoadLevelWithAsync()
	{
		// Loading the scene that is already loaded reloads it; the loop keeps yielding until the
		// operation reports it is done.
		AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel);
		while (!async.isDone) {
			yield return async;
		}	
	}
}
