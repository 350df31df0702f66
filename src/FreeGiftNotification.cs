using UnityEngine;
using System;

public class FreeGiftNotification : MonoBehaviour {

	private int regularPlayerTime;
	private int randomTextIndex;

	public FreeGiftCoins freeGiftPanelScript;
	private TimeSpan timeSpan;					//To find time between notification time and launched time, which is free gift timer, by using this we give free gift

	private int totalMinutesDifference;

	string error;

	string[] giftText = {"Your free gift is ready!\nCome and claim it!",
						"Here's your free gift!",
						"Come and get your free gift right now!",
						"Your free chips are ready to claim!",
						"Hey! Your free chips are ready to claim :)"};

	AndroidJavaObject nativeObj;												//For android plugins
	string activity = "com.unity3d.player.UnityPlayerNativeActivity";			//Activity of unity


	void Start(){
		if(nativeObj == null){
			nativeObj = new AndroidJavaObject("com.nordenex.notificationmanager.AlarmReceiver");
		}
	}


	void setRegularPlayerTime(){													//Free chips timer corresponding to different signin times 
		switch (Global.numberOfFreeGifts) {
		case 1:																		// 15 min gift
			regularPlayerTime = 15;
			freeGiftPanelScript.minNumberOfChips = 5;
			freeGiftPanelScript.maxNumberOfChips = 6;
			break;
		case 2:																		// 30 min gift
			regularPlayerTime = 30;
			freeGiftPanelScript.minNumberOfChips = 6;
			freeGiftPanelScript.maxNumberOfChips = 11;
			break;
		case 3:																		// 60 min gift
			regularPlayerTime = 60;
			freeGiftPanelScript.minNumberOfChips = 11;
			freeGiftPanelScript.maxNumberOfChips = 16;
			break;
		case 4:																		// 120 min gift
			regularPlayerTime = 120;
			freeGiftPanelScript.minNumberOfChips = 16;
			freeGiftPanelScript.maxNumberOfChips = 26;
			break;
		case 5:																		// 240 min gift
			regularPlayerTime = 240;
			freeGiftPanelScript.minNumberOfChips = 26;
			freeGiftPanelScript.maxNumberOfChips = 41;
			break;
		case 6:																		// 360 min gift
			regularPlayerTime = 360;

			freeGiftPanelScript.minNumberOfChips = 41;
			freeGiftPanelScript.maxNumberOfChips = 51;
			break;
		default:																	
			regularPlayerTime = 360;												// 360 min gift
			freeGiftPanelScript.minNumberOfChips = 41;
			freeGiftPanelScript.maxNumberOfChips = 51;
			break;
		}
		// Random.Range with ints leaves out the maximum, so for example 5 to 6 always gives 5, and
		// 41 to 51 gives 41 to 50.
		freeGiftPanelScript.numberOfFreeChips = UnityEngine.Random.Range (freeGiftPanelScript.minNumberOfChips, freeGiftPanelScript.maxNumberOfChips);
	}


