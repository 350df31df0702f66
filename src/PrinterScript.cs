/*
 * Runs a chip printer. OnStartButtonClick stores an end time in Global.printerTimeSet, sets
 * Global.isTimerStart and schedules a native alarm, and Update calls GetTime each frame to turn
 * that end time into the remaining seconds shown on two labels. Printed chips are drawn as stacked
 * objects in proportion to the elapsed time, and the stack is rebuilt on enable and whenever the
 * remaining seconds are a multiple of 30. When time runs out, ShowClaimPopUp draws the full stack;
 * OnClaimButtonClick then clears the timer flags and animates the chips into the total. If the
 * object is disabled, paused or refocused during that animation, the saved chips are credited at
 * once and zeroed.
 */
using System;
using UnityEngine;
using System.Collections;

public class PrinterScript : MonoBehaviour {

	#region VARIABLES

	public GameObject chipSelectSlider;
	public GameObject chipReadyTimeRemaining;
	public GameObject chipReadyNotification;
	public GameObject inGameChipReadyNotification;
	public GameObject inGamePlayChipReadyNotification;
	public GameObject mainMenuChipReadyNotification;
	public Animator printerAnim;
	public UICenterOnChild gridScript;

	public AudioSource scoreBoardAudioSource;
	public AudioSource printerAudioSource;
	public ParticleSystem chipClaimParticleEffect;
	public AudioClip printerChipCollect;
	public AudioClip chipReady;
	public UILabel printerTimeLabel;
	public UILabel chipTimeLabel;
	public UILabel chipsScore;
	public Transform chipsParent;
	public GameObject chips;
	/// <summary>
	/// Start positions of the chip columns; GenerateChips moves to the next column every 20 chips.
	/// </summary>
	public Vector3[] chipsPosition;
	public Transform chipsDestinationPos;

	/// <summary>
	/// Print duration that OnStartButtonClick uses when isTimerSet is true; one minute by default.
	/// </summary>
	public TimeSpan timeSpan = new TimeSpan(0,0,1,0);

	public AchievementScript achievement;

	private string niceTime = string.Empty;
	private AndroidJavaObject nativeObj;
	/// <summary>
	/// Chip objects currently drawn, sized to Global.savedChips; slots past the generated count
	/// stay null.
	/// </summary>
	private GameObject[] chipsArray;
	/// <summary>
	/// Lets ShowClaimPopUp act once per finished print; cleared on disable and by
	/// ResetAllVariables.
	/// </summary>
	private bool tempFlag;
	/// <summary>
	/// True from the claim until ShowChipsAnimation finishes; the disable, pause and focus handlers
	/// use it to credit chips that the animation would otherwise add.
	/// </summary>
	private bool isClaimChipsAnimation;
	private int days;
	private int hours;
	private int minutes;
	private int seconds;
	private bool isShowClaimPopup;
	private int chipCounter = 1;
	private string activity = "com.unity3d.player.UnityPlayerNativeActivity";
	public bool isTimerSet;
	private bool isTimeComplete;
	public GameObject printYourChipsNotification;
	public UILabel currencyLabel;
	public UILabel unlockedCarsLabel;

	#endregion VARIABLES

	#region UNITY_EVENTS

	void Start()
	{
		// Creates the Java alarm-receiver object once; its static startAlarm and
		// cancelNotification calls schedule and clear the ready notification.
		if(nativeObj == null)
				nativeObj = new AndroidJavaObject ("com.nordenex.notificationmanager.AlarmReceiver");
	}
	
	void OnDisable () {
		// Disabling drops the custom duration and, during a print, removes the drawn chips so that
		// OnEnable can redraw them.
		isTimerSet = false;
		if(Global.isTimerStart)
		{
			tempFlag = false;
			if(chipsArray!=null)
			{
				DestroyChips();
			}
		}
		if(isClaimChipsAnimation)
		{
			AddChips();
		}
	}
	
	void OnEnable () {
		if(Global.isTimerStart && !Global.isTimerFinish)
		{
			CheckForChipGenerate();
		}
	}

