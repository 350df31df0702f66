/*
 * Settings screen state. On entry it matches the Facebook login or logout button to FB.IsLoggedIn,
 * moves the sound and music switches to off when those settings are off, and toggles the settings
 * panel. While enabled, Update reads reachability every frame, refreshes the Facebook buttons when
 * online, and maps Escape either to closing the no-connection popup or to returning to the main
 * menu. The switch handlers read each switch's x position to set the Global flags, then refresh
 * audio and the Facebook buttons.
 */
using UnityEngine;

public class SettingState : MenuState {
	
	public AudioManager audioScript;
	public GameObject settingMenu;
	public GameObject soundSwitch;
	public GameObject musicSwitch;
	public GameObject settingsButton,playButton, exitMenu;
	private bool isSettingMenu, isFBLoggedIn;
	public GameObject fbLogInButton, fbLogOutButton, noInternetConnectionPopUP;
	bool internetConnection;
	
	// Use this for initialization
	void Awake () {
		enabled = false;
		stateID = StateID.SettingMenu;
	}

	public override void OnEnter()
	{
		if(Global.flurryEventList == null)
		{
			Global.flurryEventList = new System.Collections.Generic.List<string>();	
		}

		if (FB.IsLoggedIn)
		{
			fbLogOutButton.SetActive(true);
			fbLogInButton.SetActive(false);
		}
		else
		{
			fbLogOutButton.SetActive(false);
			fbLogInButton.SetActive(true);
		}
	
		if(!Global.isSoundOn)
		{
			// Off is x = -47 and on is x = 44. The tween is aimed from off toward on, so the next
			// toggle moves the switch to on.
			soundSwitch.transform.localPosition = new Vector3(-47,0,0);
			soundSwitch.GetComponent<TweenPosition>().to = new Vector3(44,0,0);
			soundSwitch.GetComponent<TweenPosition>().from = new Vector3(-47,0,0);
		}

		if(!Global.isMusicOn)
		{
			musicSwitch.transform.localPosition = new Vector3(-47,0,0);
			musicSwitch.GetComponent<TweenPosition>().to = new Vector3(44,0,0);
			musicSwitch.GetComponent<TweenPosition>().from = new Vector3(-47,0,0);
		}

		enabled = true;
		// isSettingMenu makes OnEnter a toggle. A first entry opens the panel and hides the play
		// button and exit dialog; an entry while the flag is already set closes the panel. OnExit
		// clears the flag.
		if(!isSettingMenu)
		{
			isSettingMenu = true;
			settingMenu.SetActive(true);
			playButton.SetActive(false);
			exitMenu.SetActive(false);
		}
		else
		{
			isSettingMenu = false;
			settingMenu.SetActive(false);	
		}
	}
	
	public override void OnExit()
	{	
		playButton.SetActive(true);
		enabled = false;
		settingMenu.SetActive(false);
		isSettingMenu = false;
	}
	
	public override void OnBack()
	{
		noInternetConnectionPopUP.SetActive(false);
		GetComponent<MenuSystem>().changeState(StateID.MainMenu,true);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		internetConnection = checkInternetConnection();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape first dismisses the no-connection popup and restores the matching Facebook
			// button. Only when that popup is closed does Escape go back to the main menu.
			if(noInternetConnectionPopUP.activeSelf)
			{
				noInternetConnectionPopUP.SetActive(false);
				if(FB.IsLoggedIn)
				{
					fbLogOutButton.SetActive(true);
					fbLogInButton.SetActive(false);
				}
				else
				{
					fbLogOutButton.SetActive(false);
					fbLogInButton.SetActive(true);
				}
			}
			else
			{
				if(isSettingMenu)
				{
					isSettingMenu = false;
				}
				OnBack();
			}
		}
		
		// When offline, the buttons are left as they are, so a hidden login button stays hidden
		// until OnClickOkButton or Escape restores it.
		if(internetConnection)
		{
			if(FB.IsLoggedIn)
			{
				fbLogOutButton.SetActive(true);
				fbLogInButton.SetActive(false);
			}
			else
			{
				fbLogOutButton.SetActive(false);
				fbLogInButton.SetActive(true);
			}
		}
	}
	
	public void OnMusicButtonClick()
	{
		// The switch's x position decides the value. Below -46 means off and above 43 means on.
		// Anything in between, for example x = 0 mid-tween, leaves the flag unchanged.
		if(musicSwitch.transform.localPosition.x < -46)
		{
			Global.isMusicOn = false;
		}

		if(musicSwitch.transform.localPosition.x > 43)
		{
			Global.isMusicOn = true;
		}

		audioScript.checkAudio();
		OnClickOkButton();
	}
	
	public void OnSoundButtonClick()
	{	
		if(soundSwitch.transform.localPosition.x < -46)
		{
			Global.isSoundOn = false;
		}
		
		if(soundSwitch.transform.localPosition.x > 43)
		{
			Global.isSoundOn = true;
		}
			
		audioScript.checkAudio();
		OnClickOkButton();
	}
	
	public void checkFBLogin()
	{
		internetConnection = checkInternetConnection();
		// Online, login asks for email and publish_actions, and LoginCallback swaps the buttons on
		// success. Offline, the login button is hidden behind the no-connection popup.
		if(internetConnection)
		{
			FB.Login("email,publish_actions", this.LoginCallback);
		}
		else
		{
			fbLogInButton.SetActive(false);
			noInternetConnectionPopUP.SetActive(true);
		}
	}
	
	void LoginCallback(FBResult result)
	{
		if (FB.IsLoggedIn)
		{
			fbLogOutButton.SetActive(true);
			fbLogInButton.SetActive(false);
		}
	}
		
	public void FbLogOut()
	{
		// Uses internetConnection as last set by Update or checkFBLogin, without checking again.
		if(internetConnection)
		{
			FB.Logout();
		}
		else
		{
			fbLogOutButton.SetActive(false);
			fbLogInButton.SetActive(false);
			noInternetConnectionPopUP.SetActive(true);
		}
	}
	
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

	public void OnClickOkButton()
	{
		noInternetConnectionPopUP.SetActive(false);
		if(FB.IsLoggedIn)
		{
			fbLogOutButton.SetActive(true);
			fbLogInButton.SetActive(false);
		}
		else
		{
			fbLogOutButton.SetActive(false);
			fbLogInButton.SetActive(true);
		}
	}
}
