/// <summary>
/// Identifiers for possible sinlges/sets of states the game can be in.
/// </summary>
public enum StateID
{
    /// <summary>
    /// NullStateID is zero, the value an unset StateID takes. Later values are implicit and
    /// consecutive, so inserting or reordering entries renumbers everything after; Unity serializes
    /// enum fields as integers, so stored values would then name other states.
    /// </summary>
    NullStateID = 0,// Use for initialization
    MainMenu, // Description: Main menu should display options for Quick Play, Race Through the Ranks, Gatcha Game, Letter Game, Carselect (Layer ontop), Setting (Layer Ontop), Daily Missions, About Us. Controller Support
    GamePlay, // Description: Full gameplay, Cant be accessed by incomplete states. Controller Support
    DeathMenu, // Description: Damaged the player, Displays options for Retry, Back, Upgrade (A store extension), Controller Support
    SettingMenu, // Description: Layer ontop of game play, Options for Music Volume, SFX Volume, Change Player Info, Maybe Missions information, Restore Purchase. Controller Support
    PauseMenu, // Description: Layer ontop of game play to pause, Options for Resume, Settings (Layer), Restart, Quit Run (Returns to main menu), Controller Support
    QuickPlay, // Description: MainMenu -> Select this to go into a quickplay level, Stats about player, Controller Support
    Options, // Description: Used from MainMenu -> Options
    AboutUs, // Description: About the team
    CarSelect, // Desription: Select this to show the car select screen. Also it will be the layer ontop of Main Menu.
    InAppPurchase, // Description: In app purchasing
    Achievements, // Description: Shows Achievements
    Stats, // Description: Shows stats about the player, some stats that will be shown can be Top Speeeds, Amount of Coins Collected, Total amount of coins earned.
    RacerInfo, // Description: Shows the Player's Name, Player's Level made by coins collected
    Controls, // Description: Shows States about how to play this game.
    Credits, // Description: Used to show how some of the art stuff were made and give the developer team credit. Software information about this application.
	/// <summary>
	/// These continue the numbering after Credits.
	/// </summary>
	IntentShare,
	LeaderBoard,
	fbShare,
	Gatcha
}

/// <summary>
/// How the clouds move relative to each other.
/// </summary>
public enum eCloudFlowBehavior
{
    /// <summary>
    /// Values are explicit, so reordering the entries does not change stored numbers.
    /// </summary>
    SwitchLeftRight = 0,
    FlowTheSameWay = 1
}
