/*
 * Exercises car select, in-app purchase, the gacha machine, the chip printer, the free gift and
 * the notifications scheduled on leaving, all through GameSession. Unlock and Away write
 * PlayerPrefs inside the Returning callback, before the game reads them, to set which of the 24
 * cars are owned and how long ago the free-gift timer was set. Car select pages are reached by
 * dragging Grid: each +720 lowers the page index by one, so from index 0 a drag of 720 reaches the
 * gacha page (-1) and 1440 the printer page (-2). Some tests reach private state by reflection, or
 * overwrite Global fields such as timer and printerTimeSet to skip the waiting.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Car select, buying a car, the gacha, the chip printer and the free gift.</summary>
public class ShopTests
{
	/// <summary>
	/// Builds the 24-slot owned list with car 0 always set, plus the given indices. Unlock(7), for
	/// example, gives "2/24 UNLOCKED", and an index outside 0–23 throws.
	/// </summary>
	static void Unlock(params int[] cars)
	{
		bool[] unlocked = new bool[24];
		unlocked[0] = true;
		foreach (int c in cars) unlocked[c] = true;
		PlayerPrefsX.SetBoolArray("unlockedCars", unlocked);
	}

	[Fact]
	public void CarSelectBrowsesThePagesShowsLocksAndPlaysAnUnlockedCar()
	{
		using (GameSession g = GameSession.Returning(() => Unlock(7)))
		{
			g.Do("click CarSelectButton", "wait 0.2");
			string look = g.Look();
			Assert.Contains("state: CarSelect", look);
			Assert.Contains("page: Bottom_carset_01 (index 0)", look);
			Assert.Contains("label unlockedCarsLabel: 2/24 UNLOCKED", look);
			Assert.Contains("labelPanel/carPlayButton", look);
			// A locked car shows its price and a buy button in place of the play button.
			g.Do("click 3", "wait 0.1");
			Assert.Contains("car shown: 3 Knock_Knock (locked)", g.Look());
			Assert.Contains("label currencyLabel: $1.99", g.Look());
			Assert.Contains("labelPanel/buyButton", g.Look());
			g.Do("drag Grid 1440 0");
			Assert.Contains("page: PrinterPage (index -2)", g.Look());
			g.Do("drag Grid -720 0");
			Assert.Contains("page: GachaPage (index -1)", g.Look());
			// From the gacha page (-1), a drag of -1440 moves up two pages to index 1, where car 7
			// sits.
			g.Do("drag Grid -1440 0", "click 7", "wait 0.1");
			Assert.Contains("page: Bottom_carset_02 (index 1)", g.Look());
			Assert.DoesNotContain("buyButton", g.Look());
			// Playing car 7 saves it as playerCarID and enables the photo filter for its run.
			g.Do("click carPlayButton", "wait 2");
			Assert.Contains("state: GamePlay", g.Look());
			Assert.Equal(7, PlayerPrefs.GetInt("playerCarID"));
			Assert.Contains("car: 7 Rango_Redhot  city: 5", g.Look());
			Assert.True(SceneKit.Find<CC_PhotoFilter>().enabled);
		}
	}

	[Fact]
	public void BackReturnsToWhereCarSelectWasOpened()
	{
		using (GameSession g = GameSession.Returning())
		{
			g.Do("click CarSelectButton", "wait 0.2", "key Escape");
			Assert.Contains("state: MainMenu", g.Look());
			// The unlockCars call brings the count to 20/24. The back button, like Escape, returns
			// to the main menu.
			g.Do("call MenuSystem unlockCars", "click CarSelectButton", "wait 0.2");
			Assert.Contains("label unlockedCarsLabel: 20/24 UNLOCKED", g.Look());
			g.Do("click backButton");
			Assert.Contains("state: MainMenu", g.Look());
		}
	}

	[Fact]
	public void ABoughtCarIsUnlockedOnlyWhenTheStoreAnswersPaid()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Without a paid answer from the store, the buy leaves car 3 locked and only the start
			// event is queued.
			g.Do("click CarSelectButton", "wait 0.2", "click 3", "wait 0.1", "click buyButton");
			Assert.False(Global.unlockedCars[3]);
			Assert.Contains("[Billing] purchase Knock_Knock: not paid", Engine.log);
			Assert.Contains(Global.flurryEventList, e => e.StartsWith(EventName.Direct_Buy_Car_Start + ",buy_car"));

			// PayNextPurchase makes the next buy succeed, which saves the unlock and swaps the buy
			// button for the play button.
			Billing.Store.PayNextPurchase();
			g.Do("click buyButton", "wait 0.1");
			Assert.True(PlayerPrefsX.GetBoolArray("unlockedCars")[3]);
			Assert.Contains("label unlockedCarsLabel: 2/24 UNLOCKED", g.Look());
			Assert.Contains(Global.flurryEventList, e => e.StartsWith(EventName.Direct_Buy_Car_Complete));
			Assert.Contains("labelPanel/carPlayButton", g.Look());
		}
	}

	[Fact]
	public void TheFirstPullIsFreeThenCostsFiftyAndANewCarIsKept()
	{
		using (GameSession g = GameSession.Returning())
		{
			// The first pull is free, so chips stay at 0. The prize is stored as unlocked at once,
			// but the gift appears only after the 6 s animation.
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "wait 0.2", "drag lever 0 -100");
			int prize = Global.playerCarID;
			Assert.True(PlayerPrefsX.GetBoolArray("unlockedCars")[prize]);
			Assert.Equal(0, Global.totalChips);
			Assert.DoesNotContain("gachaGift", g.Look());
			g.Do("wait 6");
			Assert.Contains("GachaPage/gachaGift", g.Look());
			Assert.Contains("GachaPage/intentShareButton", g.Look());
			Assert.Equal("2/24 UNLOCKED", GameSession.Find<UILabel>("unlockedCarsLabel").text);
			Assert.False(Global.isGachaFirstTime);

			// A pull with no chips sets the animator's no-coin flag and gives no gift. After key C
			// a pull costs 50, leaving 950, and that prize can be played at once.
			g.Do("key Escape", "drag lever 0 -100");
			Assert.True(GameSession.Find<Animator>("lever").GetBool("isNoCoinLeverPulled"));
			g.Do("wait 6");
			Assert.DoesNotContain("gachaGift", g.Look());
			g.Do("key C", "drag lever 0 -100");
			Assert.Equal(950, Global.totalChips);
			int paidPrize = Global.playerCarID;
			g.Do("wait 6", "click gachaPlayButton", "wait 2");
			Assert.Contains("state: GamePlay", g.Look());
			Assert.Contains("car: " + paidPrize + " ", g.Look());
		}
	}

	[Fact]
	public void ARepeatPrizeOffersTryAgainWhichRestoresTheCar()
	{
		// With every car owned and 60 chips, a pull costs 50 (leaving 10) and can only repeat a
		// car. Try again sets playerCarID back to 0 and hides the gift.
		using (GameSession g = GameSession.Returning(() => { Unlock(Enumerable.Range(0, 24).ToArray()); PlayerPrefsX.SetBool("isGachaFirstTime", false); PlayerPrefs.SetInt("totalChips", 60); }))
		{
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "wait 0.2", "drag lever 0 -100", "wait 6");
			Assert.Contains("GachaPage/gachaTryAgainButton", g.Look());
			Assert.Equal(10, Global.totalChips);
			g.Do("click gachaTryAgainButton");
			Assert.Equal(0, Global.playerCarID);
			Assert.DoesNotContain("gachaGift", g.Look());
		}
	}

	[Fact]
	public void APrizeFromTheLastCarsGetsItsOwnRating()
	{
		// Seed 10 fixes the draw to car 21. Its unlock event's fifth comma-separated field must be
		// "2".
		using (GameSession g = GameSession.Returning(seed: 10))
		{
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 720 0", "wait 0.2", "drag lever 0 -100", "wait 6");
			Assert.Equal(21, Global.playerCarID);
			Assert.Contains(Global.flurryEventList, e => e.StartsWith(EventName.Gatcha_Reward_Car_Unlock + ",Tank_Bang,") && e.Split(',')[4] == "2");
		}
	}

	[Fact]
	public void TheTierOddsFollowTheSpinCount()
	{
		using (GameSession g = GameSession.Returning())
		{
			g.Do("click CarSelectButton", "wait 0.2");
			Gacha gacha = SceneKit.Find<Gacha>();
			// Calls the private CalculateGiftIndex 300 times and reads giftIndex after each call.
			// At 1 spin none of the five indices listed in ssr come up and probR is 0.6, while at
			// 45 spins at least one does and probSSR is 0.16.
			MethodInfo draw = typeof(Gacha).GetMethod("CalculateGiftIndex", BindingFlags.Instance | BindingFlags.NonPublic);
			int[] ssr = { 9, 11, 19, 20, 22 };
			Global.NumberOfSpins = 1;
			int[] first = Enumerable.Range(0, 300).Select(i => { draw.Invoke(gacha, null); return gacha.giftIndex; }).ToArray();
			Assert.DoesNotContain(first, c => ssr.Contains(c));
			Assert.Equal(0.6f, gacha.probR);
			Global.NumberOfSpins = 45;
			int[] late = Enumerable.Range(0, 300).Select(i => { draw.Invoke(gacha, null); return gacha.giftIndex; }).ToArray();
			Assert.Contains(late, c => ssr.Contains(c));
			Assert.Equal(0.16f, gacha.probSSR);
		}
	}

	[Fact]
	public void ThePrinterSetsItsTimeFromTheSliderAndPaysTheChipsWhenDone()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Sliding the printer by 100 picks 5 chips over 5 minutes. Start schedules the alarm,
			// and a claim before the time is up reports an error.
			g.Do("click CarSelectButton", "wait 0.2", "drag Grid 1440 0", "wait 0.2", "drag sliderButton 100 0");
			Assert.Equal(5, Global.savedChips);
			Assert.Equal("5 Minutes", Global.printerSetTime);
			g.Do("click StartButton", "wait 1.5");
			Assert.Contains(Engine.log, l => l.Contains("AlarmReceiver.startAlarm(Tap to claim your chips!"));
			Assert.Contains("label printerTimeLabel: 00  04  5", g.Look());
			Assert.StartsWith("error", g.player.Run("click ClaimChipsButton"));
			// Coming back with half the time gone, the stack shows half the chips.
			g.Do("key Escape");
			// With timer set to 150 of the 300 seconds, reopening the printer page shows a stack
			// of 2 children.
			Global.timer = 150;
			g.Do("click CarSelectButton", "wait 0.1", "drag Grid 1440 0");
			Assert.Equal(2, GameSession.Find("chipsParent").transform.childCount);

			// Moving the end time into the past brings up the claim button. Claiming pays the 5
			// chips, stops the timer and returns to the slider.
			Global.printerTimeSet = DateTime.Now.AddSeconds(-1).ToString();
			g.Do("wait 0.5");
			Assert.Contains("PrinterPage/chipReadyNotification/ClaimChipsButton", g.Look());
			g.Do("click ClaimChipsButton", "wait 2");
			Assert.Equal(5, Global.totalChips);
			Assert.False(Global.isTimerStart);
			Assert.Contains("PrinterPage/chipSelectSlider", g.Look());
		}
	}

	static void Away(int minutes)
	{
		// Sets the gift timer `minutes` in the past and marks the gift for checking at launch.
		PlayerPrefs.SetString("freeGiftTimerSet", DateTime.Now.AddMinutes(-minutes).ToString());
		PlayerPrefsX.SetBool("checkFreeGift", true);
	}

	[Fact]
	public void TimeAwayGivesTheFreeGiftClaimedByTheButtonOrEscape()
	{
		// Twenty minutes away gives 5 chips. A day and five minutes away, with 2 gifts already
		// given, gives 50, and Escape claims it just like the button.
		using (GameSession g = GameSession.Returning(() => Away(20)))
		{
			Assert.Contains("label freeChipsLabel: 5 Chips", g.Look());
			g.Do("click claimButton", "wait 2");
			Assert.Equal(5, Global.totalChips);
			Assert.DoesNotContain("freeGiftPanel", g.Look());
		}
		using (GameSession g = GameSession.Returning(() => { Away(60 * 24 + 5); PlayerPrefs.SetInt("numberOfFreeGifts", 2); }))
		{
			Assert.Contains("label freeChipsLabel: 50 Chips", g.Look());
			g.Do("key Escape");
			Assert.Equal(50, Global.totalChips);
		}
		// Five minutes away shows no panel and clears checkFreeGift.
		using (GameSession g = GameSession.Returning(() => Away(5)))
		{
			Assert.DoesNotContain("freeGiftPanel", g.Look());
			Assert.False(Global.checkFreeGift);
		}
	}

	[Fact]
	public void AGiftClaimedIsKeptWhenTheGameClosesDuringItsAnimation()
	{
		using (GameSession g = GameSession.Returning(() => { Away(60 * 24 + 5); PlayerPrefs.SetInt("numberOfFreeGifts", 2); }))
		{
			// A claim survives a relaunch right after its animation, and the panel does not come
			// back. An Escape after the claim does not pay a second time.
			g.Do("click claimButton", "wait 2");
			g.Relaunch().ToMenu();
			Assert.Equal(50, Global.totalChips);
			Assert.DoesNotContain("freeGiftPanel", g.Look());
		}
		using (GameSession g = GameSession.Returning(() => { Away(60 * 24 + 5); PlayerPrefs.SetInt("numberOfFreeGifts", 2); }))
		{
			g.Do("click claimButton", "wait 2", "key Escape");
			Assert.Equal(50, Global.totalChips);
		}
	}

	[Fact]
	public void LeavingTheGameSchedulesTheFiveNotifications()
	{
		using (GameSession g = GameSession.Returning())
		{
			// Losing focus schedules five alarms carrying 86400 in their interval field.
			g.Do("focus off", "focus on");
			Assert.Equal(5, Engine.log.Count(l => l.Contains("startAlarm(Free chips are ready!") && l.Contains(", 86400, ")));
			int before = Engine.log.Count;
			g.Do("quit");
			// Quitting schedules alarms again, and their second-to-last comma-separated field,
			// read as ids, must be exactly 10 to 14.
			Assert.Equal(new[] { 10, 11, 12, 13, 14 }, Engine.log.Skip(before).Where(l => l.Contains("startAlarm(Free chips are ready!")).Select(l => int.Parse(l.Split(',').Reverse().Skip(1).First().Trim())).Distinct());
			Assert.True(Global.checkFreeGift);
		}
	}
}
