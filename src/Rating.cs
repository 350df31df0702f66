/*
 * Decides when to show the rating popup from counters and flags in Global, then acts on the chosen
 * star count. Low scores open a feedback popup and high scores open the store page.
 * Global.ratingDone, once set by either path or by dismissing feedback, stops ratings() from
 * showing the popup again.
 */
using UnityEngine;

public class Rating : MonoBehaviour {
	
	public GameObject gameRatingsPopUp;
	public GameObject lessRatingPopUp;
	public GameObject [] stars;
	public GameObject [] disabledStars;
	public MainMenuState mainMenuScript;

	public void ratings()
	{
		// Plays are counted only once the launch count is at least 2.
		if(Global.numberOfGameLaunch>=2)
		{
			Global.numberOfGamesPlayed++;
		}
		// The first showing needs only a nonzero car ID, while later showings also need two
		// counted plays.
		if(!Global.isRatingShownFirstTime)
		{
			if(!Global.ratingDone && Global.playerCarID!=0)
			{
				gameRatingsPopUp.SetActive(true);
				Global.isRatingShownFirstTime=true;
			}
		}
		else
		{
			if(!Global.ratingDone && Global.numberOfGamesPlayed>=2 && Global.playerCarID!=0)
			{
				gameRatingsPopUp.SetActive(true);
			}
		}
	}
	public void disableRatingsPopUp()
	{
		gameRatingsPopUp.SetActive(false);
		Global.numberOfGamesPlayed=0;
		// Setting the launch count to 1 stops ratings() from counting plays until the count
		// reaches 2 again.
		Global.numberOfGameLaunch=1;
	}

	public void sendEmail()
	{
		var email = WWW.EscapeURL("support@nordenex.com");
		var url = string.Format("mailto:" + email + "?subject=Feedback: Bring Me Home&body=");
		Application.OpenURL(url);
		// Because this also sets ratingDone, sending feedback ends all future prompts.
		disableFeedbackPopUp();
	}

	public void disableRatingForever()
	{
		Global.ratingDone=true;
		disableFeedbackPopUp();
		gameRatingsPopUp.SetActive(false);
	}

	public void setRating()
	{
		// The star count comes from this object's name, so star buttons must be named "1" to "5",
		// or int.Parse throws.
		string starString=gameObject.name;
		// Assumes disabledStars holds at least five entries.
		for(int i=0;i<5;i++)
		{
			disabledStars [i].GetComponent<BoxCollider> ().enabled = false;
		}
		int starNo=int.Parse(starString);
		//set the stars that need to be enabled
		for(int i=0;i<starNo;i++)
		{
			stars[i].SetActive(true);
		}
		// For example, 3 stars shows the feedback popup after 0.5 seconds, and 4 stars opens the
		// store. Invoke looks these methods up by name string.
		if(starNo<=3){
			Invoke ("enableFeedbackPopUp", 0.5f);
		} else {
			Invoke ("GoToPlayStore", 0.5f);
			Global.flurryEventList.Add(EventName.Rate_Us_Rate_Us_On_GameOver_Start+","+ProductDetail_1.AFTER_GAMEOVER+","+ProductDetail_2.START+","+starNo+","+ProductDetail_4.CURRENT_SCORE+","+ProductDetail_5.HIGH_SCORE+","+CurrencyDelta.EMPTY+","+CurrencyBalance.EMPTY);
		}
	}

	public void enableFeedbackPopUp()
	{
		gameRatingsPopUp.SetActive (false);
		lessRatingPopUp.SetActive (true);
	}

	public void disableFeedbackPopUp()
	{
		lessRatingPopUp.SetActive (false);
		Global.ratingDone=true;
	}

	void GoToPlayStore()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.nordenex.bmh.test");
		disableRatingForever();
	}
}
