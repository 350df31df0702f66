/*
 * Holds process-wide game state as static members shared by every script that uses them. Plain
 * static fields live only in memory and start over at each launch. The property members read and
 * write PlayerPrefs or PlayerPrefsX on every access, under a key equal to the property name, so
 * their values outlive a session. The level lengths and counters drive level picking in
 * GameHandler, and the methods load and save the unlocked-car flags and record the best move
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Global{
	
	public static int handlerCounter = 0;
	public static int awesomenessMeter = 1;
	public static bool isGameStart = false ,isLaunchFirst = false;
	public static Texture2D screenImage;
	public static WWWForm deathScreenShot;
	public static int weatherSelectID = 1;
	public static GameObject selectedPlayerCar;
	/// <summary>
	/// One unlock flag per car; the 24 slots match carName and carPrice by index.
	/// </summary>
	public static bool[] unlockedCars = new bool[24];
	/// <summary>
	/// isFirstLoadGameLevel starts true at each launch and selects which level list GameHandler
	/// builds; nothing in this class sets it false.
	/// </summary>
	public static bool 	isGooglePlayAuthenticate , 
						isFirstLoadGameLevel = true,
						isAnalyticInitialized  
						;
	/// <summary>
	/// Pool sizes read by GameHandler; each must not exceed its pool array there. GameHandler
	/// resets a counter to 0 as soon as it equals its length, so between draws the counters stay in
	/// 0..length-1.
	/// </summary>
	public static int VERYEASY_LEVEL_LENGTH = 5;
	public static int EASY_LEVEL_LENGTH = 5;
	public static int MEDIUM_LEVEL_LENGTH = 10;
	public static int HARD_LEVEL_LENGTH = 10;
	public static int v_LevelCounter = 0;
	public static int e_LevelCounter = 0;
	public static int m_LevelCounter = 0;
	public static int h_LevelCounter = 0;


	/// <summary>
	/// These values line up with positions in carName and carPrice; for example, KNOCK_KNOCK_CAR =
	/// 3 gives "Knock_Knock" and "$1.99".
	/// </summary>
	public static int KNOCK_KNOCK_CAR = 3;
	public static int FLOWER_POWER_CAR = 5;
	public static int HOMIE_CAR = 9;
	public static int SELFIE_CAR = 11;
	public static int EL_MACHO_CAR = 16;
	public static int BSOD_CAR = 19;
	public static int WASHING_MACHINE_CAR = 20;
	public static int VET_CAR = 21;
	public static int UFO_CAR = 22;
    public static int levelCounter = 0;
    public static int citySelectCounter = 0;


	public static string[] carName = new string[]{"Spuick_Blue","Bully_Big_Kahuna","Rango_Ranger","Knock_Knock","Impaler_Jello",
		"Flower_Power","Impaler_Purple_Soda","Rango_Redhot","Bully_Beemer","Homie",
		"Spuick_Chrome","Selfie","Bully_Herb","Imapler_Dread_Red","Rango_Rasta",
		"Bully_Firetruck","El_Macho","Rango_Reptile","Impaler_Moonshine_Syrup","BSOD",
		"Washing_Machine","Tank_Bang","UFO" ,"ATM_Machine"};


	/// <summary>
	/// Prices are kept as display text, index-matched to carName.
	/// </summary>
	public static string[] carPrice = new string[]{"$0.99","$0.99","$0.99","$1.99","$0.99",
		"$1.99","$0.99","$0.99","$0.99","$1.99",
		"$0.99","$1.99","$0.99","$0.99","$0.99",
		"$0.99","$1.99","$0.99","$0.99","$1.99",
		"$1.99","$0.99","$1.99","$3.99"};
		
	/// <summary>
	/// A set writes to storage at once and the next get reads it back. Where a second argument is
	/// given, it is the value returned while the key is absent.
	/// </summary>
	public static bool isInGameNotificationDone {get{return (PlayerPrefsX.GetBool("isInGameNotificationDone")) ;} set { PlayerPrefsX.SetBool("isInGameNotificationDone",value);}}
	public static bool isNameFetched {get{return (PlayerPrefsX.GetBool("isNameFetched", false)) ;} set { PlayerPrefsX.SetBool("isNameFetched",value);}}
	public static string DeathType = string.Empty;

	public static int inGameChips = 0;
	/// <summary>
	/// Returns 1 while the key is absent. PlayerPrefs getters without a default give 0, 0f or an
	/// empty string.
	/// </summary>
	public static int NumberOfSpins {get { return PlayerPrefs.GetInt("NumberOfSpins", 1);} set { PlayerPrefs.SetInt("NumberOfSpins",value);}}
	public static int notificationID {get { return PlayerPrefs.GetInt("notificationID");} set { PlayerPrefs.SetInt("notificationID",value);}}
	public static string printerTimeSet {get { return PlayerPrefs.GetString("printerTimeSet");} set { PlayerPrefs.SetString("printerTimeSet",value);}}
	public static bool isIAPRestore {get{return PlayerPrefsX.GetBool("isIAPRestore") ;} set { PlayerPrefsX.SetBool("isIAPRestore",value);}}

	public static int numberOfGameplaySessions {get{ return PlayerPrefs.GetInt("numberOfGameplaySessions", 0);} set { PlayerPrefs.SetInt("numberOfGameplaySessions",value);}}
	public static string printerSetTime {get { return PlayerPrefs.GetString("printerSetTime");} set { PlayerPrefs.SetString("printerSetTime",value);}}
	public static string timeTaken {get { return PlayerPrefs.GetString("timeTaken");} set { PlayerPrefs.SetString("timeTaken",value);}}
	public static bool isTutorial {get{return PlayerPrefsX.GetBool("isTutorial") ;} set { PlayerPrefsX.SetBool("isTutorial",value);}}
	public static bool isGachaFirstTime {get{return PlayerPrefsX.GetBool("isGachaFirstTime", true) ;} set { PlayerPrefsX.SetBool("isGachaFirstTime",value);}}
	public static List<string> flurryEventList = new List<string>();

	//Ratings and Numbers
	public static int numberOfGameLaunch {get{ return PlayerPrefs.GetInt("numberOfGameLaunch", 0);} set { PlayerPrefs.SetInt("numberOfGameLaunch",value);}}
	public static int numberOfGamesPlayed {get{ return PlayerPrefs.GetInt("numberOfGamesPlayed", 0);} set { PlayerPrefs.SetInt("numberOfGamesPlayed",value);}}
	public static bool isRatingShownFirstTime {get{return PlayerPrefsX.GetBool("isRatingShownFirstTime", false) ;} set { PlayerPrefsX.SetBool("isRatingShownFirstTime",value);}}
	public static bool ratingDone {get{return PlayerPrefsX.GetBool("ratingDone", false) ;} set { PlayerPrefsX.SetBool("ratingDone",value);}}

	public static bool isFirstTime {get{return PlayerPrefsX.GetBool("isFirstTime", true) ;} set { PlayerPrefsX.SetBool("isFirstTime",value);}}
	public static bool isSoundOn {get{return PlayerPrefsX.GetBool("isSoundOn", true) ;} set { PlayerPrefsX.SetBool("isSoundOn",value);}}
	public static bool isFbLoggedIn {get{return PlayerPrefsX.GetBool("isFbLoggedIn", false) ;} set { PlayerPrefsX.SetBool("isFbLoggedIn",value);}}
	public static bool isMusicOn {get{return PlayerPrefsX.GetBool("isMusicOn", true) ;} set { PlayerPrefsX.SetBool("isMusicOn",value);}}

	public static string playerName {get { return PlayerPrefs.GetString("playerName");} set { PlayerPrefs.SetString("playerName",value);}}

	public static int totalMove {get{ return PlayerPrefs.GetInt("totalMove", 0);} set { PlayerPrefs.SetInt("totalMove",value);}}
	public static int totalChips {get{ return PlayerPrefs.GetInt("totalChips", 0);} set { PlayerPrefs.SetInt("totalChips",value);}}
	public static bool checkFreeGift {get{return PlayerPrefsX.GetBool("checkFreeGift") ;} set { PlayerPrefsX.SetBool("checkFreeGift",value);}}

	public static int rating {get { return PlayerPrefs.GetInt("rating", 0);} set { PlayerPrefs.SetInt("rating",value);}}
	public static int popUpSequence {get { return PlayerPrefs.GetInt("popUpSequence", 0);} set { PlayerPrefs.SetInt("popUpSequence",value);}}
	
	public static float timer {get { return PlayerPrefs.GetFloat("timer");} set { PlayerPrefs.SetFloat("timer",value);}}
	public static float originalSavedTimer {get { return PlayerPrefs.GetFloat("originalSavedTimer");} set { PlayerPrefs.SetFloat("originalSavedTimer",value);}}
	public static bool isTimerStart {get{return PlayerPrefsX.GetBool("isTimerStart") ;} set { PlayerPrefsX.SetBool("isTimerStart",value);}}
	public static bool isTimerFinish {get{return PlayerPrefsX.GetBool("isTimerFinish") ;} set { PlayerPrefsX.SetBool("isTimerFinish",value);}}
	public static int savedChips {get { return PlayerPrefs.GetInt("savedChips");} set { PlayerPrefs.SetInt("savedChips",value);}}

	public static string freeGiftTimerSet {get { return PlayerPrefs.GetString("freeGiftTimerSet");} set { PlayerPrefs.SetString("freeGiftTimerSet",value);}}
	public static string tutorialStartTime {get { return PlayerPrefs.GetString("tutorialStartTime");} set { PlayerPrefs.SetString("tutorialStartTime",value);}}
	public static string tutorialEndTime {get { return PlayerPrefs.GetString("tutorialEndTime");} set { PlayerPrefs.SetString("tutorialEndTime",value);}}
	public static bool isAdFree {get{return PlayerPrefsX.GetBool("isAdFree") ;} set { PlayerPrefsX.SetBool("isAdFree",value);}}
	public static bool isFreeGiftGiven {get{return PlayerPrefsX.GetBool("isFreeGiftGiven") ;} set { PlayerPrefsX.SetBool("isFreeGiftGiven",value);}}

	public static int numberOfFreeGifts {get { return PlayerPrefs.GetInt("numberOfFreeGifts", 1);} set { PlayerPrefs.SetInt("numberOfFreeGifts",value);}}
	public static int purchaseCarId {get { return PlayerPrefs.GetInt("purchaseCarId");} set { PlayerPrefs.SetInt("purchaseCarId",value);}}

	/// <summary>
	/// Both start as null; nothing in this class allocates them.
	/// </summary>
	public static int[] tracksPlacementArray;
	public static int[] obstaclesPlacementArray;

	public static MenuState CurrentSateId;

	public static int currentMoves;

	public static bool weatherSelectFlag;
	public static bool selfiCarDeathHashTagFlag;
		
	public static bool isGamePlayState;


		
	public static void loadCars(){
		// Reassigns the whole array from the key "unlockedCars", passing false and the current
		// length (24) as the further arguments. saveCars writes the same key, so the two must keep
		// it in step.
		unlockedCars = PlayerPrefsX.GetBoolArray("unlockedCars", false, unlockedCars.Length);
	}
	
	public static void saveCars(){
		PlayerPrefsX.SetBoolArray("unlockedCars",unlockedCars);
	}
	
	/// <summary>
	/// The tagged object is looked up at call time, so one carrying a GooglePlayGameServiceManager
	/// must be in the loaded scene. totalMove keeps the best run: currentMoves 55 over a stored 40
	/// saves 55, while 30 leaves 40. The leaderboard call runs either way.
	/// </summary>
	public static void SaveGameData () {
		GooglePlayGameServiceManager gpsm = GameObject.FindGameObjectWithTag("GoogleServiceManager").GetComponent<GooglePlayGameServiceManager>();
		if(currentMoves > totalMove)
			totalMove = currentMoves;
		gpsm.AddTopScoreToLeaderboard();
	}
	
	public static int playerCarID {get{ return PlayerPrefs.GetInt("playerCarID");} set { PlayerPrefs.SetInt("playerCarID",value);}}
	
	/// <summary>
	/// Only the in-memory move count is reset; stored values such as totalMove are kept.
	/// </summary>
	public static void LoadGameData(){
		currentMoves = 0;
	}

}
