/*
 * Runs the rewarded video flow. displayVideoAd shows an incentivized ad and hides the prompt, and
 * the display listener raises a static completion flag. Update reshows the congratulations popup
 * while that flag is set. OnClickOkButton clears the flag, closes the popup and starts paying
 * chips one at a time into Global.totalChips. The static flag is the only link between the ad
 * callback and the per-frame Update.
 */
using UnityEngine;
using System;
using com.heyzap.sdk.ads;

public class HeyzapManager : MonoBehaviour {
	public UILabel chips;
	public GameObject watchVideoButton;
	public GameObject okButton;
	public GameObject congratsText;
	public GameObject videoCompleteText;
	public GameObject watchVideoText;
	public GameObject videoPopUp;
	private float timeCounter = 0;
	public int totalGiftChips = 5;
	private int rewardChipCounter = 0;
	private float coinIncrementInterval = 0.25f;
	public ParticleSystem coinClaimAfterVideo;
	private bool videoWatchedSuccessfully = false;
	public AudioSource scoreBoard;
	public AudioClip chipCollectSound;
	public static bool incentVideoAdCompleted = false;
	public AchievementScript achievement;
	/// <summary>
	/// Only the complete and incomplete results act; they set or clear the flag that Update reads.
	/// </summary>
	private HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
		if (adState.Equals ("show")) {
		}
		if (adState.Equals ("hide")) {
		}
		if (adState.Equals ("click")) {
		}
		if (adState.Equals ("failed")) {
		}
		if (adState.Equals ("available")) {
		}
		if (adState.Equals ("fetch_failed")) {
		}
		if (adState.Equals ("incentivized_result_complete")) {
			incentVideoAdCompleted = true;
		}
		if (adState.Equals ("incentivized_result_incomplete")) {
			incentVideoAdCompleted = false;
		}
	};
	private static com.heyzap.sdk.ads.HZIncentivizedAd.AdDisplayListener nl;
	void Start() {
		// The ad SDK is started only when this runs in the main menu state, with automatic
		// fetching turned off; the listener is registered every time.
		if (Global.CurrentSateId.ID == StateID.MainMenu) {
			HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
		}
		HZIncentivizedAd.setDisplayListener (listener);
		// Cleared so the popup stays closed until a new complete result arrives.
		incentVideoAdCompleted = false;
	}
	void Update() {		
		if (videoWatchedSuccessfully) {
			this.timeCounter += Time.deltaTime;
			
			// A chip is paid each time more than 0.25 s has built up. With totalGiftChips at 5
			// that is five chips over about 1.25 s, then the chips achievement is checked and 5 is
			// stored in Global.inGameChips. Past the cap the counter keeps rising but nothing more
			// is paid.
			if (timeCounter > coinIncrementInterval) {
				rewardChipCounter++;
				
				if (rewardChipCounter <= totalGiftChips) {
					Global.totalChips++;
					chips.text = Global.totalChips.ToString ();
					coinClaimAfterVideo.Play ();
					scoreBoard.PlayOneShot(chipCollectSound);
					this.timeCounter = 0;
					
					if (rewardChipCounter == totalGiftChips) {
						achievement.CheckTotalChipsAchievementComplete ();
						Global.inGameChips = totalGiftChips;
					}
				}
			}
		}
		// Reshows the popup each frame until OnClickOkButton clears the flag.
		if (incentVideoAdCompleted) {
			watchedVideoComplete ();
		}
	}
	public void OnClickOkButton() {
		incentVideoAdCompleted = false;
		watchVideoText.SetActive (true);
		watchVideoButton.SetActive (true);
		okButton.SetActive(false);
		videoCompleteText.SetActive(false);
		congratsText.SetActive(false);
		videoPopUp.SetActive(false);
		// Resetting the counter starts a fresh payout, so each press pays another totalGiftChips
		// chips.
		rewardChipCounter = 0;
		videoWatchedSuccessfully = true;
		Global.inGameChips = 5;
		Global.flurryEventList.Add (EventName.Get_GC_Chip_VidAd_Complete + "," +
		                                                ProductDetail_1.VIDEO_ADS + "," +
		                                                ProductDetail_2.COMPLETE + "," +
		                                                ProductDetail_3.EMPTY + "," +
		                                                ProductDetail_4.EMPTY + "," +
		                                                ProductDetail_5.EMPTY + "," +
		                                                CurrencyDelta.AMOUNT + "," +
		                                                CurrencyBalance.BALANCE_CURRENCY);
	}
	
	public void displayVideoAd() {
		// Shows the ad under the default tag; its result comes back only through the listener.
		HZIncentivizedAd.show ("default");
		watchVideoText.SetActive (false);
		watchVideoButton.SetActive (false);
		videoPopUp.SetActive(false);
		Global.flurryEventList.Add (EventName.Get_GC_Chip_VidAd_Start + "," +
		                                                ProductDetail_1.VIDEO_ADS + "," +
		                                                ProductDetail_2.START + "," +
		                                                ProductDetail_3.EMPTY + "," +
		                                                ProductDetail_4.EMPTY + "," +
		                                                ProductDetail_5.EMPTY + "," +
		                                                CurrencyDelta.EMPTY + "," +
		                                                CurrencyBalance.EMPTY);
	}
	public void watchedVideoComplete() {
		videoPopUp.SetActive(true);
		congratsText.SetActive (true);
		videoCompleteText.SetActive (true);
		watchVideoText.SetActive (false);
		watchVideoButton.SetActive (false);
		okButton.SetActive (true);
	}
	public void watchedVideoUnsuccessful() {
		videoPopUp.SetActive (false);
	}
}
