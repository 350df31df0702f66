/*
 * Ends a play session: it times the session, queues and sends its analytics records, and brings up
 * the death menu. GamePlaySessionStart stores the start time that GetGamePlaySessionTimeTaken
 * later reads, and SetFlurryAnalyticsOnGameOver calls the latter before building its records.
 * ShowDeathMenu waits a per-car delay and may start a glitch screen. For the car equal to
 * Global.BSOD_CAR the coroutine never opens the menu; BSODDeathScreenTap does.
 */
using UnityEngine;
using System.Collections;

public class DeathHandler : MonoBehaviour {

	public MenuSystem menuSystem;
	public GridLoader gridLoader;
	
	public GameObject[] glitchBSOD;
	public GameObject[] glitchBSODDeathScreenText;
	public GameObject glitchBSODDeathScreen;
	public GameObject waterMark;
	
	public ParticleSystem[] selfiCarDeathParticles;
	public Animator selfiStand;
	
	/// <summary>
	/// Holds the last measured session length, set by GetGamePlaySessionTimeTaken.
	/// </summary>
	public System.TimeSpan timeSpan;
	/// <summary>
	/// Holds DateTime.Now as text once GamePlaySessionStart runs. Convert.ToDateTime parses it
	/// back, so both conversions use the current culture.
	/// </summary>
	private string gamePlayStartTime = "0";
	
	public AnimationHandler animationHandler;
	
	public AudioSource BULLY_BIG_KAHUNA;
	public AudioSource BULLY_BEEMER;
	
	public CaptureScreenShot captureScreenshot;
	
	public IEnumerator ShowDeathMenu(string status) {
		// Cancels pending invokes of the glitch animation and the track loading, so neither fires
		// during the death sequence.
		animationHandler.CancelInvoke("ShowBSODGlitch");
		
		if(gridLoader != null) {
			gridLoader.CancelInvoke("LoadTrack");
		}
		
		float deathMenuWaitTime = 1.0F;
		
		BULLY_BIG_KAHUNA.enabled = false;
		BULLY_BEEMER.enabled = false;
		
		// Collision deaths wait 1 second for most car IDs, 2 seconds for IDs 5, 9, 11 and 16, and
		// 2.5 seconds for 22. ID 19 starts the glitch screen and keeps the 1 second wait.
		if(status == "CollisionDeath") {
			switch(Global.playerCarID) {
		case 0:
				deathMenuWaitTime = 1.0F;
				break;
		case 1:
				deathMenuWaitTime = 1.0F;
				break;
		case 2:
				deathMenuWaitTime = 1.0F;
				break;
		case 3:
				deathMenuWaitTime = 1.0F;
				break;
		case 4:
				deathMenuWaitTime = 1.0F;
				break;
		case 5:
				deathMenuWaitTime = 2.0F;
				break;
		case 6:
				deathMenuWaitTime = 1.0F;
				break;
		case 7:
				deathMenuWaitTime = 1.0F;
				break;
		case 8:
				deathMenuWaitTime = 1.0F;
				break;
		case 9:
				deathMenuWaitTime = 2.0F;
				break;
		case 10:
				deathMenuWaitTime = 1.0F;
				break;
		case 11:
				deathMenuWaitTime = 2.0F;
				break;
		case 12:
				deathMenuWaitTime = 1.0F;
				break;
		case 13:
				deathMenuWaitTime = 1.0F;
				break;
		case 14:
				deathMenuWaitTime = 1.0F;
				break;
		case 15:
				deathMenuWaitTime = 1.0F;
				break;
		case 16:
				deathMenuWaitTime = 2.0F;
				break;
		case 17:
				deathMenuWaitTime = 1.0F;
				break;
		case 18:
				deathMenuWaitTime = 1.0F;
				break;
		case 19:
				StartCoroutine(ShowBSODDeathScreen(true));
				break;	
		case 20:
				deathMenuWaitTime = 1.0F;
				break;
		case 21:
				deathMenuWaitTime = 1.0F;
				break;
		case 22:
				deathMenuWaitTime = 2.5F;
				break;
		case 23:
				deathMenuWaitTime = 1.0F;
				break;
		default:
				deathMenuWaitTime = 1.0F;
				break;
			}
		}
		else {
			deathMenuWaitTime = 1.0F;
			if(Global.playerCarID == Global.BSOD_CAR) {
				StartCoroutine(ShowBSODDeathScreen(true));
			}
		}
		
		yield return new WaitForSeconds(deathMenuWaitTime);
		
		// The BSOD car gets no menu here; BSODDeathScreenTap opens it when the player taps the
		// glitch screen.
		if(Global.playerCarID != Global.BSOD_CAR) {
			menuSystem.changeState(StateID.DeathMenu,false);
		}
		
	}
	
