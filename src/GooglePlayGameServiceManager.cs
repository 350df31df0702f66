/*
 * Links the game to Google Play Games through Unity's Social API, and starts the Flurry analytics
 * session once per run. LoginUser activates the Play Games platform and authenticates once,
 * guarded by a Global flag. On success it reports the top score after two seconds and replays
 * unlocked achievements one per frame. Each report or UI method does nothing unless the local user
 * is authenticated. Resuming from pause with a connection replays the achievements, and pausing
 * sends the queued Flurry events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GooglePlayGameServiceManager : MonoBehaviour
{
	#region LeaderboardData

	private string leaderboardTopScoreID = "YOUR_TOP_SCORE_LEADERBOARD_ID";
	private string leaderboardTotalChipsID = "YOUR_TOTAL_CHIPS_LEADERBOARD_ID";

	#endregion	LeaderboardData

#region Achievement

	public AchievementScript achievement;
#endregion Achievement

	/// <summary>
	/// Text from the last GetPlayerScore: the local user's formatted value, or "Not Loaded" when
	/// the board returned no entries.
	/// </summary>
	private string playerScore = "no score";

	void Start ()
	{
		// Global's fields are static, so the event list and the analytics flag outlive scene
		// reloads and the session starts once per run.
		if(Global.flurryEventList == null)
				Global.flurryEventList = new List<string>();
		
		if(!Global.isAnalyticInitialized)
		{
			FlurryClass.StartFlurrySession();
			
			if(Global.flurryEventList != null)
				Global.flurryEventList.Add(EventName.Game_Load_Session_Start + "," + ProductDetail_1.EMPTY + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
			
			Global.isAnalyticInitialized = true;
		}
	}

#region For PlayServices
	
	public void LoginUser ()
	{
		// Only Wi-Fi/LAN or mobile data continue; with no network the call returns without trying.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			PlayGamesPlatform.Activate();
			if(!Social.localUser.authenticated)
			{
				// The guard is set before the asynchronous callback and is not cleared on failure,
				// so later calls skip login until ShowSpecificLeaderboardUI clears it.
				if(Global.isGooglePlayAuthenticate == false)
				{
					Global.isGooglePlayAuthenticate = true;
					Social.localUser.Authenticate((bool success) => {
						if (success) {
							// Invoke finds the method by name, so renaming
							// AddTopScoreToLeaderboard stops this two-second delayed report.
							Invoke("AddTopScoreToLeaderboard",2f);
							StartCoroutine(AddAllAchievement());
						} else {
							Debug.Log ("Login Faild");
						}
					});

				}
			}
		}
	}
#region Score using Leaderboard
	
	void GetPlayerScore ()
	{
		if(Social.localUser.authenticated)
		{
			// LoadScores answers asynchronously; the scan copies the local user's stored best into
			// Global.totalMove, replacing the local value.
			Social.LoadScores(leaderboardTopScoreID, scores => {
				if (scores.Length > 0)
				{
					foreach (var s in scores)
					{
						if (s.userID == Social.localUser.id)
						{
							Global.totalMove = int.Parse(s.formattedValue);
							playerScore = s.formattedValue;
						}
					}
				}
				else
				{
					playerScore = "Not Loaded";
				}
			});        
		}
	}
	
	void OnGUI1()
	{
		if (GUI.Button(new Rect(10, 100, 200, 50), "Get User"))
			GetPlayerScore();
		
		GUI.Label(new Rect(10, 170, 200, 50), playerScore);
	}

	public void AddTopScoreToLeaderboard()
	{
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(Global.totalMove, leaderboardTopScoreID, (bool success) =>
			{
			});
		}
	}

	public void AddTotalChipsToLeaderboard()
	{
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(Global.totalChips, leaderboardTotalChipsID, (bool success) =>
			{
			});
		}
	}

#endregion Score using Leaderboard

#region Score using Achievement

	public void AddAchievement (string achievementID)
	{
		if(Social.localUser.authenticated)
		{
			Social.ReportProgress(achievementID, 100.0f,(bool success) => 
			{
			});
		}
	}
	
#endregion Score using Achievement

	public void ShowLeaderboardUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}
	
	public void  ShowSpecificLeaderboardUI()
	{
		if (Social.localUser.authenticated)
		{
			// The current score is sent first so that the board opened next includes it.
			AddTopScoreToLeaderboard();		
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardTopScoreID);
		}
		else
		{
			Global.isGooglePlayAuthenticate = false;
			LoginUser();
		}
	}
	
	public void ShowAchievementUI()
	{
		if(Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
		}
	}
	
	public void ShowCustomeAchievement()
	{
		
		Invoke("HideAchievementPopup",2.5f);
	}

	private void HideAchievementPopup()
	{}

	public IEnumerator AddAllAchievement()
	{
		// Index i pairs achievementCompleteArray with achievement.achievementID, so both must list
		// achievements in the same order; the frame wait spreads the reports out.
		for(int i = 0; i < AchievementScript.achievementCompleteArray.Length; i++)
		{
			if(AchievementScript.achievementCompleteArray[i])
			{
				AddAchievement(achievement.achievementID[i]);
			}
			yield return new WaitForEndOfFrame();
		}
	}

#endregion For PlayServices

#region for Connectivity

	public bool checkInternetConnection()
	{
		switch (Application.internetReachability)
		{
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
			
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
			
		default:
			return false;
		}
	}
	
#endregion for Connectivity

	/// <summary>
	/// Resuming replays achievements when online; pausing sends the queued Flurry events.
	/// </summary>
	void OnApplicationPause(bool ispause)
	{
		if(!ispause)
		{
			if (checkInternetConnection() == true)
			{
				StartCoroutine(AddAllAchievement());
			}
		}
		
		if(ispause)
		{
			FlurryClass.SendFlurryEvents();		
		}
	}

}