	private void CheckForChipGenerate()
	{
		int chipRefillCount=0;
		// For example, 600 seconds for 20 chips makes one chip every 30 seconds, and with 150
		// seconds elapsed (timer 450) Floor(150/30) draws 5. A zero chipGenerateTime makes the
		// integer division throw, which is caught and leaves the count at 0.
		int chipGenerateTime = (int)(Global.originalSavedTimer/Global.savedChips);
		int currentTimer = (int)(Global.originalSavedTimer-Global.timer);
		try
		{
			chipRefillCount = (int)Mathf.Floor((int)currentTimer/chipGenerateTime);
		}
		catch(Exception)
		{
			
		}
		GenerateChips(chipRefillCount);
	}
	
	void Update () {
		// Index -2 of the centered grid is the printer page. There the notification tween starts
		// once, and the printer audio plays only while a print is running.
		if(gridScript.index == -2)
		{
			if(!printYourChipsNotification.activeSelf)
			{
				printYourChipsNotification.SetActive(true);
				printYourChipsNotification.GetComponent<TweenPosition>().enabled = true ;
			}
			if(!printerAudioSource.enabled)
			{
				printerAudioSource.enabled=true;
				if(!Global.isTimerFinish && Global.isTimerStart)
					printerAudioSource.Play();
			}
		}
		else
		{
			printerAudioSource.enabled=false;
		}

		if(Global.isTimerStart)
		{
			// Once GetTime reports completion, the labels stay at zero and ShowClaimPopUp is
			// called every frame; its own flag makes it act only once.
			if(isTimeComplete)
			{
				printerTimeLabel.text = "00  00  00";
				chipTimeLabel.text = "00 : 00 : 00";
				if(!isShowClaimPopup)
				{
					isShowClaimPopup = false;
					ShowClaimPopUp();
				}
				return;
			}
			GetTime();
			niceTime = string.Format("{0:00}  {1:00}  {2:00}",hours, minutes,seconds);
			printerTimeLabel.text = niceTime;
			niceTime = string.Format("{0:00} : {1:00} : {2:00}",hours, minutes,seconds);
			chipTimeLabel.text = niceTime;
			// Global.timer holds whole seconds, so this rebuild runs on every frame of each second
			// whose remaining count is a multiple of 30, such as 90.
			if( (int)Global.timer%30 == 0)
			{
				DestroyChips();
				CheckForChipGenerate();
			}
		}
	}

	#endregion UNITY_EVENTS

	public void GetTime()
	{
		// Parses the string that OnStartButtonClick wrote with DateTime.ToString; both sides use
		// the current culture's format.
		DateTime printingEndDateTime = Convert.ToDateTime(Global.printerTimeSet);
		DateTime systemDateTime = DateTime.Now;
		TimeSpan timeDifference = printingEndDateTime-systemDateTime;
		// All components are at or below zero only when the end time is no longer in the future.
		if(timeDifference.Days<=0 && timeDifference.Hours<=0 && timeDifference.Minutes<=0 && timeDifference.Seconds<=0)
		{
			isTimeComplete = true;
			Global.timer = 0;
				nativeObj.CallStatic("cancelNotification");
		}
		else
		{
			days = timeDifference.Days;
			// Days fold into hours, so 1 day 2 h 3 m 4 s shows 26 03 04 and sets Global.timer to
			// 93784.
			hours = timeDifference.Hours + days*24;
			minutes = timeDifference.Minutes;
			seconds = timeDifference.Seconds;
			Global.timer = (hours *3600) + (minutes *60) + (seconds);
		}
		// Within the last 5 seconds this runs every frame, rescheduling the alarm with a 24-hour
		// interval; once the print is done the cancelled alarm stays cancelled.
		if(!isTimeComplete && timeDifference.Days<=0 && timeDifference.Hours<=0 && timeDifference.Minutes<=0 && timeDifference.Seconds<=5)
		{
			Global.notificationID = 0;
			int interval = 1000 * 60 * 60 * 24 ; // 24 hour
			
			nativeObj.CallStatic("startAlarm","Tap to claim your chips!","Tap to claim your chips!","Your chips you ordered are ready",interval,Global.notificationID,activity);
		}
	}

