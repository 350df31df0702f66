using UnityEngine;
using System.Collections;

public class FreeGiftCoins : MonoBehaviour {

	public Transform chipsDestinationPos;		//To move the chip
	public GameObject[] freeChips;				//All the chips we are giving
	public GameObject[] coinShadow;				//Shadow of various chips bunch to place them correctly
	public Transform[] coinBundle;				//Positioning chip bunches
	public AudioSource scoreBoardAudioSource;	//It contains printer sound when a chip sound transfers
	public ParticleSystem chipClaimParticleEffect;
	public AudioClip printerChipCollect;
	private int chipCounter;
	private int randomTextIndex;					//Index to pick notification messages
	public int minNumberOfChips;					//min random chip given to player if free chip timer is not mentioned directly
	public int maxNumberOfChips;					//man random chip given to player if free chip timer is not mentioned directly

	public int numberOfFreeChips;					//Number of free chips player gets when claiming gift

	public GameObject claimButton;					//The claim button that we disable 	
	public UILabel chipsScore;						//Current chips
	public UILabel freeChipsLabel;					//To mention free chips text
	public UILabel giftLabel;						//Gift from notification texts
	public GameObject freeChipsPanel;				//Free chips panel that appears while launching when free chips are given.
	public AchievementScript achievement;			//For the total chips achievements
	private string notificationTime;				//Time to notification to this session
	private string notificationFreeChips;			//Free chips to nofication to this session
	AndroidJavaObject nativeObj;					//For android plugins

	private string nudgeType = "Short";
	private string notificationID = string.Empty; 
	private bool isChipsAdded;						//Set once a claim has added the chips, so Escape during the animation does not add them again


	void Start(){
		if(nativeObj == null){
			nativeObj = new AndroidJavaObject("com.nordenex.notificationmanager.AlarmReceiver");
		}
		notificationID = nativeObj.CallStatic<string>("getNotificationMessage");			//Checking if the player clicked on the notification
		// Default positions are set first so that any bundle positionCoinBundles leaves untouched
		// still has a known place.
		setDefaultCoinsPosition ();
		positionCoinBundles ();

		// Only the first 76 chip objects are ever shown, so freeChips needs at least 76 entries; a
		// count of 76 takes the else branch, which also shows 76.
		if (numberOfFreeChips < 77) {											//We tween 75 chips only to make this chips animation appear slightly lighter.
			for (int i = 0; i < numberOfFreeChips; i++) {
				freeChips [i].SetActive (true);
				// Shadows switch on at chip indices 0, 19, 38 and 57, so each bundle of 19 chips
				// gets its own shadow under it.
				switch (i) {
				case 0:
					coinShadow[0].SetActive (true);
					break;
				case 19:
					coinShadow[1].SetActive (true);
					break;
				case 38:
					coinShadow[2].SetActive (true);
					break;
				case 57:
					coinShadow[3].SetActive (true);
					break;
				}
			}
		} else {															//If free chips are greater than 75 we simply tween that many higher cbip bunchs
			for (int i = 0; i < 76; i++) {
				freeChips [i].SetActive (true);
				switch (i) {
				case 0:
					coinShadow[0].SetActive (true);
					break;
				case 19:
					coinShadow[1].SetActive (true);
					break;
				case 38:
					coinShadow[2].SetActive (true);
					break;
				case 57:
					coinShadow[3].SetActive (true);
					break;
				}
			}
		}
	}

	void OnEnable(){
		// The gift timer restarts each time the panel is shown, so the next checkFreeGiftTimer
		// measures time away from this moment.
		Global.freeGiftTimerSet = System.DateTime.Now.ToString();				//Renew GIFT timer.
		freeChipsLabel.text = numberOfFreeChips.ToString()+ " Chips";			//Set xx Free Chips dynamically
		chipsScore.text = Global.totalChips.ToString();							//Set current chips.
		giftLabel.text = "Here is your free gift!";								// Gift notification text
		isChipsAdded = false;
	}

	public void OnClaimButtonClick(){												// Claim button is clivkes, triggers when tap on claim occurs.
		claimButton.SetActive (false);												// disable claim button.
		StartCoroutine (ShowChipsAnimation ());										// free chips animation.
	}
	