	public void checkFreeGiftTimer(){											// Check number of chips that needs to be given.
		//Cancel all pending notifications every time we check the timer

		if (nativeObj != null) {												// All notification is cancelled for every login.
			nativeObj.CallStatic ("cancelNotification");
		}

		// This picks a random regular amount first; the day-based branches below may replace it
		// with a fixed 50 to 200.
		setRegularPlayerTime ();												// Default regular player time set as 360 mins

		// On first run there is no saved time, so the timer is only started and no gift is
		// checked.
		if (Global.freeGiftTimerSet == null || Global.freeGiftTimerSet == string.Empty) {
			Global.freeGiftTimerSet = System.DateTime.Now.ToString();
			return;
		}
		
		// The stored time is written with DateTime.ToString and read back with Convert.ToDateTime,
		// both using the current culture, so the two must match.
		DateTime lastSignedInTime = Convert.ToDateTime (Global.freeGiftTimerSet);
		DateTime todaysSignedInTime = DateTime.Now;
		
		timeSpan = (todaysSignedInTime - lastSignedInTime);
		
		// Leftover seconds round up to a whole minute, so 14 min 1 s counts as 15 minutes.
		totalMinutesDifference = (timeSpan.Days * 24 * 60) + (timeSpan.Hours * 60) + (timeSpan.Minutes) + Mathf.CeilToInt((timeSpan.Seconds)/60.0f);
		randomTextIndex = UnityEngine.Random.Range (0, giftText.Length);			// To give random notification messages to player

		//Check if user has not claimed the gift.
		if (Global.checkFreeGift) {												// To check if the timer has difference of given time here XX mins, if this value is true, then we will give the animation for chip tween
			// Branches look at whole days first, so any absence of a day or more gets a fixed
			// bundle whatever the regular timer is.
			if (timeSpan.Days >= 14) {												// If lost for 14 days in a row, extra big amount of chips given (appears in pop up as first login)
				freeGiftPanelScript.numberOfFreeChips = 200;
				Global.isFreeGiftGiven = true;										// Boolean to know that gift was picked and to set animation
				Global.numberOfFreeGifts++;
			} else if (timeSpan.Days < 14 && timeSpan.Days >= 7) {					// If lost for 7 days in a row, big amount of chips given (appears in pop up as first login)
				freeGiftPanelScript.numberOfFreeChips = 150;
				Global.isFreeGiftGiven = true;										//  & (time span >= 7 && time span < 14
				Global.numberOfFreeGifts++;
			} else if (timeSpan.Days < 7 && timeSpan.Days >= 3) {					// If lost for 3 days in a row, medium bundle of chips given (appears in pop up as first login)
				freeGiftPanelScript.numberOfFreeChips = 100;						// (time span >= 3 && time span < 7)
				Global.isFreeGiftGiven = true;
				Global.numberOfFreeGifts++;
			} else if (timeSpan.Days < 3 && timeSpan.Days >= 1) {					// If lost for 1 days in a row, small bundle of chips given (appears in pop up as first login)
				freeGiftPanelScript.numberOfFreeChips = 50;							// (time span >= 1 && time span < 3)
				Global.isFreeGiftGiven = true;
				Global.numberOfFreeGifts++;
				// Only the 1 to 3 day bundle resets the gameplay session count.
				Global.numberOfGameplaySessions = 0;
			} else if (totalMinutesDifference >= regularPlayerTime) {				// Else give regular minimum amount of chips ( < 1 && >= regularplayer timer)
				Global.isFreeGiftGiven = true;										// According to login time set in the beginning
				error = totalMinutesDifference.ToString();
				Global.numberOfFreeGifts++;
			} else {																// If lost for less than regularPlayerTime, no amount of chips is given.
				//Reset free gift timer
				Global.freeGiftTimerSet = System.DateTime.Now.ToString ();
				Global.checkFreeGift = false;
			}
		}
		
	}
	
	
	/// <summary>
	/// Sets one regular alarm and four long-absence alarms; IDs 10 to 14 keep them separate so each
	/// can be replaced.
	/// </summary>
	public void setNotifications(){												// This is to notify the player when user is out of game to bring him back. 
		setRegularPlayerTime ();
		nativeObj.CallStatic ("cancelNotification");							// Erase established notification
		
		//Total Seconds for 15 Min = ((15 * 60) + 60)
		//Total Seconds for 30 Min = ((30 * 60) + 60)
		//Total Seconds for 60 Min = ((60 * 60) + 60)
		//Total Seconds for 120 Min = ((120 * 60) + 60)
		//Total Seconds for 240 Min = ((240 * 60) + 60)
		//Total Seconds for 360 Min = ((360 * 60) + 60)
		
		//Regular notification
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", giftText [randomTextIndex], regularPlayerTime * 60 + 60, 10, activity);
		
		//Long nudge 1 Day = 1440Mins, 86400
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Don’t like your hovercraft? Get another one. Here’s 50 free chips!", 86400, 11, activity);
		
		//Long nudge 3 Day = 4320Mins, 259200
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "100 free chips should get you quite a few hovercrafts! What say? ", 259200, 12, activity);
		
		//Long nudge 7 Day = 10080Mins, 604800
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Here’s your 150 bonus free chips! Imagine all the hovercrafts you’ll get!", 604800, 13, activity);

		//Long nudge 14 Day = 20160Mins, 1209600
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Here’s enough chips to get all your favorite hovercrafts for free! 200 chips! ", 1209600, 14, activity);
	}

	/// <summary>
	/// Every alarm gets the same delay, and nothing is cancelled first, so alarms 10 to 14 are set
	/// again.
	/// </summary>
	public void increaseTimeForNotifications(){									// Set all notifications again with the same delay.
		// 24 × 60 × 60 = 86,400 seconds, the unit setNotifications passes to the same call.
		int notificationTime = 24 * 60 * 60;

		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", giftText [randomTextIndex], notificationTime, 10, activity);
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Don’t like your hovercraft? Get another one. Here’s 50 free chips!", notificationTime, 11, activity);
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "100 free chips should get you quite a few hovercrafts! What say? ", notificationTime, 12, activity);
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Here’s your 150 bonus free chips! Imagine all the hovercrafts you’ll get!", notificationTime, 13, activity);
		nativeObj.CallStatic ("startAlarm", "Free chips are ready!", "Tap to claim your chips", "Here’s enough chips to get all your favorite hovercrafts for free! 200 chips! ", notificationTime, 14, activity);
	}
}
