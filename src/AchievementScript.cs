/*
 * Tracks 29 game achievements. Each Check method tests its condition against play counters, saved
 * PlayerPrefs values or static state. On a flag's first success it sets the flag, saves the whole
 * flag array, logs an analytics record, sends the matching ID to googlePlayGame and queues the
 * row's title and description. achievementType, achievementID and achievementCompleteArray are
 * parallel by index, so a row number names the same achievement in all three. Queued texts sit in
 * showAchievementArray, written at achievementCounter and read at achievementShowCounter, and
 * ShowCustomeAchievement fills the popup labels from the next one only while the local Social user
 * is not authenticated. Start seeds the queue with the "null" marker and loads the saved flags, so
 * the Check methods rely on it having run.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Flags, counters and the achievement table are static and shared by every instance, while the
/// display queue, its two indexes and the UI references belong to each instance.
/// </summary>
public class AchievementScript : MonoBehaviour
{
    //<--Death Achievement Vaibles-->
    public static bool isDeathByFloat = false;
    /// <summary>
    /// Each get and set goes straight to PlayerPrefs under the "totalDie" key with no cached copy,
    /// and a missing key reads as 0.
    /// </summary>
    public static int totalDie
    {
        get
        {
            return PlayerPrefs.GetInt("totalDie");
        }
        set
        {
            PlayerPrefs.SetInt("totalDie", value);
        }
    }
    /// <summary>
    /// Saved count compared against 3 for row 5; this class only reads it.
    /// </summary>
    public static int continueSuctionDeath
    {
        get
        {
            return PlayerPrefs.GetInt("continueSuctionDeath"); ;
        }
        set
        {
            PlayerPrefs.SetInt("continueSuctionDeath", value);
        }
    }
    /// <summary>
    /// Saved count compared against 3 for row 16; this class only reads it.
    /// </summary>
    public static int dieInLessTime
    {
        get
        {
            return PlayerPrefs.GetInt("dieInLessTime");
        }
        set
        {
            PlayerPrefs.SetInt("dieInLessTime", value);
        }
    }
    //<--Use for show Achievements-->
    private int achievementCounter = 0;
    /// <summary>
    /// achievementCounter above is the next write slot and this is the next read slot in
    /// showAchievementArray. Entries between the two are texts still waiting to be shown, and
    /// neither index is ever moved back.
    /// </summary>
    private int achievementShowCounter = 0;
    /// <summary>
    /// Set by any Check method that queues a text and not cleared in this class. After the first
    /// unlock, every later Check call also tries ShowCustomeAchievement, which does nothing while
    /// the popup gate is closed or the next slot is empty.
    /// </summary>
    private bool isShowAchievementPopup = false;
    /// <summary>
    /// Only its timeSpan is read, by the three-second death test in CheckForDieAchievementComplete.
    /// </summary>
    public DeathHandler deathHandler;
    /// <summary>
    /// Activated when a queued text is shown; if it is null, activation is skipped but the labels
    /// are still written.
    /// </summary>
    public GameObject achievementPopup;
    /// <summary>
    /// Receives achievementID[i] on each unlock, whether or not the popup is shown.
    /// </summary>
    public GooglePlayGameServiceManager googlePlayGame;
    private string achievementName = string.Empty;
    /// <summary>
    /// captionText gets the part of a row before the newline and descriptionText the part after;
    /// achievementText is not written here.
    /// </summary>
    public UILabel achievementText, captionText, descriptionText;
    /// <summary>
    /// The row index is the achievement number used throughout this class. Column 0 is a category
    /// label that this class never reads. Column 1 is a title and a description joined by one
    /// newline, which ShowCustomeAchievement splits apart.
    /// </summary>
    public static string[,] achievementType = new string[,]
    {   { "Progressive", "Dead Man Walking\nDie 250 times" } , //0
        { "Progressive", "Avada Kedavra!\nDie 500 times" } , //1
        { "Progressive", "Lord of resurrection\nDie 1000 times" } , //2

        { "Hidden", "Kamikaze\nDie within 3 seconds" } , //3
        { "Hidden", "Into the void!\nDie by going backwards into void" } , //4
        { "Hidden", "Gone spelunking\nDie thrice by falling in a hole" } , //5
        { "Hidden", "Hit a roadblock\nGet stuck on a floating platform" } , //6

        { "Revealed", "Tron Fan Ultimate\nRun in a straight line for 25 steps" } , //7

        { "Progressive", "Start up\nMake 250 chips total" } , //8
        { "Progressive", "Corporate\nMake 500 chips total" } , //9
        { "Progressive", "Conglomerate\nMake 1000 chips total " } , //10
        { "Progressive", "Syndicate\nMake 1500 chips total " } , //11
        { "Progressive", "Yakuza\nMake 2000 chips total" } , //12
        { "Progressive", "Dictatorship\nMake 2500 chips total" } , //13
        { "Progressive", "Private Resort Planet\nMake 5000 chips total" } , //14
        { "Progressive", "Lord of the Universe\nMake 10000 chips total" } , //15

        { "Hidden", "Grind baby. Grind!\nDie 3 times in rapid succession" } , //16

        { "Progressive", "Pro Test, Passed!\nReach a score of 100" } , //17
        { "Progressive", "How to become a Master\nReach a score of 250" } , //18
        { "Progressive", "Catch me if you can!\nReach a score of 500" } , //19

        { "Hidden", "Paralyzed?\nStay idle for more than 25 seconds" } , //20

        { "Hidden", "Stamped!\nGet hit on the railway track 100 times" } , //21

        { "Progressive", "Hoarder\nCollect 10 cars" } , //22
        { "Progressive", "Addicted!\nUnlock all cars" } , //23

        { "Non progressive", "Enjoying the view?\nStay on a floating board for 5 seconds" } , //24
        { "Progressive", "Give that man a cookie\nCollect a total of 30 coins in one go" } , //25

        { "Hidden", "Mad Hero\nPause and resume a game 5 times" } , //26
        { "Progressive", "So close!\nStay on crumbling grounds way too long" } , //27

        { "Revealed", "On my way!\nComplete the tutorial" } , //28
    };
    /// <summary>
    /// Indexed like the achievementType rows: entry i is passed to googlePlayGame.AddAchievement
    /// when achievement i unlocks, so the order of the entries must match the table.
    /// </summary>
    public string[] achievementID = new string[29] {
            "YOUR_ACHIEVEMENT_ID_0",
            "YOUR_ACHIEVEMENT_ID_1",
            "YOUR_ACHIEVEMENT_ID_2",
            "YOUR_ACHIEVEMENT_ID_3",
            "YOUR_ACHIEVEMENT_ID_4",
            "YOUR_ACHIEVEMENT_ID_5",
            "YOUR_ACHIEVEMENT_ID_6",
            "YOUR_ACHIEVEMENT_ID_7",
            "YOUR_ACHIEVEMENT_ID_8",
            "YOUR_ACHIEVEMENT_ID_9",
            "YOUR_ACHIEVEMENT_ID_10",
            "YOUR_ACHIEVEMENT_ID_11",
            "YOUR_ACHIEVEMENT_ID_12",
            "YOUR_ACHIEVEMENT_ID_13",
            "YOUR_ACHIEVEMENT_ID_14",
            "YOUR_ACHIEVEMENT_ID_15",
            "YOUR_ACHIEVEMENT_ID_16",
            "YOUR_ACHIEVEMENT_ID_17",
            "YOUR_ACHIEVEMENT_ID_18",
            "YOUR_ACHIEVEMENT_ID_19",
            "YOUR_ACHIEVEMENT_ID_20",
            "YOUR_ACHIEVEMENT_ID_21",
            "YOUR_ACHIEVEMENT_ID_22",
            "YOUR_ACHIEVEMENT_ID_23",
            "YOUR_ACHIEVEMENT_ID_24",
            "YOUR_ACHIEVEMENT_ID_25",
            "YOUR_ACHIEVEMENT_ID_26",
            "YOUR_ACHIEVEMENT_ID_27",
            "YOUR_ACHIEVEMENT_ID_28"
    };
    /// <summary>
    /// Working copy of the unlock flags that every Check method tests and sets. After Start it is
    /// the array loaded from achievementCompleteList, so its length is whatever was saved.
    /// </summary>
    public static bool[] achievementCompleteArray = new bool[29];
    /// <summary>
    /// Each get reads the saved array and each set writes the whole array. A flag changed in
    /// achievementCompleteArray is therefore stored only once the array is assigned back here, as
    /// every unlock block does.
    /// </summary>
    public static bool[] achievementCompleteList
    {
        get
        {
            return PlayerPrefsX.GetBoolArray("achievementCompleteList");
        }
        set
        {
            PlayerPrefsX.SetBoolArray("achievementCompleteList", value);
        }
    }
    [HideInInspector]
    public float showTime = 3.5f;
    /// <summary>
    /// Queue of pending popup texts, with the string "null" as the empty marker. Each flag adds at
    /// most one entry while it stays set, so the 29 achievements fit in the 40 slots.
    /// </summary>
    private string[] showAchievementArray = new string[40];
    // Use this for initialization
    void Start()
    {
        // A Length of 0 counts as no saved data. An array of false flags is written first, so the
        // load at the end of Start gets an array of full size.
        if (achievementCompleteList.Length == 0)
        {
            for (int i = 0; i < achievementCompleteArray.Length; i++)
            {
                achievementCompleteArray[i] = false;
            }
            achievementCompleteList = achievementCompleteArray;
        }
        // Needed because ShowCustomeAchievement treats only the exact string "null" as an empty
        // slot.
        for (int i = 0; i < showAchievementArray.Length; i++)
        {
            showAchievementArray[i] = "null";
        }
        // Replaces the working flags with the saved ones, so achievements unlocked in earlier
        // sessions do not unlock again.
        achievementCompleteArray = achievementCompleteList;
    }
    /// <summary>
    /// Popup gate: cleared when a text is shown and set again by HideAchievementPopup, so only one
    /// queued text is taken at a time.
    /// </summary>
    bool isShowAchievement = true;
    /// <summary>
    /// Runs every death-related test in one call and then tries to show the first queued text. One
    /// death can therefore queue several unlocks: dying for the 250th time within three seconds
    /// queues rows 0 and 3.
    /// </summary>
    public void CheckForDieAchievementComplete()
    {
        // Exact matches only: these rows unlock when totalDie equals 250, 500 or 1000 at the
        // moment of the call, so a count of 251 at the call does not unlock row 0.
        switch (totalDie)
        {
            case 250:
                // Every unlock block keeps this order: set the flag, log the analytics record,
                // save the whole flag array, copy the row text into the queue at
                // achievementCounter, mark a popup pending, then send the row's ID to
                // googlePlayGame.
                if (!achievementCompleteArray[0])
                {
                    achievementCompleteArray[0] = true;
                    SendFlurryEventForAchievement("0");
                    achievementCompleteList = achievementCompleteArray;
                    achievementName = achievementType[0, 1];
                    showAchievementArray[achievementCounter++] = achievementName;
                    isShowAchievementPopup = true;
                    googlePlayGame.AddAchievement(achievementID[0]);
                }
                break;
            case 500:
                if (!achievementCompleteArray[1])
                {
                    achievementCompleteArray[1] = true;
                    SendFlurryEventForAchievement("1");
                    achievementCompleteList = achievementCompleteArray;
                    achievementName = achievementType[1, 1];
                    showAchievementArray[achievementCounter++] = achievementName;
                    isShowAchievementPopup = true;
                    googlePlayGame.AddAchievement(achievementID[1]);
                }
                break;
            case 1000:
                if (!achievementCompleteArray[2])
                {
                    achievementCompleteArray[2] = true;
                    SendFlurryEventForAchievement("2");
                    achievementCompleteList = achievementCompleteArray;
                    achievementName = achievementType[2, 1];
                    showAchievementArray[achievementCounter++] = achievementName;
                    isShowAchievementPopup = true;
                    googlePlayGame.AddAchievement(achievementID[2]);
                }
                break;
        }

        // Days, Hours and Minutes must be zero or less and Seconds at most 3, with milliseconds
        // ignored. A span of 3.9 seconds has Seconds 3 and qualifies, while 4.0 seconds does not.
        if (!achievementCompleteArray[3] && deathHandler.timeSpan.Days <= 0 &&
           deathHandler.timeSpan.Hours <= 0 && deathHandler.timeSpan.Minutes <= 0
           && deathHandler.timeSpan.Seconds <= 3)
        {
            achievementCompleteArray[3] = true;
            SendFlurryEventForAchievement("3");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[3, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[3]);
        }
        // Exact, case-sensitive string comparison with the value held in Global.DeathType.
        if (!achievementCompleteArray[4] && Global.DeathType == "CameraSuction")
        {
            achievementCompleteArray[4] = true;
            SendFlurryEventForAchievement("4");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[4, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[4]);
        }
        // Uses at least 3, so unlike the totalDie rows, a count that went past 3 before this call
        // still unlocks.
        if (!achievementCompleteArray[5] && continueSuctionDeath >= 3)
        {
            achievementCompleteArray[5] = true;
            SendFlurryEventForAchievement("5");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[5, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[5]);
        }
        // isDeathByFloat is read as it stands; this method does not clear it.
        if (!achievementCompleteArray[6] && isDeathByFloat)
        {
            achievementCompleteArray[6] = true;
            SendFlurryEventForAchievement("6");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[6, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[6]);
        }
        if (!achievementCompleteArray[16] && dieInLessTime >= 3)
        {
            achievementCompleteArray[16] = true;
            SendFlurryEventForAchievement("16");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[16, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[16]);
        }
        // Takes at most one queued text per call; the rest wait for HideAchievementPopup.
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Static and not saved, so it is 0 at each launch; it only counts upward in this class.
    /// </summary>
    public static int playerStraightRun = 0;
    /// <summary>
    /// Counts one step before testing, so the 25th call after the counter was last 0 unlocks row 7,
    /// and any later call still passes the at-least-25 test.
    /// </summary>
    public void CheckStraightRunAchievementComplete()
    {
        playerStraightRun++;
        if (!achievementCompleteArray[7] && playerStraightRun >= 25)
        {
            achievementCompleteArray[7] = true;
            SendFlurryEventForAchievement("7");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[7, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[7]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    public void CheckTotalChipsAchievementComplete()
    {
        // The thresholds are separate ifs, not else-ifs, so one call can unlock several rows. With
        // 2600 chips, a first call queues rows 8 through 13, six texts that are shown one after
        // another.
        if (!achievementCompleteArray[8] && Global.totalChips >= 250)
        {
            achievementCompleteArray[8] = true;
            SendFlurryEventForAchievement("8");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[8, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[8]);
        }
        if (!achievementCompleteArray[9] && Global.totalChips >= 500)
        {
            achievementCompleteArray[9] = true;
            SendFlurryEventForAchievement("9");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[9, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[9]);
        }
        if (!achievementCompleteArray[10] && Global.totalChips >= 1000)
        {
            achievementCompleteArray[10] = true;
            SendFlurryEventForAchievement("10");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[10, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[10]);
        }
        if (!achievementCompleteArray[11] && Global.totalChips >= 1500)
        {
            achievementCompleteArray[11] = true;
            SendFlurryEventForAchievement("11");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[11, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[11]);
        }
        if (!achievementCompleteArray[12] && Global.totalChips >= 2000)
        {
            achievementCompleteArray[12] = true;
            SendFlurryEventForAchievement("12");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[12, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[12]);
        }
        if (!achievementCompleteArray[13] && Global.totalChips >= 2500)
        {
            achievementCompleteArray[13] = true;
            SendFlurryEventForAchievement("13");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[13, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[13]);
        }
        if (!achievementCompleteArray[14] && Global.totalChips >= 5000)
        {
            achievementCompleteArray[14] = true;
            SendFlurryEventForAchievement("14");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[14, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[14]);
        }
        if (!achievementCompleteArray[15] && Global.totalChips >= 10000)
        {
            achievementCompleteArray[15] = true;
            SendFlurryEventForAchievement("15");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[15, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[15]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Global.currentMoves serves as the score. As with the chips rows, 600 on a first call unlocks
    /// rows 17, 18 and 19 together.
    /// </summary>
    public void CheckScoreAchievementComplete()
    {
        if (!achievementCompleteArray[17] && Global.currentMoves >= 100)
        {
            achievementCompleteArray[17] = true;
            SendFlurryEventForAchievement("17");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[17, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[17]);
        }
        if (!achievementCompleteArray[18] && Global.currentMoves >= 250)
        {
            achievementCompleteArray[18] = true;
            SendFlurryEventForAchievement("18");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[18, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[18]);
        }
        if (!achievementCompleteArray[19] && Global.currentMoves >= 500)
        {
            achievementCompleteArray[19] = true;
            SendFlurryEventForAchievement("19");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[19, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[19]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Nothing but the flag is tested, so row 20 unlocks on the first call and the idle time has to
    /// be checked before calling.
    /// </summary>
    public void CheckIdleOnStartAchievementComplete()
    {
        if (!achievementCompleteArray[20])
        {
            achievementCompleteArray[20] = true;
            SendFlurryEventForAchievement("20");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[20, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[20]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Saved count for row 21 under the "hitByTrainCounter" key; this class only reads it.
    /// </summary>
    public static int hitByTrainCounter
    {
        get
        {
            return PlayerPrefs.GetInt("hitByTrainCounter"); ;
        }
        set
        {
            PlayerPrefs.SetInt("hitByTrainCounter", value);
        }
    }
    /// <summary>
    /// Unlocks row 21 once the saved hit count is 100 or more.
    /// </summary>
    public void CheckHitByTrainAchievementComplete()
    {
        if (!achievementCompleteArray[21] && hitByTrainCounter >= 100)
        {
            achievementCompleteArray[21] = true;
            SendFlurryEventForAchievement("21");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[21, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[21]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    public void CheckForCarUnlocked()
    {
        // Counts the true entries in Global.unlockedCars, so their order does not matter. A count
        // of 10 unlocks row 22 and 24 unlocks row 23, and a count of 24 on a first call queues
        // both.
        int count = 0;
        for (int i = 0; i < Global.unlockedCars.Length; i++)
        {
            if (Global.unlockedCars[i])
            {
                count++;
            }
        }
        if (!achievementCompleteArray[22] && count >= 10)
        {
            achievementCompleteArray[22] = true;
            SendFlurryEventForAchievement("22");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[22, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[22]);
        }
        if (!achievementCompleteArray[23] && count >= 24)
        {
            achievementCompleteArray[23] = true;
            SendFlurryEventForAchievement("23");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[23, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[23]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Unlocks row 24 on the first call with no timing test here, so the five seconds on the board
    /// must be measured before calling.
    /// </summary>
    public void CheckForStayOnFloatingObject()
    {
        if (!achievementCompleteArray[24])
        {
            achievementCompleteArray[24] = true;
            SendFlurryEventForAchievement("24");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[24, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[24]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    public void CheckForCoinCollect()
    {
        // Compares the value of Global.inGameChips at the time of the call; this method neither
        // resets nor keeps it.
        if (!achievementCompleteArray[25] && Global.inGameChips >= 30)
        {
            achievementCompleteArray[25] = true;
            SendFlurryEventForAchievement("25");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[25, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[25]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Unlocks row 26 on the first call; the number of pauses is not counted here.
    /// </summary>
    public void CheckForPauseResume()
    {
        if (!achievementCompleteArray[26])
        {
            achievementCompleteArray[26] = true;
            SendFlurryEventForAchievement("26");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[26, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[26]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Unlocks row 27 on the first call; how long the player stood is not measured here.
    /// </summary>
    public void CheckForStayOnRumbleGround()
    {
        if (!achievementCompleteArray[27])
        {
            achievementCompleteArray[27] = true;
            SendFlurryEventForAchievement("27");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[27, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[27]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Unlocks row 28 on the first call; later calls only retry the popup.
    /// </summary>
    public void CheckForTutorialComplete()
    {
        if (!achievementCompleteArray[28])
        {
            achievementCompleteArray[28] = true;
            SendFlurryEventForAchievement("28");
            achievementCompleteList = achievementCompleteArray;
            achievementName = achievementType[28, 1];
            showAchievementArray[achievementCounter++] = achievementName;
            isShowAchievementPopup = true;
            googlePlayGame.AddAchievement(achievementID[28]);
        }
        if (isShowAchievementPopup)
        {
            ShowCustomeAchievement();
        }
    }
    /// <summary>
    /// Shows the text at achievementShowCounter only when the local Social user is not
    /// authenticated, the gate is open and the slot is not the "null" marker. While the user is
    /// signed in, texts stay queued and the read index does not move.
    /// </summary>
    public void ShowCustomeAchievement()
    {
        if (!Social.localUser.authenticated && isShowAchievement && showAchievementArray[achievementShowCounter] != "null")
        {
            isShowAchievement = false;
            if (achievementPopup != null)
            {
                achievementPopup.SetActive(true);
            }
            // Reading moves the read slot forward. Splitting "Kamikaze\nDie within 3 seconds"
            // gives the caption "Kamikaze" and the description "Die within 3 seconds"; every table
            // row has exactly one newline, so temp[1] exists.
            string[] temp = showAchievementArray[achievementShowCounter++].Split('\n');
            captionText.text = temp[0];
            descriptionText.text = temp[1];
        }
    }
    /// <summary>
    /// When run as a coroutine, waits 0.5 seconds, opens the gate again and shows the next queued
    /// text if there is one.
    /// </summary>
    IEnumerator HideAchievementPopup()
    {
        yield return new WaitForSeconds(0.5f);
        isShowAchievement = true;
        ShowCustomeAchievement();
    }
    /// <summary>
    /// Adds one comma-separated record: the event name, the achievement number, then the EMPTY
    /// value of each remaining field. The parameter is the row number as text, not an entry of the
    /// achievementID field.
    /// </summary>
    void SendFlurryEventForAchievement(string achievementID)
    {
        // When the list is null the record is dropped, but the unlock still goes ahead.
        if (Global.flurryEventList != null)
        {
            Global.flurryEventList.Add(EventName.Gameplay_Achievement_Complete + ","
                + achievementID + ","
                + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + ","
                + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + ","
                + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
        }
    }
}