	/// <summary>
	/// Chips fly out from the highest index down, which empties the top bundle first; each shadow
	/// is hidden as the chip at its index leaves.
	/// </summary>
	IEnumerator ShowChipsAnimation(){												// Tween number of chips to a location (In this, it's the score board)
		// The counter starts at 1 so the visible score rises once per chip after the first, ending
		// one short of the shown chips; the label shows the full amount in one step after the loop.
		chipCounter = 1;															// Keep track of chip number to stop at 75 if greater than 75, to count current chips without issues.
		// Local copies are counted up for display only. Global.totalChips takes the whole gift here,
		// before the animation, so closing the panel or the app during it keeps the gift.
		int totalChip = Global.totalChips;
		int saveChips = Global.savedChips;											// To count how many chips were shown while exit possible while chips claiming is there.
		Global.totalChips += numberOfFreeChips;										//Add all free chips, also those greater than 75
		isChipsAdded = true;
		int lastChipToShow;
		// With 120 free chips, lastChipToShow is 75, so 76 chips fly and the remaining 44 only
		// appear in the final total.
		if (numberOfFreeChips < 76) {
			lastChipToShow = numberOfFreeChips - 1;
		} else {
			lastChipToShow = 75;
		}
		for (int i = lastChipToShow; i >= 0; i--) {
			
			//Set from position to move the chip to score board position
			freeChips [i].GetComponent<TweenPosition> ().from = freeChips [i].transform.localPosition;
			freeChips [i].GetComponent<TweenPosition> ().to = chipsDestinationPos.localPosition;
			freeChips [i].GetComponent<TweenPosition> ().enabled = true;
			freeChips [i].GetComponent<TweenRotation> ().enabled = true;
			//Check to remove bundle of shadows
			switch (i) {
			case 0:
				coinShadow[0].SetActive (false);
				break;
			case 19:
				coinShadow[1].SetActive (false);
				break;
			case 38:
				coinShadow[2].SetActive (false);
				break;
			case 57:
				coinShadow[3].SetActive (false);
				break;
			}
			//Add event delegate to play the particle effect when chip reaches the scoreboard.
			EventDelegate.Add (freeChips [i].GetComponent<TweenPosition> ().onFinished, EnableParticleEffect);

			scoreBoardAudioSource.PlayOneShot(printerChipCollect);			//Printer sound start
			
			// Each chip takes 0.15 s in all, so 76 chips take about 11.4 s before the score board
			// shows the full balance.
			yield return new WaitForSeconds (0.05f);								//Setting waitforseconds to start next chips delay (Chips will fire with the specified delay)

			freeChips [i].SetActive (false);											//Remove chip from position within the free chip panel. 
			
			yield return new WaitForSeconds (0.1f);									//delay until next chip gets fired
			
			if(chipCounter <= lastChipToShow){													//Chip limit to stop and add to main chips balance
				totalChip ++;															//give chip a
				chipCounter++;															//Keep track of chip count to 75 if greater than 75
				chipsScore.text = totalChip.ToString();									//While chips transfer occurs, show it on score board - visual juice
			}
		}

		chipsScore.text = Global.totalChips.ToString();
		
		freeChipsPanel.SetActive (false);											//Close free chip panel
		
		achievement.CheckTotalChipsAchievementComplete ();							//Check achievements

		// Notification events are logged only when the native side returned a message, meaning the
		// session was started from a notification.
		if (notificationID != string.Empty) {
			switch (Global.numberOfFreeGifts) {
			case 1:
				notificationTime = "15 min";
				nudgeType = "Short";
				break;
			case 2:
				notificationTime = "30 min";
				nudgeType = "Short";
				break;
			case 3:
				notificationTime = "1 hour";
				nudgeType = "Short";
				break;
			case 4:
				notificationTime = "2 hour";
				nudgeType = "Short";
				break;
			case 5:
				notificationTime = "4 hour";
				nudgeType = "Short";
				break;
			case 6:
				notificationTime = "6 hour";
				nudgeType = "Short";
				break;
			// Past the sixth gift the delay label comes from the chip amount, and only 50, 100,
			// 150 and 200 map to a label; any other amount keeps the earlier notificationTime.
			default:
				nudgeType = "Long";
				if (numberOfFreeChips == 50) {
					notificationTime = "1 Day";
					notificationFreeChips = numberOfFreeChips.ToString ();
				} else if (numberOfFreeChips == 100) {
					notificationTime = "3 Day";
				} else if (numberOfFreeChips == 150) {
					notificationTime = "7 Day";
				} else if (numberOfFreeChips == 200) {
					notificationTime = "14 Day";
				}
				break;
			}
			notificationFreeChips = numberOfFreeChips.ToString ();

			//While Nudge of chips Flurry Notification happens, it sends details corresponding to Nudge
			if (Global.flurryEventList != null) {
				//To find which Nudge Messege is collected
				if (nudgeType == "Long") {
					//Event for lost player (Chip message)
					Global.flurryEventList.Add (EventName.Get_GC_Chip_Notification_Long + "," + ProductDetail_1.NOTIFICATION + "," + ProductDetail_2.FREE_CHIPS + "," + ProductDetail_3.LOST_PLAYER_NOTIFICATION + "," + notificationTime + "," + ProductDetail_5.EMPTY + "," + notificationFreeChips + "," + CurrencyBalance.BALANCE_CURRENCY);
					//Event for Lost players (2. when it starts the gameplay)
					Global.flurryEventList.Add (EventName.NOTIFICATION_SESSION_START_COLLECT_FREE_CHIPS_LONG_NUDGE + "," + ProductDetail_1.GAME_LAUNCH + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.LOST_PLAYER_NOTIFICATION + "," + notificationTime + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
				} else {
					//Event for regular player (Chip message)
					Global.flurryEventList.Add (EventName.Get_GC_Chip_Notification_Short + "," + ProductDetail_1.NOTIFICATION + "," + ProductDetail_2.FREE_CHIPS + "," + ProductDetail_3.REGULAR_PLAYER_NOTIFICATION + "," + notificationTime + "," + ProductDetail_5.EMPTY + "," + notificationFreeChips + "," + CurrencyBalance.BALANCE_CURRENCY);
					//Event for regular players (2.  when it starts the gameplay)
					Global.flurryEventList.Add (EventName.NOTIFICATION_SESSION_START_COLLECT_FREE_CHIPS_SHORT_NUDGE + "," + ProductDetail_1.GAME_LAUNCH + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.REGULAR_PLAYER_NOTIFICATION + "," + notificationTime + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
				}
			}
		}
	}

	public void EnableParticleEffect(){
		chipClaimParticleEffect.Play();
	}

	/// <summary>
	/// This adds the reward right away without the animation, unless a claim already added it and
	/// Escape only cuts its animation short.
	/// </summary>
	public void AddChips(){
		freeChipsPanel.SetActive (false);
		if (!isChipsAdded) {
			Global.totalChips += numberOfFreeChips;
		}
		chipsScore.text = Global.totalChips.ToString();
		achievement.CheckTotalChipsAchievementComplete ();
	}


	/// <summary>
	/// Positioning the chip bunches correctly.
	/// </summary>
	void positionCoinBundles(){
		// The bundle and shadow layout depends on how many 19-chip bundles are filled; 57 or more
		// uses all four bundles in the default layout.
		if (numberOfFreeChips >= 0 && numberOfFreeChips < 19) {
			coinBundle [0].localPosition = new Vector3 (53f,-105f,0);
			coinShadow [0].transform.localPosition = new Vector3 (350f,-393,0);
		} else if (numberOfFreeChips >= 19 && numberOfFreeChips < 38) {
			coinBundle [0].localPosition = new Vector3 (-11f,-105f,0);
			coinBundle [1].localPosition = new Vector3 (127f,-16f,88f);
			coinShadow [0].transform.localPosition = new Vector3 (285f,-391,0);			
			coinShadow [1].transform.localPosition = new Vector3 (422f,-370,0);			
		} else if (numberOfFreeChips >= 38 && numberOfFreeChips < 57) {
			coinShadow [0].transform.localPosition = new Vector3 (285f,-391,0);			
			coinShadow [1].transform.localPosition = new Vector3 (422f,-370,0);			
			coinShadow [2].transform.localPosition = new Vector3 (359f,-470,0);			
			coinBundle [0].localPosition = new Vector3 (-11f,-105f,0);
			coinBundle [1].localPosition = new Vector3 (127f,-16f,88f);
			coinBundle [2].localPosition = new Vector3 (64f,-182f,-146f);
		} else {
			setDefaultCoinsPosition();
		}
	}

	void setDefaultCoinsPosition(){
		coinShadow [0].transform.localPosition = new Vector3 (246f,-393,0);
		coinShadow [1].transform.localPosition = new Vector3 (395f,-372,0);
		coinShadow [2].transform.localPosition = new Vector3 (268f,-473,0);
		coinShadow [3].transform.localPosition = new Vector3 (426f,-452,0);
		coinBundle [0].localPosition = new Vector3 (-17f,-105f,0);
		coinBundle [1].localPosition = new Vector3 (133f, -16f, 88f);
		coinBundle [2].localPosition = new Vector3 (-25f, -182f, -146f);	
		coinBundle [3].localPosition = new Vector3 (130f, -163f, -126f);
	}
}