	public void SetFlurryAnalyticsOnGameOver() {
		
		// Must run first: it refreshes Global.timeTaken, which ProductDetail_1.TIME_TAKEN reads
		// when the second record is built.
		GetGamePlaySessionTimeTaken();
		
		if(Global.flurryEventList != null) {
			// Each record is eight comma-joined fields: event name, five product details, currency
			// delta and balance. FlurryClass.SendFlurryEvents splits on commas and sends them in
			// that order, so a field holding a comma would shift the rest.
			Global.flurryEventList.Add(EventName.Get_GC_Chip_Game_Over
									   + ","
									   + ProductDetail_1.GAMEPLAY_OVER
									   + ","
									   + ProductDetail_2.EMPTY
									   + ","
									   + ProductDetail_3.EMPTY
									   + ","
									   + ProductDetail_4.EMPTY
									   + ","
									   + ProductDetail_5.EMPTY
									   + ","
									   + CurrencyDelta.AMOUNT
									   + ","
									   + CurrencyBalance.BALANCE_CURRENCY
									   );
		}

		if(Global.flurryEventList != null) {
			Global.flurryEventList.Add(EventName.Gameplay_Gameplay_Over
									   + ","
									   + ProductDetail_1.TIME_TAKEN
									   + ","
									   + ProductDetail_2.CHIPS_COLLECT
									   + ","
									   + ProductDetail_3.CAR_NAME
									   + ","
									   + ProductDetail_4.CURRENT_SCORE
									   + ","
									   + ProductDetail_5.DEATH_TYPE
									   + ","
									   + CurrencyDelta.EMPTY
									   + ","
									   + CurrencyBalance.EMPTY
									   );
		}
		
		// Sends every queued record, including any queued elsewhere, then replaces the list with
		// an empty one.
		FlurryClass.SendFlurryEvents();
		
	}
	
	// BSOD Glitch Methods
	
	IEnumerator ShowBSODDeathScreen(bool isSuction) {
		// Hides one glitch object and waits 0.5 seconds when isSuction is true. It then flashes
		// glitchBSOD[0] for 0.35 seconds and shows the death screen without the watermark. Integer
		// Random.Range excludes 6, so one of entries 0 to 5 is shown, and the text array needs at
		// least six.
		glitchBSOD[1].SetActive(false);
		
		if(isSuction) {
			yield return new WaitForSeconds(0.5F);
		}
		
		glitchBSOD[0].SetActive(true);
		
		yield return new WaitForSeconds(0.35F);
		
		glitchBSODDeathScreen.SetActive(true);
		waterMark.SetActive(false);
		
		glitchBSOD[0].SetActive(false);
		glitchBSODDeathScreenText[Random.Range(0, 6)].SetActive(true);
	}
	
	public void BSODDeathScreenTap() {
		glitchBSODDeathScreen.SetActive(false);
		menuSystem.changeState(StateID.DeathMenu,false);
		
		// Resumes audio if the listener was left paused.
		if(AudioListener.pause == true) {
			AudioListener.pause = false;
		}
	}
	
	public void GamePlaySessionStart() {
		gamePlayStartTime = System.DateTime.Now.ToString();
		
		if(Global.isLaunchFirst) {
			// Records the time of day as hours-minutes-seconds, e.g. 09-05-03, only on first
			// launch.
			Global.tutorialStartTime = string.Format("{0:00}-{1:00}-{2:00}", System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
		}
		
	}
	
	public void GetGamePlaySessionTimeTaken() {
		System.DateTime startTime = System.Convert.ToDateTime(gamePlayStartTime);
		System.DateTime endTime = System.DateTime.Now;
		timeSpan = endTime - startTime;
		
		// Days are dropped: 1 day 2 hours 3 minutes 4 seconds gives 02-03-04.
		Global.timeTaken = string.Format("{0:00}-{1:00}-{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		
		// A session under six whole seconds adds one to a streak of short deaths; 5.9 seconds
		// counts, since Seconds is 5. Any longer session resets the streak to 0.
		if (timeSpan.Days <= 0 && timeSpan.Hours <= 0 && timeSpan.Minutes <= 0 && timeSpan.Seconds <= 5) {
			AchievementScript.dieInLessTime += 1;
		}
		else {
			AchievementScript.dieInLessTime = 0;
		}
	}
	
}
