/*
 * Runs a rewarded-video flow. displayAd hides the watch controls and plays an ad. onAdViewedEvent
 * shows the completion UI only for a full view and otherwise closes the popup. OnClickOkButton
 * resets the UI and starts the reward loop in Update, which adds chips one at a time. The handlers
 * are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class VungleAdCall : MonoBehaviour
{
	public UILabel chips ;	
	public GameObject watchVideoButton;
	public GameObject okButton;
	public GameObject congratsText;
	public GameObject videoCompleteText;
	public GameObject watchVideoText;
	public GameObject videoPopUp;
	public DeathMenuState deathMenuStateScript;
	private float timeCounter;
	public int totalGiftChips = 5;
	private float coinIncrementInterval = 0.25f;
	private int rewardChipCounter;
	public ParticleSystem coinClaimAfterVideo;
	private bool videoWatchedSuccessfully;
	public AudioSource scoreBoard;
	public AudioClip chipCollectSound;
	public AchievementScript achievement;
	public string adAvailable;

	void Start() {
		VungleAndroid.init("YOUR_VUNGLE_APP_ID");
		adAvailable = "NULL";
	}

	
	void Update() {
		if(videoWatchedSuccessfully) {
			timeCounter += Time.deltaTime;
			// The timer resets only when a chip is awarded. For example, with a 0.25 s interval
			// and 5 gift chips, the chips arrive over about 1.25 seconds.
			if(timeCounter > coinIncrementInterval) {
				rewardChipCounter++;	
				if(rewardChipCounter <= totalGiftChips) {
					Global.totalChips+=1;
					chips.text  = Global.totalChips.ToString();
					coinClaimAfterVideo.Play();
					scoreBoard.PlayOneShot(chipCollectSound);
					timeCounter = 0;
					// This runs when the last gift chip is awarded: it triggers the chip
					// achievement check and records the gift size in Global.inGameChips.
					if(rewardChipCounter == totalGiftChips) {
						achievement.CheckTotalChipsAchievementComplete();
						Global.inGameChips = totalGiftChips;
					}
				}
			}
		}
	}

	public void OnClickOkButton() {
		watchVideoText.SetActive(true);
		watchVideoButton.SetActive(true);
		okButton.SetActive(false);
		videoCompleteText.SetActive(false);
		congratsText.SetActive(false);
		videoPopUp.SetActive(false);
		// The counter is cleared before the flag is set, so each OK press restarts the award
		// sequence at zero.
		rewardChipCounter = 0;
		videoWatchedSuccessfully = true;
	}

	public void displayAd() {
		watchVideoText.SetActive(false);
		watchVideoButton.SetActive(false);
		Vungle.playAd (true, "user-tag");
	}

	#region Sample listener code

	// Listen to events coming from the Native Plugin
	void OnEnable()
	{
		// Listen to all impression-related events
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
	}

	
	void OnDisable()
	{
		// Remove all event handlers
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdEndedEvent -= onAdEndedEvent;
		Vungle.onAdViewedEvent -= onAdViewedEvent;
		Vungle.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;

	}

	void onAdStartedEvent() {
	}

	void onAdEndedEvent() {
	}

	void onAdViewedEvent(double watched, double length) {
		// This is an exact double comparison, so a view even slightly short of the full length
		// takes the else branch and closes the popup without any reward UI.
		if(watched == length)
		{
			congratsText.SetActive(true);
			videoCompleteText.SetActive(true);
			watchVideoText.SetActive(false);
			watchVideoButton.SetActive(false);
			okButton.SetActive(true);
		}
		else
		{
			videoPopUp.SetActive(false);
		}
	}

	void onCachedAdAvailableEvent() {
		// adAvailable starts as "NULL" from Start and changes here when a cached ad is reported;
		// nothing in this class sets it back.
		adAvailable = "Available";
	}
	#endregion
}
