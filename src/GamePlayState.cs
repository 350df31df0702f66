/*
 * Runs a play session. OnEnter prefetches missing ads, sets lighting by device memory, advances
 * Global.popUpSequence and the session counters, and shows the gameplay UI. OnExit saves data,
 * resets level counters and records the screen orientation for DeathMenuState. Update handles
 * Escape for pausing, for resuming, and for leaving the blue screen into the death menu. Because
 * Time.timeScale is 0 while paused, resuming runs a countdown measured in real time. Replay and
 * home both reload the current scene asynchronously; they differ in the analytics events they log
 * and in Global.isGamePlayState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GamePlayState : MenuState
{
	
	public GameObject pauseButton,pauseMenuReplayButton,pauseMenuHomeButton;
	public GameObject deathMenuReplayButton,deathMenuHomeButton;
	public GameObject gamePlay;
	public GameObject mainMenuBg;
	public GameObject mainMenu;
	public GameObject directionalLight;
	public GameObject weatherHandler;
	public GameObject scoreBoard;
	public GameObject UiCamera;
	public GameObject pauseMenu;
	public GameObject player;
	public GameObject menuSystem;
	
	public AchievementScript achievement;
	public DeathHandler deathHandler;
	
	/// <summary>
	/// deltaTime is the real-time deadline of the resume countdown (now + 3.99 s). pauseCounter
	/// holds the whole seconds still shown; it is reset to 1 after each resume so the next
	/// countdown enters its counting branch.
	/// </summary>
	public float deltaTime,pauseCounter=3;	
	/// <summary>
	/// isResume means a countdown is running; isPaused means the pause menu is open.
	/// </summary>
	private bool isResume,isPaused;
	public UILabel pauseText;
	public GameObject pauseCountDownContainer;
	public GameObject BSOD_BlueScreen;
	public GameObject[] glitchScreen;
	public GoogleAdCall adsScript;
	public bool onClickHome;
	/// <summary>
	/// Counts pauses and resumes; the achievement check fires only at the moment it equals 5.
	/// </summary>
	private int pauseResumeCounter;
	public GameObject loadingScreen;
	public GameObject deathHandlerObject,adOkButton;
	public FreeGiftNotification freeGiftNotificationScript;
	public BoxCollider whatsAppButton;
	/// <summary>
	/// portraitMode and currentOrientation are written in OnExit, and DeathMenuState reads and
	/// rewrites them.
	/// </summary>
	public bool portraitMode;
	public string currentOrientation;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ( )
	{
		stateID=StateID.GamePlay;
		enabled=false;
	}
	void CheckForLoadLevel ( )
	{
		// Polls Application.isLoadingLevel in a loop without yielding a frame, then unpauses
		// audio.
		bool loadCheck=true;
		while(loadCheck)
		{
			if(!Application.isLoadingLevel)
			{
				loadCheck=false;
				AudioListener.pause=false;
			}
		}
	}
	/// <summary>
	/// This is the start function which is called when this script is triggered.
	/// </summary>
	public override void OnEnter ( )
	{
		// With sequence 3 at entry (before it is advanced below), only ads not yet available are
		// fetched, and the interstitial is skipped for ad-free players.
		if(Global.popUpSequence==3)
		{
		bool interstitial=HZInterstitialAd.isAvailable();
		bool incentivizedAd=HZIncentivizedAd.isAvailable();
		if(!Global.isAdFree && (!interstitial))
		{
			HZInterstitialAd.fetch();
		}
		if(!incentivizedAd)
		{
			HZIncentivizedAd.fetch();
		}
		}
		Screen.orientation=ScreenOrientation.AutoRotation;

		enabled=true;
		if(Global.flurryEventList==null)
		{
			Global.flurryEventList=new List<string>();
		}
		player.GetComponent<AudioManager>().checkAudio();
		pauseButton.SetActive (true);
		SetEnvironmentAccordingToRam();
		deathHandlerObject.SetActive(true);
		// isLaunchFirst makes the launch count rise only on the first entry after the app starts.
		if(!Global.isLaunchFirst)
		{
		Global.numberOfGameLaunch++;
		Global.isLaunchFirst=true;
		}
		
		// Wraps the cycle: 5 becomes 0 and then 1, so the sequence runs 1,2,3,4,5,1,…
		if(Global.popUpSequence==5)
		{
			Global.popUpSequence=0;
		}
		Global.popUpSequence++;
		Global.LoadGameData();
		Global.isGamePlayState=true;
		gamePlay.SetActive (true);
		scoreBoard.SetActive (true);
		AudioListener.pause=false;
		mainMenuBg.SetActive (false);
		mainMenu.SetActive (false);
		// DeathMenuState.checkAdSequence reads this count to decide ad pop-ups.
		Global.numberOfGameplaySessions++;
		freeGiftNotificationScript.increaseTimeForNotifications();
		Global.freeGiftTimerSet=System.DateTime.Now.ToString();

	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ( )
	{
		
		// While paused, audio is re-paused every frame.
		if(isPaused)
		{
			AudioListener.pause=true;
		}
		if(pauseMenu.activeSelf)
		{
			pauseButton.SetActive(false);
		}		
		// Escape first toggles time. Running time is frozen and counted as a pause; frozen time
		// starts a 3.99 s countdown. It then toggles the menu: an open menu is hidden, otherwise
		// the menu is shown and any countdown is cancelled. Pressing Escape during a countdown
		// therefore reopens the pause menu.
		if(!BSOD_BlueScreen.activeSelf)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(Time.timeScale==1)
				{
					Time.timeScale=0;  
					pauseResumeCounter++;
					glitchScreen[0].SetActive(false);
					glitchScreen[1].SetActive(false);
					if(pauseResumeCounter==5)
					{
						achievement.CheckForPauseResume();
					}
				}					
				else
				{
					pauseCountDownContainer.SetActive(true);
					isResume=true;
					deltaTime=Time.realtimeSinceStartup+3.99f;
				}						
				if(pauseMenu.activeSelf)
				{
					pauseMenu.SetActive(false);				
					isPaused=false;
				}
				else
				{
					AudioListener.pause=true;
					pauseMenu.SetActive(true);
					pauseCountDownContainer.SetActive(false);
					isResume=false;
					isPaused=true;
				}
				
			}	
		}
		else
		{
			// While the blue screen shows, audio stays paused; Escape hides it and moves to the
			// death menu.
			AudioListener.pause=true;
			if(Input.GetKeyDown(KeyCode.Escape))
			{
			BSOD_BlueScreen.SetActive(false);
			GetComponent<MenuSystem>().changeState(StateID.DeathMenu,true);
			if(AudioListener.pause)
			{
				AudioListener.pause=false;
			}
			}
		}
				
		if(isResume)
		{
			pauseButton.SetActive(true);
			pauseText.enabled=true;	
			if(pauseCounter>0)
			{
				// Truncates the seconds left. Example: 0.5 s after the start, (int)3.49 = 3 is
				// shown. At 3.0 s the value is 0, and on the next frame the else branch resumes
				// play.
				pauseCounter=(int)(deltaTime-Time.realtimeSinceStartup);
				if(pauseCounter>0)
				{
					pauseText.text=pauseCounter.ToString();
				}
			}
			else
			{
				AudioListener.pause=false;
				pauseCountDownContainer.SetActive(false);
				if(Time.timeScale==0)
					{
						Time.timeScale=1;
						if(!Global.isTutorial&&Global.flurryEventList!=null)
						{
							// Appends one event of eight comma-separated fields to
							// Global.flurryEventList.
							Global.flurryEventList.Add(EventName.Gameplay_Tutorial_OnPause_Tut_Resume+","+ProductDetail_1.onPause_TutorialResume+","+ProductDetail_2.EMPTY+","+ProductDetail_3.EMPTY+","+ProductDetail_4.EMPTY+","+ProductDetail_5.EMPTY+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
						}
						pauseResumeCounter++;
						if(pauseResumeCounter==5)
						{
							achievement.CheckForPauseResume();
						}
						isResume=false;
					}						
					if(!isResume)
					{
						if(pauseMenu.activeSelf)
						{
							pauseMenu.SetActive(false);
						}
					}
					pauseText.enabled=false;
					// Reset to 1 so the next countdown passes the pauseCounter>0 check.
					pauseCounter=1;
			}
			
		}
		
	}

	/// <summary>
	/// This is the exit function which is called when this script is triggered.
	/// </summary>
	public override void OnExit ( )
	{
		pauseButton.SetActive (false);
		Global.SaveGameData();
		deathHandlerObject.SetActive(false);
		enabled=false;
		ResetGamePlayVariables();
		// A landscape side is stored in currentOrientation, which keeps its old value in portrait.
		// portraitMode is recorded for DeathMenuState.OnEnter.
		if(Screen.orientation==ScreenOrientation.LandscapeLeft||Screen.orientation==ScreenOrientation.LandscapeRight)
		{
			if(Screen.orientation==ScreenOrientation.LandscapeLeft)
			{
				currentOrientation="LandscapeLeft";
			}
			else
			{
				currentOrientation="LandscapeRight";
			}
			portraitMode=false;
		}
		else
		{
			portraitMode=true;
		}
	}
	
	/// <summary>
	/// Raises the back event.
	/// </summary>
	public override void OnBack ( )
	{
		GetComponent<MenuSystem> ( ).changeState (backID, true);
	}
	
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit ( )
	{
		// Quitting marks gameplay inactive, flags the free-gift check and schedules notifications.
		Global.isGamePlayState = false;
		Global.checkFreeGift=true;
		freeGiftNotificationScript.setNotifications();
	}
	
	/// <summary>
	/// Raises the application focus event.
	/// </summary>
	/// <param name="status">Status.</param>
	void OnApplicationFocus(bool status)
	{
		// Losing focus sets checkFreeGift in any state unless the blue screen shows. During
		// unpaused gameplay it also pauses like OnPauseClick, but saves cars instead of game data
		// and does not count the pause. Regaining focus clears checkFreeGift and extends the
		// notification time.
		if(!status&&!BSOD_BlueScreen.activeSelf)
		{
			Global.checkFreeGift=true;
			
			if(Global.CurrentSateId.ID==StateID.GamePlay)
			{
				if(!isPaused)
				{
					AudioListener.pause=true;
					Time.timeScale=0;
					pauseMenu.SetActive(true);
					isPaused=true;
					isResume=false;
					pauseCountDownContainer.SetActive(false);
					Global.saveCars();
					// The selected car gets its Animator re-enabled and its scale reset to 1 when
					// paused.
					if(Global.selectedPlayerCar!=null)
					{
						if(Global.selectedPlayerCar.GetComponent<Animator>()!=null)
						{
							Global.selectedPlayerCar.GetComponent<Animator>().enabled=true;
						}
						Global.selectedPlayerCar.transform.localScale=new Vector3(1,1,1);
					}
					
				}
			}
			
		}
		else if(status)
		{
			freeGiftNotificationScript.increaseTimeForNotifications();
			Global.checkFreeGift=false;
		}
	}
	
	/// <summary>
	/// Raises the pause click event.
	/// </summary>
	public void OnPauseClick ( )
	{
		
		// Toggles between pausing and starting the same real-time countdown as OnResumeClick.
		if(!isPaused)
		{
			Time.timeScale=0;
			AudioListener.pause=true;
			glitchScreen[0].SetActive(false);
			glitchScreen[1].SetActive(false);
			pauseResumeCounter++;
			if(pauseResumeCounter==5)
			{
				achievement.CheckForPauseResume();
			}
			Global.SaveGameData();
			pauseMenu.SetActive(true);
			isPaused=true;
			isResume=false;
			pauseCountDownContainer.SetActive(false);
			if(Global.selectedPlayerCar!=null)
			{
				if(Global.selectedPlayerCar.GetComponent<Animator>()!=null)
				{
					Global.selectedPlayerCar.GetComponent<Animator>().enabled=true;
				}
				Global.selectedPlayerCar.transform.localScale=new Vector3(1,1,1);
			}
		}
		else 
		{
			isResume=true;
			pauseMenu.SetActive(false);
			isPaused=false;
			if(isResume)
			{
				pauseCountDownContainer.SetActive(true);
				deltaTime=Time.realtimeSinceStartup+3.99f;
			}
		}
	}
	
	/// <summary>
	/// Raises the replay event.
	/// </summary>
	public void OnReplay ( )
	{
		// When Global.isTutorial is false, the pause-restart event is logged. Otherwise the
		// gameplay-restart event is logged after deathHandler computes the session time.
		if(!Global.isTutorial&&Global.flurryEventList!=null)
		{
			Global.flurryEventList.Add(EventName.GameplayP_Tutorial_OnPause_Tut_Restart+","+ProductDetail_1.onPause_TutorialRestart+","+ProductDetail_2.EMPTY+","+ProductDetail_3.EMPTY+","+ProductDetail_4.EMPTY+","+ProductDetail_5.EMPTY+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
		}
		else if(Global.flurryEventList!=null)
		{
			deathHandler.GetGamePlaySessionTimeTaken();
			Global.flurryEventList.Add(EventName.Gameplay_Gameplay_Restart+","+ProductDetail_1.TIME_TAKEN+","+ProductDetail_2.CHIPS_COLLECT+","+ProductDetail_3.CAR_NAME+","+ProductDetail_4.CURRENT_SCORE+","+ProductDetail_5.PAUSE_STATE+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
		}
		// A pending ad reward of 5 chips is granted before the reload, as in DeathMenuState.
		if(adOkButton.activeSelf)
		{
			Global.totalChips+=5;
		}
		// Disabling both replay colliders stops further taps while the scene reloads.
		pauseMenuReplayButton.GetComponent<BoxCollider>().enabled=false;
		deathMenuReplayButton.GetComponent<BoxCollider>().enabled=false;
		whatsAppButton.enabled=true;
		loadingScreen.SetActive(true);
		AudioListener.pause=true;
		ResetGamePlayVariables();
		Global.isGamePlayState=true;
		StartCoroutine(LoadLevelWithAsync());
	}
	
	/// <summary>
	/// Raises the resume click event.
	/// </summary>
	public void OnResumeClick()
	{
		pauseCountDownContainer.SetActive(true);
		isResume=true;
		deltaTime=Time.realtimeSinceStartup+3.99f;
		if(pauseMenu.activeSelf)
		{
			pauseMenu.SetActive(false);
		}
		if(isPaused)
		{
			isPaused=false;
		}
	}
	
	/// <summary>
	/// Raises the click home button event.
	/// </summary>
	public void OnClickHomeButton()
	{
		deathMenuHomeButton.GetComponent<BoxCollider>().enabled=false;
		pauseMenuHomeButton.GetComponent<BoxCollider>().enabled=false;
		whatsAppButton.enabled=true;
		loadingScreen.SetActive(true);
		AudioListener.pause=true;
		// Both events can be logged on one tap: the pause-home event when not in the tutorial, and
		// the quit event whenever the list exists.
		if(!Global.isTutorial&&Global.flurryEventList!=null)
		{
		Global.flurryEventList.Add(EventName.Gameplay_Tutorial_OnPause_Go_Home+","+ProductDetail_1.onPause_Home+","+ProductDetail_2.EMPTY+","+ProductDetail_3.EMPTY+","+ProductDetail_4.EMPTY+","+ProductDetail_5.EMPTY+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
		}
		if(Global.flurryEventList!=null)
		{
		Global.flurryEventList.Add(EventName.Gameplay_Gameplay_Quit+","+ProductDetail_1.TIME_TAKEN+","+ProductDetail_2.CHIPS_COLLECT+","+ProductDetail_3.CAR_NAME+","+ProductDetail_4.CURRENT_SCORE+","+ProductDetail_5.EMPTY+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
		}
		ResetGamePlayVariables();
		Global.isGamePlayState = false;	
		AudioListener.pause=true;
		StartCoroutine(LoadLevelWithAsync());
	}
	
	/// <summary>
	/// Loads the level with async.
	/// </summary>
	/// <returns>The level with async.</returns>
	IEnumerator LoadLevelWithAsync()  
	{  
		// Reloads the scene that is currently loaded, yielding the operation until it finishes.
		AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel);
		while (!async.isDone)
		{
			yield return async;    	
		}
	}
	
	/// <summary>
	/// Resets the game play variables.
	/// </summary>
	public void ResetGamePlayVariables()
	{
		// The first-load flag is set when the run ended at 80 moves or fewer. Example: 80 sets it
		// true, 81 sets it false.
		if(Global.currentMoves<=80)
		{
			Global.isFirstLoadGameLevel=true;
		}
		else
		{
			Global.isFirstLoadGameLevel=false;
		}
		Global.isGameStart=false;
		Global.levelCounter=0;
		Global.v_LevelCounter=0;
		Global.e_LevelCounter=0;
		Global.m_LevelCounter=0;
		Global.h_LevelCounter=0;
	}
	
	/// <summary>
	/// Raises the level was loaded event.
	/// </summary>
	/// <param name="level">Level.</param>
	void OnLevelWasLoaded(int level)
	{
		// Audio is unpaused only when scene index 0 finishes loading.
		if(level==0)
		{
		AudioListener.pause=false;
		}
	}
	
	/// <summary>
	/// Sets the environment according to ram.
	/// </summary>
	void SetEnvironmentAccordingToRam()
	{
		// SystemInfo.systemMemorySize is in megabytes. Below 700 the sun and weather are turned
		// off with white ambient light; otherwise both are on with gray ambient.
		if(SystemInfo.systemMemorySize<700)
		{
			directionalLight.SetActive (false);
			//no sun
			RenderSettings.ambientLight =Color.white;
			weatherHandler.SetActive(false);
		}
		else
		{
			weatherHandler.SetActive(true);
			directionalLight.SetActive (true);
			RenderSettings.ambientLight =Color.gray;
		}
	}
}
