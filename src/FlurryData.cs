/*
 * Holds the event names and field values that analytics records are built from. EventName gives
 * the event, ProductDetail_1 to ProductDetail_5 the five detail slots, and CurrencyDelta and
 * CurrencyBalance the last two. DeathHandler joins them with commas for
 * FlurryClass.SendFlurryEvents to split. Fixed values are public static string fields, so any code
 * can reassign them. The properties read Global or PlayerPrefs on each access, so a record holds
 * the values current when it was built, not when it is sent.
 */
using UnityEngine;

public class FlurryData
{
}

#region EventName

/// <summary>
/// Event names go first in a record; none contains a comma, which keeps each comma-joined record
/// splitting into eight fields.
/// </summary>
[System.Serializable]
public class EventName
{
    #region CONSTANTS

    public static string Direct_Buy_Car_Start = "Direct Buy - Car - Start";
    public static string Direct_Buy_Car_Complete = "Direct Buy - Car - Complete";
    public static string Direct_Buy_Remove_Ads_Start = "Direct Buy - Remove Ads - Start";
    public static string Direct_Buy_Remove_Ads_Complete = "Direct Buy - Remove Ads - Complete";
    public static string Get_GC_Chip_Game_Over = "Get GC - Chip - Game Over";
    public static string Get_GC_Chip_VidAd_Start = "Get GC - Chip - VidAd Start";
    public static string Get_GC_Chip_VidAd_Complete = "Get GC - Chip - VidAd Complete";
    public static string Get_GC_Chip_Chip_Print_Start = "Get GC - Chip - Chip Print Start";
    public static string Get_GC_Chip_Chip_Print_Complete = "Get GC - Chip - Chip Print Complete";
    public static string Get_GC_Chip_Notification_Short = "Get GC - Chip - Notification - Short";
    public static string Get_GC_Chip_Notification_Long = "Get GC - Chip - Notification - Long";
    public static string Spend_GC_Chip_Gacha = "Spend GC - Chip - Gacha";
    public static string Gatcha_Reward_Car_Unlock = "Gatcha Reward - Car - Unlock";
    public static string Game_Load_Session_Start = "Game Load - Session Start";
    public static string Gameplay_Gameplay_Start = "Gameplay - Gameplay Start";
    public static string Gameplay_Gameplay_Over = "Gameplay - Gameplay Over";
    public static string Gameplay_Gameplay_Restart = "Gameplay - Gameplay Restart";
    public static string Gameplay_Gameplay_Quit = "Gameplay - Gameplay Quit";
    public static string Gameplay_Tutorial_Start = "Gameplay - Tutorial - Start";
    public static string Gameplay_Tutorial_Collect_Chips = "Gameplay - Tutorial - Collect Chips";
    public static string Gameplay_Tutorial_Complete = "Gameplay - Tutorial - Complete";
    public static string Gameplay_Tutorial_OnPause_Go_Home = "Gameplay - Tutorial - OnPause Go Home";
    public static string Gameplay_Tutorial_OnPause_Tut_Resume = "Gameplay - Tutorial - OnPause Tut Resume";
    public static string GameplayP_Tutorial_OnPause_Tut_Restart = "Gameplay - Tutorial - OnPause Tut Restart";
    public static string Gameplay_Achievement_Complete = "Gameplay - Achievement - Complete";
    public static string Rate_Us_Rate_Us_On_GameOver_Start = "Rate Us - Rate Us - On GameOver - Start";
    public static string Intent_Share_Shared_Main_Screen = "Intent Share - Shared - Main Screen";
    public static string Intent_Share_Shared_Result_Screen = "Intent Share - Shared - Result Screen";
    public static string Intent_Share_Shared_Car_Unlocked = "Intent Share - Shared - Car Unlocked";

    public static string FB_Share_Shared_Main_Screen = "FB Share - Shared - Main Screen";
    public static string FB_Share_Shared_Result_Screen = "FB Share - Shared - Result Screen";
    public static string FB_Share_Shared_Car_Unlocked = "FB Share - Shared - Car Unlocked";
    
    public static string WhatsApp_Share_Shared_Main_Screen = "WhatsApp Share - Shared - Main Screen";
    public static string WhatsApp_Share_Shared_Result_Screen = "WhatsApp Share - Shared - Result Screen";
    public static string WhatsApp_Share_Shared_Car_Unlocked = "WhatsApp Share - Shared - Car Unlocked";

    public static string Twitter_Share_Shared_Result_Screen = "Twitter Share - Shared - Result Screen";


