/*
 * Checks settings, sharing, leaderboard, achievements, rating, ads, analytics and a few small
 * utility paths by driving GameSession and then reading Engine.log, PlayerPrefs and static Global
 * and plug-in fields. Logged looks for a substring in any Engine.log line, so platform calls with
 * no visible effect (intents, URLs, ad fetches, alarms) are checked through the text they log.
 * Several tests seed prefs through the Returning callback before the game reads them, such as
 * popUpSequence and numberOfGameplaySessions for the ad step or playerCarID for the rating pop-up.
 * Static flags such as FB.cancelLogin and Vungle.viewedFraction are set around a single action and
 * put back right after, so later steps see the default again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Settings, share, leaderboard and achievements, rating, ads, analytics and the small jobs.</summary>
public class ServicesTests
{
	/// <summary>
	/// This is a substring match over every log line, so a short text also matches any longer line
	/// that contains it.
	/// </summary>
	static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }

	[Fact]
	public void TheSoundAndMusicSwitchesAreKeptAndSetTheVolumes()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Turning sound off stores isSoundOn as false and mutes source 0 but leaves source 1
			// at full volume, while the music switch mutes source 32. The two switches therefore
			// drive different entries of the same array.
			g.Do("click settingsButton", "click soundSwitch", "wait 0.5");
			AudioSource[] sources = SceneKit.Find<AudioManager>().individualAudioSources;
			Assert.False(PlayerPrefsX.GetBool("isSoundOn", true));
			Assert.Equal(0f, sources[0].volume);
			Assert.Equal(1f, sources[1].volume);
			g.Do("click musicSwitch", "wait 0.5");
			Assert.Equal(0f, sources[32].volume);
			g.Do("key Escape");
			Assert.Contains("state: MainMenu", g.Look());
			// With music off, the manager's main Source is not playing once the run has ended.
			g.DieOnTheRoad();
			Assert.False(SceneKit.Find<AudioManager>().Source.isPlaying);
			// After a relaunch the saved off state puts the sound knob at x -47. Turning sound
			// back on does not bring music back, because music is still off from the earlier
			// launch.
			g.Relaunch().ToMenu().Do("click settingsButton");
			Assert.Equal(-47f, GameSession.Find("soundSwitch").transform.localPosition.x);
			g.Do("click soundSwitch", "wait 0.5");
			Assert.True(Global.isSoundOn);
			Assert.False(Global.isMusicOn);
		}
	}

	[Fact]
	public void FacebookLogInAndOutSwapTheButtonsAndOfflineShowsThePopUp()
	{
		using (GameSession g = GameSession.Returning())
		{
			g.Do("click settingsButton", "click fbLogInButton");
			Assert.Contains("settingMenu/fbLogOutButton", g.Look());
			g.Do("click fbLogOutButton");
			Assert.Contains("settingMenu/fbLogInButton", g.Look());
			// cancelLogin makes the next login fail, so the login button stays. It is reset right
			// after so later clicks log in normally.
			FB.cancelLogin = true;
			g.Do("click fbLogInButton");
			FB.cancelLogin = false;
			Assert.Contains("settingMenu/fbLogInButton", g.Look());
			// With the network off, the pop-up replaces the login button until its OK button
			// closes it.
			g.Do("net off", "click fbLogInButton");
			Assert.Contains("noInternetConnectionPopUP", g.Look());
			Assert.DoesNotContain("fbLogInButton", g.Look());
			g.Do("click SettingsOkButton");
			Assert.DoesNotContain("noInternetConnectionPopUP", g.Look());
			Assert.Contains("settingMenu/fbLogInButton", g.Look());
		}
	}

	[Fact]
	public void TheMainMenuSharesTheTopScoreAndTheDeathMenuThisRunWithItsPicture()
	{
		// The best score is seeded at 12. The menu share uses only that best score, while the
		// death menu share below quotes this run's 2 alongside it.
		using (GameSession g = GameSession.Returning(() => PlayerPrefs.SetInt("totalMove", 12)))
		{
			g.Do("click ShareButton");
			Assert.True(Logged("putExtra(EXTRA_TEXT, My top score in Bring Me Home is 12."));
			Assert.Contains("state: IntentShare", g.Look());
			g.Do("key Escape");
			Assert.Contains("state: MainMenu", g.Look());

			g.DieOnTheRoad();
			g.Do("click DeathShareButton", "wait 0.1");
			Assert.Contains("polaroidScreenShot", g.Look());
			// Assert.Same requires the card to show the very texture object held in
			// Global.screenImage, not a copy.
			Assert.Same(Global.screenImage, GameSession.Find<UITexture>("screenshotTexture").mainTexture);
			// The card's flash holds the death menu's buttons until it flies to the corner.
			g.Do("wait 1");
			// Run reports the refused tap as text instead of failing, so the replay button can be
			// shown to ignore taps while the card is still flashing.
			Assert.Contains("does not take taps", g.player.Run("click deathMenuReplayButton"));
			g.Do("wait 1");
			// By about two seconds the share text has been sent and Screenshot.png has been
			// written into the session's directory.
			Assert.True(Logged("putExtra(EXTRA_TEXT, I just scored 2 in Bring Me Home. My top score is 12."));
			Assert.True(Logged("new java.io.File(" + g.dir + "/Screenshot.png)"));
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(g.dir, "Screenshot.png")).Take(4));
			// Each app button logs its own target package about two seconds after the click.
			g.Do("click whatsAppButton", "wait 2.1");
			Assert.True(Logged("setPackage(com.whatsapp)"));
			g.Do("click FacebookAppButton", "wait 2.1");
			Assert.True(Logged("setPackage(com.facebook.katana)"));
			// Reopening the card and pressing Escape closes it without sharing.
			g.Do("click DeathShareButton", "wait 1", "key Escape");
			Assert.DoesNotContain("polaroidScreenShot", g.Look());
			g.Do("click deathMenuReplayButton");
		}
	}

	[Fact]
	public void FacebookPostsTheFeedFromTheMenuAndThePhotoFromTheDeathMenu()
	{
		using (GameSession g = GameSession.Returning())
		{
			// From the main menu the share posts a feed and queues its event. From the death menu,
			// confirming with Yay posts a photo and shows a confirmation label.
			g.Do("click FbShareButton");
			Assert.True(Logged("[Facebook] Feed"));
			Assert.Contains(Global.flurryEventList, e => e.StartsWith(EventName.FB_Share_Shared_Main_Screen));
			g.DieOnTheRoad();
			g.Do("click FbShareButton", "click YayButton");
			Assert.True(Logged("[Facebook] API POST me/photos"));
			Assert.Contains("label screenshotConfirmationLabel: Successfully shared on Facebook", g.Look());
			g.Do("net off", "click FbShareButton");
			Assert.Contains("noInternetConnectionPopUp", g.Look());
		}
	}

	[Fact]
	public void ANewCarFromTheGachaSharesItsPicture()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Dragging Grid by 720 moves to the gacha page; the lever pull, the 6 s wait for the
			// prize, and then the share button follow.
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "drag lever 0 -100", "wait 6", "click intentShareButton");
			Assert.True(File.Exists(Path.Combine(g.dir, "CarScreen.png")));
			// The shared text uses the prize car's name with underscores turned into spaces.
			Assert.True(Logged("I just unlocked " + Global.carName[Global.playerCarID].Replace('_', ' ')));
		}
	}

	[Fact]
	public void TheLeaderboardSignsInShowsTheBestAndAchievementsAreReported()
	{
		// The best score is seeded at 7, and the first gacha pull is marked as already used so
		// that pulls cost chips.
		using (GameSession g = GameSession.Returning(() => { PlayerPrefs.SetInt("totalMove", 7); PlayerPrefsX.SetBool("isGachaFirstTime", false); }))
		{
			// The first click signs in within the 3 s wait, and the second click shows the board
			// holding 7.
			g.Do("click LeaderboardButton", "wait 3");
			Assert.True(Social.localUser.authenticated);
			g.Do("click LeaderboardButton");
			Assert.True(Logged("leaderboard YOUR_TOP_SCORE_LEADERBOARD_ID: local_player 7"));
			// Key C on car select gives 1000 chips, and one paid pull at 50 leaves 950.
			// Achievement 9 is then saved in prefs and reported at progress 100.
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "key C", "drag lever 0 -100");
			Assert.Equal(950, Global.totalChips);
			Assert.True(PlayerPrefsX.GetBoolArray("achievementCompleteList")[9]);
			Assert.True(Logged("ReportProgress YOUR_ACHIEVEMENT_ID_9 100"));
			Assert.DoesNotContain("achievementPopup", g.Look());
		}
		// With the network off from launch, the leaderboard button shows the pop-up and the user
		// stays signed out.
		using (GameSession g = GameSession.Returning(offline: true))
		{
			g.Do("click LeaderboardButton");
			Assert.Contains("noInternetConnectionPopUp", g.Look());
			Assert.False(Social.localUser.authenticated);
		}
	}

	[Fact]
	public void AchievementPopUpsShowOneAfterTheOtherAndOnlyOnce()
	{
		using (GameSession g = GameSession.Returning(() => PlayerPrefsX.SetBool("isGachaFirstTime", false)))
		{
			// One paid pull completes two achievements at once. Their pop-ups are shown one at a
			// time about three seconds apart, with 8 first and then 9.
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "key C", "drag lever 0 -100");
			Assert.Contains("label captionText: Start up", g.Look());
			Assert.Contains(Global.flurryEventList, e => e.StartsWith(EventName.Gameplay_Achievement_Complete + ",8,"));
			g.Do("wait 3.1");
			Assert.Contains("label captionText: Corporate", g.Look());
			Assert.Contains("label descriptionText: Make 500 chips total", g.Look());
			g.Do("wait 3.1");
			Assert.DoesNotContain("achievementPopup", g.Look());
			// Checking the chip total again after achievement 9 is complete does not queue its
			// event a second time.
			SceneKit.Find<AchievementScript>().CheckTotalChipsAchievementComplete();
			Assert.Equal(1, Global.flurryEventList.Count(e => e.StartsWith(EventName.Gameplay_Achievement_Complete + ",9,")));
		}
	}

	[Fact]
	public void TheRatingPopUpWaitsForAnotherCarAndEndsOnceDone()
	{
		using (GameSession g = GameSession.Returning())
		{
			// With the default car no rating pop-up appears after a death, while car 5 brings it
			// up.
			g.DieOnTheRoad();
			Assert.DoesNotContain("gameRatingsPopUp", g.Look());
		}
		using (GameSession g = GameSession.Returning(() => PlayerPrefs.SetInt("playerCarID", 5)))
		{
			g.DieOnTheRoad();
			Assert.Contains("gameRatingsPopUp", g.Look());
			// The control named 4 opens the store listing and marks rating as done. After that,
			// five games played still bring no pop-up.
			g.Do("click 4", "wait 0.6");
			Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.nordenex.bmh.test"));
			Assert.True(Global.ratingDone);
			g.Do("click deathMenuReplayButton", "wait 1");
			Global.numberOfGamesPlayed = 5;
			g.DieOnTheRoad();
			Assert.DoesNotContain("gameRatingsPopUp", g.Look());
		}
	}

	[Fact]
	public void LowStarsOpenFeedbackMailAndClosingRestartsTheWait()
	{
		using (GameSession g = GameSession.Returning(() => PlayerPrefs.SetInt("playerCarID", 5)))
		{
			g.DieOnTheRoad();
			// Closing the pop-up resets the games-played count to 0 and leaves ratingDone false,
			// so the wait starts over.
			g.Do("click RatingCloseButton");
			Assert.Equal(0, Global.numberOfGamesPlayed);
			Assert.Equal(1, Global.numberOfGameLaunch);
			Assert.False(Global.ratingDone);
			// With 0 games played the pop-up stays hidden, while with 2 it shows again.
			SceneKit.Find<DeathMenuState>().enableRatingPopUp();
			Assert.DoesNotContain("gameRatingsPopUp", g.Look());
			Global.numberOfGamesPlayed = 2;
			SceneKit.Find<DeathMenuState>().enableRatingPopUp();
			// The control named 2 leads to the low-rating pop-up, whose mail button opens a
			// feedback mailto link and also marks rating as done.
			g.Do("click 2", "wait 0.6");
			Assert.Contains("lessRatingPopUp", g.Look());
			g.Do("click SendMailButton");
			Assert.True(Logged("OpenURL mailto:support%40nordenex.com?subject=Feedback: Bring Me Home"));
			Assert.True(Global.ratingDone);
		}
	}

	[Fact]
	public void RunsThatReachTheAdStepFetchAndTheDeathMenuOffersTheVideo()
	{
		// With popUpSequence at 3, starting a run fetches both the incentivized and the
		// interstitial ad.
		using (GameSession g = GameSession.Returning(() => { PlayerPrefs.SetInt("popUpSequence", 3); }))
		{
			g.Do("click playButton", "wait 0.1");
			Assert.True(Logged("[Heyzap] fetch incentivized"));
			Assert.True(Logged("[Heyzap] fetch interstitial"));
		}
		using (GameSession g = GameSession.Returning(() => { PlayerPrefs.SetInt("popUpSequence", 2); PlayerPrefs.SetInt("numberOfGameplaySessions", 7); }))
		{
			// An incentivized ad fetched before the death makes the death menu offer the video.
			// Watching it and pressing OK pays 5 chips after 1.5 s and uses up the ad.
			HZIncentivizedAd.fetch();
			g.DieOnTheRoad();
			Assert.Contains("playVideoPopUp/watchVideoButton", g.Look());
			g.Do("click watchVideoButton", "wait 0.1");
			Assert.Contains("playVideoPopUp/okButton", g.Look());
			g.Do("click okButton", "wait 1.5");
			Assert.Equal(5, Global.totalChips);
			Assert.False(HZIncentivizedAd.isAvailable());
		}
	}

	[Fact]
	public void WithNoVideoTheDeathMenuShowsAnInterstitialOrThePicture()
	{
		using (GameSession g = GameSession.Returning(() => { PlayerPrefs.SetInt("popUpSequence", 2); PlayerPrefs.SetInt("numberOfGameplaySessions", 7); }))
		{
			// A fetched interstitial is shown at death, and the other interstitial held by
			// GoogleAdCall is loaded by then as well.
			HZInterstitialAd.fetch();
			g.DieOnTheRoad();
			Assert.True(Logged("show interstitial: show"));
			Assert.True(SceneKit.Find<GoogleAdCall>().interstitial.IsLoaded());
		}
		using (GameSession g = GameSession.Returning(() => { PlayerPrefs.SetInt("popUpSequence", 2); PlayerPrefs.SetInt("numberOfGameplaySessions", 7); }))
		{
			// With nothing fetched, the same death shows the picture card instead.
			g.DieOnTheRoad();
			Assert.Contains("polaroidScreenShot", g.Look());
		}
	}

	[Fact]
	public void VunglePaysAFullyWatchedVideoAndTheWindowsHooksRaiseTheirEvents()
	{
		using (GameSession g = GameSession.Returning())
		{
			// The "call" command runs a method on the named component. A full view shows the OK
			// button, and OK pays 5 chips after 1.5 s.
			g.Do("call VungleAdCall displayAd");
			Assert.True(GameSession.Find("vungleOkButton").activeSelf);
			g.Do("call VungleAdCall OnClickOkButton", "wait 1.5");
			Assert.Equal(5, Global.totalChips);
			// A half-watched view leaves the OK button hidden, and viewedFraction is put back to 1
			// right away.
			Vungle.viewedFraction = 0.5;
			g.Do("call VungleAdCall displayAd");
			Vungle.viewedFraction = 1;
			Assert.False(GameSession.Find("vungleOkButton").activeSelf);
		}
		string raised = "";
		// Handlers run in the order the events are raised, request first and then url, so the
		// string reads "request url".
		WindowsAd.RequestInterstitialAdOn += (s, e) => raised += "request ";
		WindowsAd.OpenUrlHandle += (s, e) => raised += s;
		WindowsAd.RequestIntersitialAd();
		WindowsAd.FireOpenUrl("url");
		Assert.Equal("request url", raised);
	}

	[Fact]
	public void ASecondVungleVideoPaysItsChipsToo()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Each display and OK pair pays its own 5 chips, for 10 in total.
			g.Do("call VungleAdCall displayAd", "call VungleAdCall OnClickOkButton", "wait 1.5");
			g.Do("call VungleAdCall displayAd", "call VungleAdCall OnClickOkButton", "wait 1.5");
			Assert.Equal(10, Global.totalChips);
		}
	}

	[Fact]
	public void QueuedEventsAreSentOnGameOverPauseAndTheExitPrompt()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Launch starts exactly one analytics session and sets the user ID to
			// FlurryClass.Md5Sum of the device identifier.
			Assert.Equal(1, Engine.log.Count(l => l.StartsWith("[Flurry] onStartSession")));
			Assert.Contains(Engine.log, l => l == "[Flurry] setUserID " + FlurryClass.Md5Sum(SystemInfo.deviceUniqueIdentifier));
			// Opening the exit prompt sends the queued events, so the session start event is
			// logged and the queue is left empty.
			g.Do("key Escape");
			Assert.Contains("exitMenu", g.Look());
			Assert.Contains(FlurryAndroid.loggedEvents, e => e.name == EventName.Game_Load_Session_Start);
			Assert.Empty(Global.flurryEventList);
			g.Do("key Escape");
			g.DieOnTheRoad();
			// The game over event carries the death type under product_detail_5.
			Assert.Contains(FlurryAndroid.loggedEvents, e => e.name == EventName.Gameplay_Gameplay_Over && e.parameters.Contains(new System.Collections.Generic.KeyValuePair<string, string>("product_detail_5", "CollisionDeath")));
			// A replay followed by an app pause sends the restart event, and the session is still
			// started only once.
			g.Do("click deathMenuReplayButton", "wait 1", "pause on");
			Assert.Contains(FlurryAndroid.loggedEvents, e => e.name == EventName.Gameplay_Gameplay_Restart);
			Assert.Equal(1, Engine.log.Count(l => l.StartsWith("[Flurry] onStartSession")));
		}
	}

	[Fact]
	public void EscapeTogglesTheExitPromptAndTheTickQuits()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Escape opens the exit prompt in place of the menu buttons. The cross button or a
			// second Escape closes it, and the tick button quits.
			g.Do("key Escape");
			Assert.Contains("exitMenu/TickButton", g.Look());
			Assert.DoesNotContain("mainMenu/playButton", g.Look());
			g.Do("click CrossButton");
			Assert.DoesNotContain("exitMenu", g.Look());
			g.Do("key Escape", "key Escape");
			Assert.DoesNotContain("exitMenu", g.Look());
			g.Do("key Escape", "click TickButton");
			Assert.True(g.player.quit);
			Assert.True(Logged("[Application] Quit"));
		}
	}

	[Fact]
	public void TheSmallJobsFpsPrinterNoticeAndTheKeys()
	{
		// The printer timer is seeded as running with an end time one hour ahead.
		using (GameSession g = GameSession.Returning(() => { PlayerPrefsX.SetBool("isTimerStart", true); PlayerPrefs.SetString("printerTimeSet", DateTime.Now.AddHours(1).ToString()); }))
		{
			g.Do("wait 1.1");
			Assert.Contains("gui: 51", g.Look());
			g.Do("click playButton", "wait 1");
			// While the timer runs, play shows no printer notice. Moving the end time one second
			// into the past brings the notice up within 0.1 s and sets isTimerFinish.
			Assert.DoesNotContain("inGamePlayPrinterNotification", g.Look());
			Global.printerTimeSet = DateTime.Now.AddSeconds(-1).ToString();
			g.Do("wait 0.1");
			Assert.Contains("inGamePlayPrinterNotification", g.Look());
			Assert.True(Global.isTimerFinish);
		}
		using (GameSession g = GameSession.Returning())
		{
			// Key C does nothing on the main menu and sets 1000 chips on car select. Key R removes
			// the saved keys, including the chips and the tutorial flag.
			g.Do("key C");
			Assert.Equal(0, Global.totalChips);
			g.Do("click CarSelectButton", "key C");
			Assert.Equal(1000, Global.totalChips);
			g.Do("key R");
			Assert.False(PlayerPrefs.HasKey("totalChips"));
			Assert.False(PlayerPrefs.HasKey("isTutorial"));
		}
	}
}
