/*
 * Drives the game through GameSession with scripted commands (clicks, taps, swipes, keys, waits).
 * It checks the text snapshot returned by Look, together with the static Global, PlayerPrefs and
 * achievement fields. Each test opens its own session in a using block, so the session is disposed
 * when the test ends. Relaunch inside a session shows what survives a restart. RunTests covers
 * launch, movement, chips and the ways a run ends, and DeathMenuTests covers the death menu, pause
 * and the tutorial. Trained and Step give the movement tests a shared starting point and a shared
 * rhythm of moving and then waiting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start, a run from the main menu, chips, the deaths, the death menu, pause and the tutorial.</summary>
public class RunTests
{
	// A device that has finished the tutorial, starting on the plain track at z -1.
	static GameSession Trained()
	{
		// The one-second wait after the click lets the switch into play finish before the first
		// move is sent.
		GameSession g = GameSession.Returning();
		g.Do("click playButton", "wait 1");
		return g;
	}

	/// <summary>
	/// Sends the move `times` times, each followed by a wait of `wait` seconds, then takes a single
	/// snapshot after the last one. For example, Step(g, "tap", 4) sends four taps 0.3 s apart and
	/// only the final position is checked.
	/// </summary>
	static string Step(GameSession g, string move, int times = 1, float wait = 0.3f)
	{
		for (int i = 0; i < times; i++) g.Do(move, "wait " + wait);
		return g.Look();
	}

	/// <summary>
	/// Max throws on an empty sequence, so at least one live object must carry the tag when this is
	/// called.
	/// </summary>
	static float Farthest(string tag) { return GameObject.FindGameObjectsWithTag(tag).Max(o => o.transform.position.z); }

	[Fact]
	public void TheSplashesLeadToTheMenuWithTheOnboardingButtonOnlyOnTheFirstLaunch()
	{
		// A session built with no prefs is a first launch, and its two splash scenes appear in
		// order about three seconds apart.
		using (GameSession g = new GameSession())
		{
			Assert.Contains("scene: MelrinixSplashScene", g.Look());
			g.player.Wait(3.1f);
			Assert.Contains("scene: SplashScene", g.Look());
			string look = g.ToMenu().Look();
			Assert.Contains("mainMenuBg/onboardPlayButton", look);
			Assert.DoesNotContain("mainMenu/playButton", look);
			// The first launch also stores unlockedCars with slot 0 set, which is the car every
			// later session starts with.
			Assert.True(PlayerPrefsX.GetBoolArray("unlockedCars")[0]);
			// Relaunch keeps the stored prefs, so the second menu swaps the onboarding button for
			// the plain play button.
			look = g.Relaunch().ToMenu().Look();
			Assert.Contains("mainMenu/playButton", look);
			Assert.DoesNotContain("onboardPlayButton", look);
		}
	}

	[Fact]
	public void MovesFollowTheGridAndAreBlockedByBuildingsAndTheLaneLimit()
	{
		using (GameSession g = new GameSession().ToMenu())
		{
			g.Do("click onboardPlayButton", "wait 1");
			Assert.Contains("state: GamePlay", g.Look());
			// The tap moves the car to z -8, and DownArrow then leaves it in place while the hop
			// count stays at the tap's single hop.
			Assert.Contains("player: (0.0, 0.2, -8.0)", Step(g, "tap"));
			string look = Step(g, "key DownArrow");
			Assert.Contains("player: (0.0, 0.2, -8.0)", look);
			Assert.Contains("label hops: 1", look);
			// A right swipe lowers x by one, so the lanes run opposite to the swipe direction.
			Assert.Contains("player: (-1.0, 0.2, -8.0)", Step(g, "swipe right"));
			// The limit holds once the car is past it: x + 0.02 <= -4.
			Assert.Contains("player: (-5.0, 0.2, -8.0)", Step(g, "key RightArrow", 5, 1f));
			// Once the car is past the lane limit at x -5, a left swipe can still bring it back in
			// by one step.
			Assert.Contains("player: (-4.0, 0.2, -8.0)", Step(g, "swipe left"));
			// A down swipe counts as a hop (2), but the up swipe that follows does not raise the
			// count.
			Assert.Contains("label hops: 2", Step(g, "swipe down"));
			Assert.Contains("label hops: 2", Step(g, "swipe up"));
		}
	}

	[Fact]
	public void ATreeStraightAheadOnThePlainTrackRefusesTheMove()
	{
		// A run started from car select has a tree on its first row, in the car's lane.
		using (GameSession g = GameSession.Returning())
		{
			// Picking car 0 in car select and playing it starts the plain track with a tree at the
			// origin.
			g.Do("click CarSelectButton", "wait 1", "click 0", "click carPlayButton", "wait 3");
			Assert.Contains("obstacle tree_06 (0.0, 0.0, 0.0)", g.Look());
			// Both taps are refused, so the car stays at z -1 and no move is counted.
			string look = Step(g, "tap", 2);
			Assert.Contains("player: (0.0, 0.2, -1.0)", look);
			Assert.Contains("moves: 0", look);
		}
	}

	[Fact]
	public void TheCameraFollowsForwardAndMoreStripsLoad()
	{
		using (GameSession g = Trained())
		{
			float strips = Farthest("Strips");
			float camera = Camera.main.transform.position.z;
			// Twelve taps 0.6 s apart, then 2 s for the camera to catch up; the camera must have
			// moved more than 5 units and a strip must exist beyond the earlier farthest one.
			Step(g, "tap", 12, 0.6f);
			g.Do("wait 2");
			Assert.True(Camera.main.transform.position.z > camera + 5);
			Assert.True(Farthest("Strips") > strips);
		}
	}

	[Fact]
	public void AChipRaisesTheChipsAndCar23EarnsFive()
	{
		using (GameSession g = new GameSession().ToMenu())
		{
			// On the onboarding route, a tap and a right swipe put the car in line with a chip
			// that four more taps reach.
			g.Do("click onboardPlayButton", "wait 1", "tap", "wait 0.3", "swipe right", "wait 0.3");
			Assert.Contains("label chips: 1", Step(g, "tap", 4));
			Assert.Equal(1, Global.totalChips);
		}
		// The same route with playerCarID 23 stored before launch earns 5 chips for the one pickup
		// instead of 1.
		using (GameSession g = GameSession.WithPrefs(() => PlayerPrefs.SetInt("playerCarID", 23)).ToMenu())
		{
			g.Do("click onboardPlayButton", "wait 1", "tap", "wait 0.3", "swipe right", "wait 0.3");
			Assert.Contains("label chips: 5", Step(g, "tap", 4));
		}
	}

	[Fact]
	public void ACarOnTheRoadEndsTheRunInTheDeathMenu()
	{
		using (GameSession g = Trained())
		{
			Step(g, "tap", 2);
			// Polls once a second for up to 30 seconds and stops as soon as isGameStart turns
			// false, which is when the run has ended.
			for (int i = 0; i < 30 && Global.isGameStart; i++) g.Do("wait 1");
			Assert.Equal("CollisionDeath", Global.DeathType);
			// Right after the crash the state is still GamePlay; the death menu appears only after
			// about another second.
			Assert.Contains("state: GamePlay", g.Look());
			g.Do("wait 1.1");
			Assert.Contains("state: DeathMenu", g.Look());
		}
	}

	[Fact]
	public void WaterWithoutAPodSinksTheCar()
	{
		using (GameSession g = Trained())
		{
			Step(g, "tap", 4);
			// Four taps from the trained start reach z 3 with the run still alive, and the left
			// swipe there moves onto water.
			Assert.Contains("player: (0.0, 0.2, 3.0)", g.Look());
			Assert.True(Global.isGameStart);
			Step(g, "swipe left");
			Assert.Equal("SuctionDeath", Global.DeathType);
			g.Do("wait 1.1");
			Assert.Contains("state: DeathMenu", g.Look());
		}
	}

	[Fact]
	public void BackingAwayFasterThanTheCameraDropsTheCar()
	{
		using (GameSession g = Trained())
		{
			Step(g, "tap", 3);
			g.Do("wait 3");
			// After the camera has moved ahead for 3 s, five quick up swipes move backward. Any of
			// the three death types counts, because the one that fires depends on timing.
			for (int i = 0; i < 5; i++) g.Do("swipe up", "wait 0.1");
			g.Do("wait 1");
			Assert.Contains(Global.DeathType, new[] { "CameraDeath", "CameraSuction", "SuctionDeath" });
			g.Do("wait 1.1");
			Assert.Contains("state: DeathMenu", g.Look());
		}
	}

	[Fact]
	public void ACarWithoutAnAnimatorStillMovesAndDies()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Removes the Animator from the first car's object before play, so moving and dying
			// must work without it.
			Object.Destroy(GameSession.Find<Animator>(Global.carName[0]));
			g.Do("click playButton", "wait 1");
			Assert.Contains("player: (0.0, 0.2, 1.0)", Step(g, "tap", 2));
			Assert.Contains("player: (-1.0, 0.2, 1.0)", Step(g, "swipe right"));
			g.Do("wait 3");
			for (int i = 0; i < 5; i++) g.Do("swipe up", "wait 0.1");
			g.Do("wait 2.1");
			Assert.Contains("state: DeathMenu", g.Look());
		}
	}
}

public class DeathMenuTests
{
	[Fact]
	public void TheBestIsKeptReportedAndShownWithThisRunsPopUp()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Signs into the leaderboard first, so the score reported at death can be read back.
			g.Do("click LeaderboardButton", "wait 3");
			g.DieOnTheRoad();
			string look = g.Look();
			Assert.Contains("label BestScore: BEST 2", look);
			Assert.Contains("label hops: 2", look);
			Assert.Contains("gachaMachinePopUp/TryMeButton", look);
			long reported = 0;
			// The callback keeps the highest value among the loaded scores, which must equal this
			// run's 2 hops.
			Social.LoadScores("YOUR_TOP_SCORE_LEADERBOARD_ID", scores => reported = scores.Max(s => s.value));
			Assert.Equal(2, reported);

			// The best score survives the relaunch. A second death with the same 2 hops keeps BEST
			// 2 and offers the printer pop-up instead of the gacha one.
			g.Relaunch().ToMenu();
			Assert.Equal(2, Global.totalMove);
			g.DieOnTheRoad();
			Assert.Contains("label BestScore: BEST 2", g.Look());
			Assert.Contains("printerPopUp/printerPopUpFreeChipsButton", g.Look());
			// The free chips button opens car select on the printer page, and Escape from there
			// comes back to the death menu.
			g.Do("click printerPopUpFreeChipsButton", "wait 0.1");
			Assert.Contains("page: PrinterPage (index -2)", g.Look());
			g.Do("key Escape");
			Assert.Contains("state: DeathMenu", g.Look());

			g.Do("click deathMenuReplayButton", "wait 1");
			Assert.Contains("state: GamePlay", g.Look());
			// Replay starts a fresh run at the trained start, z -1.
			Assert.Contains("player: (0.0, 0.2, -1.0)", g.Look());
		}
	}

	[Fact]
	public void PauseCountsDownBeforeResumingAndFivePausesUnlockTheAchievement()
	{
		using (GameSession g = GameSession.Returning())
		{
			g.Do("click playButton", "wait 1", "click pauseButton");
			Assert.Contains("(paused)", g.Look());
			Assert.Contains("pauseMenu/ResumeButton", g.Look());
			// Two frames after Resume the countdown shows 3, one second later 2, and about four
			// seconds in total clears the pause.
			g.Do("click ResumeButton", "frames 2");
			Assert.Contains("label pauseText: 3", g.Look());
			g.Do("wait 1");
			Assert.Contains("label pauseText: 2", g.Look());
			g.Do("wait 3");
			Assert.DoesNotContain("paused", g.Look());
			// During play, Escape pauses the game rather than opening the exit prompt, and a
			// second Escape resumes it with the same countdown.
			g.Do("key Escape");
			Assert.Contains("(paused)", g.Look());
			Assert.DoesNotContain("exitMenu", g.Look());
			g.Do("key Escape", "wait 4.1");
			Assert.DoesNotContain("paused", g.Look());
			// The achievement is still open after these pauses, and the next pause and resume
			// completes it and shows its caption.
			Assert.False(AchievementScript.achievementCompleteArray[26]);
			g.Do("click pauseButton", "click ResumeButton", "wait 4.1");
			Assert.True(AchievementScript.achievementCompleteArray[26]);
			Assert.Contains("Mad Hero", g.Look());

			// The pause menu's home button leaves the run for the main menu.
			g.Do("click pauseButton", "click pauseMenuHomeButton", "wait 1");
			Assert.Contains("state: MainMenu", g.Look());
		}
	}

	[Fact]
	public void TheTutorialShowsItsHintsAndCompletesOnce()
	{
		using (GameSession g = new GameSession().ToMenu())
		{
			g.Do("click onboardPlayButton", "wait 1");
			// The hints come in a fixed order (tap down, swipe right, swipe left, swipe back),
			// each shown after the move the previous one asked for.
			Assert.Contains("fingerSwipeObj/TapDownHint", g.Look());
			g.Do("tap", "wait 0.3");
			Assert.Contains("fingerSwipeObj/SwipeRightHint", g.Look());
			g.Do("swipe right", "wait 0.3", "tap", "wait 0.3");
			Assert.Contains("fingerSwipeObj/SwipeLeftHint", g.Look());
			g.Do("tap", "wait 0.3");
			Assert.Contains("fingerSwipeObj/SwipeBackHint", g.Look());
			// isTutorial stays false until four more taps finish the route. Finishing sets it,
			// completes achievement 28 and queues the completion event.
			Assert.False(Global.isTutorial);
			for (int i = 0; i < 4; i++) g.Do("tap", "wait 0.3");
			Assert.True(Global.isTutorial);
			Assert.True(AchievementScript.achievementCompleteArray[28]);
			Assert.Contains("label captionText: On my way!", g.Look());
			Assert.Contains(Global.flurryEventList, e => e.StartsWith("Gameplay - Tutorial - Complete"));

			// After a relaunch, play starts the plain track at z -1 with no hint object at all.
			g.Relaunch().ToMenu().Do("click playButton", "wait 1");
			Assert.Contains("player: (0.0, 0.2, -1.0)", g.Look());
			Assert.DoesNotContain("fingerSwipeObj", g.Look());
		}
	}
}
