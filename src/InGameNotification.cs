/*
 * Persists across scene loads and watches the printer timer. Each frame, while the timer runs and
 * no notification has been shown, GetTime compares Global.printerTimeSet with the clock. It
 * schedules a native alarm near the end, and once the time is reached it cancels the alarm so the
 * next frame shows the in-game notification once.
 */
using UnityEngine;
using System;

public class InGameNotification : MonoBehaviour {
	public GameObject inGamePrinterNotification;
	public GameObject inGamePlayPrinterNotification;
	string notificationID = string.Empty;
	bool isTimeComplete = false;
	AndroidJavaObject nativeObj = null;

	void Awake(){
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () {
		if (nativeObj == null)
			nativeObj = new AndroidJavaObject ("com.nordenex.notificationmanager.AlarmReceiver");
		
		// A result of "0" logs a session-start event for the notification.
		notificationID = nativeObj.CallStatic<string> ("getNotificationMessage");
		
		if (notificationID == "0") {
			Global.flurryEventList.Add (EventName.NOTIFICATION_SESSION_START_CHIPS_PRINTED + "," +
			
			                                                ProductDetail_1.GO_TO_PRINTER_SCREEN + "," +
			                                                ProductDetail_2.EMPTY + "," +
			                                                ProductDetail_3.REGULAR_PLAYER_NOTIFICATION + "," +
			                                                ProductDetail_4.EMPTY + "," +
			                                                ProductDetail_5.EMPTY + "," +
			                                                CurrencyDelta.EMPTY + "," +
			                                                CurrencyBalance.EMPTY);
		}
		
		// Without a running printer timer the object switches itself off.
		if (!Global.isTimerStart)
			this.gameObject.SetActive (false);
	}
	
	void OnDisable(){
		// Clears completion so the timer is checked again when the object is re-enabled.
		isTimeComplete = false;
	}
	
	void Update () {
		if (Global.isTimerStart && !Global.isInGameNotificationDone) {
			
			if (isTimeComplete) {
				ShowInGamePrinterNotification ();
			} else 
				GetTime ();
			
		}
	}
	
	public void ShowInGamePrinterNotification(){
		// Both flags are set first so the notification appears only once; in the main menu nothing
		// is shown.
		if (!Global.isInGameNotificationDone && !Global.isTimerFinish) {
			Global.isTimerFinish = true;
			Global.isInGameNotificationDone = true;
			
			if (Global.CurrentSateId.ID == StateID.GamePlay) {
				inGamePlayPrinterNotification.SetActive (true);
			} else if (Global.CurrentSateId.ID != StateID.MainMenu) {
				inGamePrinterNotification.SetActive (true);
			}
		}
	}
	
	public void GetTime(){
		var dtSet = System.Convert.ToDateTime (Global.printerTimeSet);
		var dtNow = DateTime.Now;
		TimeSpan diff = dtSet - dtNow;
		
		// diff is target minus now, so every part at or below zero means the time is reached; a
		// diff of -2 minutes completes.
		if (diff.Days <= 0 && diff.Hours <= 0 && diff.Minutes <= 0 && diff.Seconds <= 0) {
			this.isTimeComplete = true;
			Global.timer = 0;
			nativeObj.CallStatic ("cancelNotification");
			
		} else {
			// With five seconds or less left, the alarm is scheduled with a one-day interval of
			// 86,400,000 ms. GetTime runs every frame, so it is called on each frame in that
			// window.
			if (diff.Days <= 0 && diff.Hours <= 0 && diff.Minutes <= 0 && diff.Seconds <= 5) {
				Global.notificationID = 0;
				int interval = 1000 * 60 * 60 * 24;
				nativeObj.CallStatic ("startAlarm", new object[] { "Tap to claim your chips!", "Tap to claim your chips!", "Your chips you ordered are ready", interval, Global.notificationID, "com.unity3d.player.UnityPlayerNativeActivity" });
			}
		}
	}
}