    public static string Notification_Session_Start_Collect_Printed_Chips = "Notification - Session Start - Collect Printed Chips";
    public static string Notification_Session_Start_Collect_Free_Chips = "Notification - Session Start - Collect Free Chips";
    public static string NOTIFICATION_SESSION_START_COLLECT_FREE_CHIPS_SHORT_NUDGE = "Notification - Session Start - Collect Free Chips - Short Nudge";
    public static string NOTIFICATION_SESSION_START_COLLECT_FREE_CHIPS_LONG_NUDGE = "Notification - Session Start - Collect Free Chips - Long Nudge";
    public static string NOTIFICATION_SESSION_START_CHIPS_PRINTED = "Notification - Session Start - Chips Printed";
    #endregion///
}

#endregion//

#region ProductDetail_1

/// <summary>
/// Values for the first detail slot; DeathHandler's game-over record puts GAMEPLAY_OVER here and
/// its gameplay-over record puts TIME_TAKEN here.
/// </summary>
[System.Serializable]
public class ProductDetail_1
{
    #region CONSTANTS

    public static string BUY_CAR = "buy_car";
    public static string BUY_REMOVE_ADS= "remove_ads";
    public static string GAMEPLAY_OVER = "gameplay_over";
    public static string VIDEO_ADS = "vid_ads";
    public static string PRINTER = "3d_printer";
    public static string GATCHA = "gacha";
    public static string AFTER_GAMEOVER = "after_gameover";
    public static string TUTORIAL_COIN_COLLECTED = " tutorial_coin_collected";
    public static string onPause_Home = "onpause_home";
    public static string onPause_TutorialResume = "onpause_tutorial_resume";
    public static string onPause_TutorialRestart = "onpause_tutorial_restart";
    public static string MAIN_SCREEN = "main_screen";
    public static string RESULT_SCREEN="result_screen";
    public static string GATCH_WIN_SCREEN = "gacha_winscreen";
    public static string TUTORIAL_START = "tutorial_start";
    public static string TUTORIAL_COMPLETE = "tutorial_complete";
    public static string ACHIEVEMENT_ID = "achievement_id";
    public static string NOTIFICATION = "notification";
    public static string GAME_LAUNCH = "game_launch";
    public static string GO_TO_PRINTER_SCREEN = "goto_printer_screen";
    /// <summary>
    /// EMPTY, here and in each class below, is one space, so an unused slot still holds a character
    /// between its commas.
    /// </summary>
    public static string EMPTY = " ";

    #endregion///

    /// <summary>
    /// Reads the saved spin count under the key NumberOfSpins, falling back to 1 when the key was
    /// never saved.
    /// </summary>
    public static string GATCHA_TRY_COUNTER
    {
        get 
        {
            return PlayerPrefs.GetInt("NumberOfSpins", 1).ToString();
        }
    }
    /// <summary>
    /// Looks up Global.carName at Global.playerCarID on each access, so the ID must be a valid
    /// index into that collection.
    /// </summary>
    public static string CAR_NAME
    {
        get
        {
            return Global.carName[Global.playerCarID];
        }
    }
    /// <summary>
    /// DeathHandler.GetGamePlaySessionTimeTaken writes Global.timeTaken as hours-minutes-seconds,
    /// e.g. 00-01-30, so read this after that call.
    /// </summary>
    public static string TIME_TAKEN
    {
        get
        {
            return Global.timeTaken;
        }
    }
}

#endregion//

#region ProductDetail_2

[System.Serializable]
public class ProductDetail_2
{

    #region Constants

    public static string START = "Start";
    public static string COMPLETE = "Complete";
    public static string FREE = "free";
    public static string PAID = "paid";
    public static string FREE_CHIPS = "free_chips";

    public static string EMPTY = " ";

    #endregion Constants

    /// <summary>
    /// Makes the same PlayerPrefs read as ProductDetail_1.GATCHA_TRY_COUNTER, so both slots report
    /// the same count.
    /// </summary>
    public static string GATCHA_TRY_COUNTER
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfSpins", 1).ToString();
        }
    }

    /// <summary>
    /// Gives the chips gathered in the current run; CurrencyDelta.AMOUNT reads the same
    /// Global.inGameChips.
    /// </summary>
    public static string CHIPS_COLLECT
    {
        get
        {
            return Global.inGameChips.ToString();
        }
    }

    /// <summary>
    /// Reads Global.currentMoves, the same source as ProductDetail_4.CURRENT_SCORE.
    /// </summary>
    public static string PLAYER_SCORE
    {
        get
        {
            return Global.currentMoves.ToString();
        }
    }

    public static string CAR_NAME
    {
        get
        {
            return Global.carName[Global.playerCarID];
        }
    }

    /// <summary>
    /// DeathHandler.GamePlaySessionStart sets this only on first launch, as hours-minutes-seconds.
    /// </summary>
    public static string TUTORIAL_START_TIME
    {
        get
        {
            return Global.tutorialStartTime;
        }
    }
}