	private void GenerateChips(int chipsCount)
	{
		// The array is sized for the full print, so a partial count leaves trailing null slots,
		// which DestroyChips skips.
		chipsArray = new GameObject[Global.savedChips];
		Vector3 temp = chipsPosition[0];
		int counter =1;
		for(int i=0; i<chipsCount; i++)
		{
			GameObject chipObj =(GameObject)Instantiate(chips);
			chipObj.transform.parent = chipsParent;
			chipObj.transform.localPosition = temp;
			chipObj.transform.localScale =new Vector3(58f,58f,58f);
			temp = temp + new Vector3(0,8f,0);
			chipsArray[i]  = chipObj;
			// The column switch happens after index 20 is placed, so column 0 holds indices 0 to
			// 20 (21 chips) and each later column holds 20, with each chip 8 units above the last.
			if(i!=0 && i%20 == 0)
			{
				temp = chipsPosition[counter++];
			}
		}
	}

	private void DestroyChips()
	{
		try
		{
			if(chipsArray!=null)
			{
				for(int i=0; i<chipsArray.Length; i++)
				{
					if(chipsArray[i]!=null)
						Destroy(chipsArray[i]);
				}
			}
		}
		catch(Exception)
		{
			
		}
	}

	private void ShowClaimPopUp()
	{
		// tempFlag lets the rest of the method run once per finished print.
		if(!tempFlag)
			tempFlag = true;
		else return;
		Global.isTimerFinish = true;
		printerAudioSource.Stop();
		if(gridScript.index == -2)
			printerAudioSource.PlayOneShot(chipReady);
		Global.timer = 0;
		printerTimeLabel.text = "00  00  00";
		chipTimeLabel.text = "00 : 00 : 00";
		chipReadyTimeRemaining.SetActive(false);
		chipReadyNotification.SetActive(true);
		printerAnim.enabled = false;
		DestroyChips();
		// Replaces the partial stack with one chip per saved chip.
		GenerateChips(Global.savedChips);
	}

	public void OnStartButtonClick()
	{
		printerAudioSource.Play();
		if(!isTimerSet)
		{
			// Without a chosen duration, the print ends 60 seconds from now.
			Global.printerTimeSet = DateTime.Now.Add(new System.TimeSpan(0,0,0,60)).ToString();
		}
		else
		{
			DateTime systemDateTime = DateTime.Now; 
			DateTime tempValue= systemDateTime.Add(timeSpan);
			Global.printerTimeSet = tempValue.ToString();
		}
		Global.isTimerStart = true;
		chipSelectSlider.SetActive(false);
		chipReadyTimeRemaining.SetActive(true);
		printerAnim.enabled = true;
		if(Global.flurryEventList!=null)
		Global.flurryEventList.Add(
							EventName.Get_GC_Chip_Chip_Print_Start+","+
								ProductDetail_1.PRINTER+","+ProductDetail_2.START+","+ProductDetail_3.SET_TIME+","+
								ProductDetail_4.SET_CHIPS+","+ProductDetail_5.EMPTY+","+CurrencyDelta.EMPTY+","+
							CurrencyBalance.EMPTY			);
		Global.notificationID = 0;
		// The alarm receives Global.timer as it stands at this click, in whole seconds.
		int timer = (int)Global.timer;
		nativeObj.CallStatic("startAlarm","Tap to claim your chips!","Tap to claim your chips!","Your chips you ordered are ready",timer,Global.notificationID,activity);

	}
	
	public void OnClaimButtonClick()
	{
		try{
			Global.inGameChips = Global.savedChips;
			if(Global.flurryEventList!=null)
			Global.flurryEventList.Add(EventName.Get_GC_Chip_Chip_Print_Complete+","+ProductDetail_1.PRINTER+","+
						ProductDetail_2.COMPLETE+","+ProductDetail_3.SET_TIME+","+
						ProductDetail_4.SET_CHIPS+","+ProductDetail_5.EMPTY+","+CurrencyDelta.AMOUNT+","+CurrencyBalance.BALANCE_CURRENCY	);
			if(inGameChipReadyNotification.activeSelf)
				inGameChipReadyNotification.SetActive(false);
			// Set before the animation starts so the disable, pause and focus handlers can credit
			// the chips if it is cut short.
			isClaimChipsAnimation = true;
			ResetAllVariables();
			chipReadyTimeRemaining.SetActive(false);
			chipReadyNotification.SetActive(false);
			mainMenuChipReadyNotification.SetActive(false);
			inGamePlayChipReadyNotification.SetActive(false);
			StartCoroutine(ShowChipsAnimation());
		}
		catch(Exception)
		{
			
		}
	}