#endregion ProductDetail_2

#region ProductDetail_3

[System.Serializable]
public class ProductDetail_3
{

    #region Constants

    public static string REGULAR_PLAYER_NOTIFICATION = "regular_player_notification";
    public static string LOST_PLAYER_NOTIFICATION = "lost_player_notification";

    public static string FREE = "free";
    public static string PAID = "paid";
    public static string MEDIUM = "medium_shared";
    public static string EMPTY = " ";

    #endregion Constants

    public static string CAR_NAME
    {
        get
        {
            return Global.carName[Global.playerCarID];
        }
    }

    /// <summary>
    /// Returns the label stored by ChipSelectSlider, e.g. "5 Minutes" or "1 Hour"; it is "1
    /// Minutes" after the slider resets.
    /// </summary>
    public static string SET_TIME
    {
        get
        {
            return Global.printerSetTime;
        }
    }

    public static string TUTORIAL_COMPLETE_TIME
    {
        get
        {
            return Global.tutorialEndTime;
        }
    }
}

#endregion ProductDetail_3

#region ProductDetail_4

[System.Serializable]
public class ProductDetail_4
{

    #region Constants

    public static string EMPTY = " ";

    #endregion Constants

    /// <summary>
    /// Returns the chip count that ChipSelectSlider stores with the duration, e.g. 5 for five
    /// minutes or 80 for eight hours.
    /// </summary>
    public static string SET_CHIPS
    {
        get
        {
            return Global.savedChips.ToString();
        }
    }

    /// <summary>
    /// Returns Global.totalMove as text; ProductDetail_5.HIGH_SCORE returns the same value.
    /// </summary>
    public static string HIGH_SCORE
    {
        get
        {
            return Global.totalMove.ToString();
        }
    }

    public static string CURRENT_SCORE
    {
        get
        {
            return Global.currentMoves.ToString();
        }
    }

    public static string AWESOME_METER
    {
        get
        {
            return Global.awesomenessMeter.ToString();
        }
    }

    public static string CAR_NAME
    {
        get
        {
            return Global.carName[Global.playerCarID];
        }
    }
}

#endregion ProductDetail_4

#region ProductDetail_5

[System.Serializable]
public class ProductDetail_5
{

    #region Constants

    /// <summary>
    /// The price is held as text, so it goes into a record without any number formatting.
    /// </summary>
    public static string USD = "0.99";

    public static string EMPTY = " ";

    public static string PAUSE_STATE = "game_pause";

    public static string GAMEOVER_STATE = "game_over";

    #endregion Constants

    /// <summary>
    /// Reads Global.DeathType on each access; DeathHandler's gameplay-over record puts it in the
    /// fifth detail slot.
    /// </summary>
    public static string DEATH_TYPE
    {
        get
        {
            return Global.DeathType;
        }
    }

    public static string AWESOME_METER
    {
        get
        {
            return Global.awesomenessMeter.ToString();
        }
    }

    public static string HIGH_SCORE
    {
        get
        {
            return Global.totalMove.ToString();
        }
    }
}

#endregion ProductDetail_5

#region CurrencyDelta

[System.Serializable]
public class CurrencyDelta
{

    #region Constants

    public static string EMPTY = " ";

    #endregion Constants

    /// <summary>
    /// In DeathHandler's game-over record this chip count is the delta sent just before the
    /// balance.
    /// </summary>
    public static string AMOUNT
    {
        get
        {
            return Global.inGameChips.ToString();
        }
    }

}

#endregion CurrencyDelta

#region CurrencyBalance

[System.Serializable]
public class CurrencyBalance
{

    #region Constants

    public static string EMPTY = " ";

    #endregion Constants

    /// <summary>
    /// Returns Global.totalChips as text, the balance that closes a record.
    /// </summary>
    public static string BALANCE_CURRENCY
    {
        get
        {
            return Global.totalChips.ToString();
        }
    }

}

#endregion CurrencyBalance