	private void ResetAllVariables()
	{
		isShowClaimPopup = false;
		isTimeComplete = false;
		Global.isTimerFinish = false;
		Global.isTimerStart = false;
		Global.isInGameNotificationDone = false;
		tempFlag = false;
	}

	public void SetPrinterUI()
	{
		if(Global.isTimerStart)
		{
			chipSelectSlider.SetActive(false);
			if(!Global.isTimerFinish)
			{
				chipReadyTimeRemaining.SetActive(true);
				chipReadyNotification.SetActive(false);
				printerAnim.enabled = true;
			}
			else
			{
				chipReadyNotification.SetActive(true);
				chipReadyTimeRemaining.SetActive(false);
			}
		}
		else
		{
			chipSelectSlider.SetActive(true);
			chipReadyTimeRemaining.SetActive(false);
			chipReadyNotification.SetActive(false);
		}
	}

	private IEnumerator ShowChipsAnimation()
	{
		chipCounter =1;
		int totalChip = Global.totalChips;
		int saveChips = Global.savedChips;
		// Chips leave from the end of the array toward the start, one every 0.1 seconds, and each
		// is destroyed 0.5 seconds after its tween starts.
		for(int i=chipsArray.Length-1; i>=0; i--)
		{
			chipsArray[i].GetComponent<TweenPosition>().from = chipsArray[i].transform.localPosition;
			chipsArray[i].GetComponent<TweenPosition>().to = chipsDestinationPos.localPosition;
			chipsArray[i].GetComponent<TweenPosition>().enabled = true;
			chipsArray[i].GetComponent<TweenRotation>().enabled = true;
			EventDelegate.Add(chipsArray[i].GetComponent<TweenPosition>().onFinished,EnableParticleEffect);
			scoreBoardAudioSource.PlayOneShot(printerChipCollect);
			Destroy(chipsArray[i],0.5f);
			yield return new WaitForSeconds(0.1f);
			// The label counts up by one per chip until savedChips chips have been counted;
			// afterwards it is set to the real total.
			if(chipCounter<=saveChips)
			{
				totalChip++;
				chipCounter++;
				chipsScore.text = totalChip.ToString();
			}
		}
		// If a pause, focus change or disable has already credited the chips, savedChips is 0
		// here, so nothing is added twice.
		Global.totalChips = Global.totalChips + Global.savedChips;
		chipsScore.text = Global.totalChips.ToString();
		achievement.CheckTotalChipsAchievementComplete();
		Global.savedChips = 0;
		isClaimChipsAnimation = false;
		SetPrinterUI();
	}

	public void EnableParticleEffect()
	{
		chipClaimParticleEffect.Play();
	}

	private void AddChips()
	{
		Global.totalChips = Global.totalChips + Global.savedChips;
		achievement.CheckTotalChipsAchievementComplete();
		Global.savedChips = 0;
		isClaimChipsAnimation = false;
		DestroyChips();
	}

	private void OnApplicationFocus(bool isFocus)
	{
		// Runs on both gaining and losing focus; crediting here and zeroing savedChips keeps the
		// animation's final add from counting the chips again.
		if(isClaimChipsAnimation)
		{
			Global.totalChips = Global.totalChips + Global.savedChips;
			achievement.CheckTotalChipsAchievementComplete();
			Global.savedChips = 0;
		}
	}

	private void OnApplicationPause(bool isPause)
	{
		if(isClaimChipsAnimation)
		{
			Global.totalChips = Global.totalChips + Global.savedChips;
			achievement.CheckTotalChipsAchievementComplete();
			Global.savedChips = 0;
		}
	}
}
