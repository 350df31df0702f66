/*
 * Runs the car selection screen as one menu state. When the menu is not already open, OnEnter
 * mutes music and ambient sounds and shows the car menu. A moment later it scrolls the grid to the
 * page holding the player's car and highlights that car. OnExit turns sounds back on to match the
 * car, the weather and the sound setting, then returns to the death menu or the play button. Lock
 * tags and the unlocked count come from Global.unlockedCars, refreshed on entry and after a paid
 * purchase. The isCarMenu flag, shared by OnEnter, OnBack and Update, tells an open menu from a
 * closed one.
 */
using UnityEngine;

public class CarSelectState : MenuState {
	public GameObject Gift;
	public GameObject gachaGift;
	public GameObject slotMachine;
	public GameObject fadeOutScreen;
	public GameObject Grid;
	public GameObject carSelectionMenu;
	public GameObject playButton;
	public GameObject exitMenu;
	public GameObject deathMenu;
	public GameObject printerNotification;

	public Collider scrollBg;
	public AudioSource bgMusic;
	public AudioSource Traffic;
	public AudioSource rain;
	public AudioSource sandStorm;
	public AudioSource boomBox;
	public Gacha gachaScript;
	public WeatherSelect weatherSelect;
	public UICenterOnChild wrapContent;
	public UICenterOnChild wrapText;
	public UICenterOnChild gridScript;
	public bool isCarMenu;
	public PrinterScript printer;
	public float fadeSpeed = 5.5f;
	/// <summary>
	/// Working copy of the fade sprite's colour, read fresh in OnEnter and brightened by Update
	/// while the fade screen is shown.
	/// </summary>
	Color alpha;
	public MainMenuState mainMenuScript;
	public AudioSource playerAudio;
	public GameObject loadingScreen;
	public GameObject BgPanel;
	public GameObject labelPanel;
	public GameObject scrollBar;
	public Transform[] carButtons;
	public Transform[] cars;
	public Transform[] car_HUDS;
	public int numberOfCarsUnlocked;
	public int totalCars;
	public UILabel carsLabel;
	public UILabel currencyLabel;

	void Awake () {
		// Starts disabled so Update only polls Escape and runs the fade after OnEnter; OnExit
		// disables it again.
		enabled = false;
		stateID = StateID.CarSelect;
	}
	
	public override void OnEnter () {
		// The event list is created here if absent, because buyCar only logs when it exists.
		if (Global.flurryEventList == null) {
			Global.flurryEventList = new System.Collections.Generic.List<string> ();
		}
		
		printerNotification.SetActive (false);
		BgPanel.SetActive (true);
		labelPanel.SetActive (true);
		Global.saveCars ();
		// totalCars follows the button count, so the label's denominator matches the buttons
		// counted in setCarStatus.
		totalCars = carButtons.Length;
		printer.SetPrinterUI ();
		enabled = true;		
		alpha = fadeOutScreen.GetComponent<UI2DSprite> ().color;
		Screen.orientation = ScreenOrientation.Portrait;
		// Entering with isCarMenu false opens the menu and sets the flag; entering with it still
		// set only clears it and hides the menu.
		if (!isCarMenu) {
			isCarMenu = true;
			bgMusic.enabled = false;
			Traffic.enabled = false;
			rain.enabled = false;
			sandStorm.enabled = false;
			boomBox.enabled = false;
			// Centering is deferred by Invoke so it runs after this method has activated
			// carSelectionMenu below.
			this.Invoke ("centerOnCar", 0.001f);
			scrollBg.enabled = false;
			deathMenu.SetActive (false);
			carSelectionMenu.SetActive (true);
			playButton.SetActive (false);
			exitMenu.SetActive (false);
			if (playerAudio != null) {
				playerAudio.enabled = false;
			}
			setCarStatus ();
		} else {
			isCarMenu = false;
			carSelectionMenu.SetActive (false);
		}
	}
	
	public override void OnExit () {
		// The printer notification hidden on entry comes back only while the printer timer is
		// running.
		if (Global.isTimerStart) {
			printerNotification.SetActive (true);
		}
		enabled = false;
		bgMusic.enabled = true;
		Traffic.enabled = true;
		if (playerAudio != null) {
			playerAudio.enabled = true;
		}
		// The boom box sound plays only for car ID 10; rain and sandstorm need sound on and
		// weather ID 2 or 3.
		if (Global.playerCarID == 10)
			boomBox.enabled = true;
		if (Global.isSoundOn) {
			if (weatherSelect.weatherID == 2)
				rain.enabled = true;
			if (weatherSelect.weatherID == 3)
				sandStorm.enabled = true;
		}
		// Leaving back to the death menu reshows it; any other return shows the play button
		// instead.
		if (backID == StateID.DeathMenu) {
			deathMenu.SetActive (true);
		} else {
			scrollBg.enabled = false;
			playButton.SetActive (true);
		}
		carSelectionMenu.SetActive (false);
	}
	
	public override void OnBack () {
		// While the gacha gift is open, Back only triggers its try-again action and the state is
		// not left.
		if(gachaGift.activeSelf){
			gachaScript.OnClickTryAgainButton();
		}else{
			if (isCarMenu) {
				isCarMenu = false;
				BgPanel.SetActive(false);
				labelPanel.SetActive(false);
			}
			// Back goes to the main menu unless the state was reached from the death menu or the
			// leaderboard, which are returned to instead; the leaderboard is reopened through the
			// main menu script.
			if (backID != StateID.DeathMenu && backID != StateID.LeaderBoard) {
				GetComponent<MenuSystem> ().changeState (StateID.MainMenu, false);
			} else if (backID == StateID.LeaderBoard) {
				mainMenuScript.OnClickLeaderBoardButton();
			} else {
				GetComponent<MenuSystem> ().changeState (StateID.DeathMenu, false);
			}
		}
	}
	
	void Update () {
		// Escape is ignored during the slot animation. With the slot machine's scale magnitude at
		// most 1 it triggers the gacha try-again; otherwise it runs OnBack and clears isCarMenu.
		if (!gachaScript.SlotAnimationOn && Input.GetKeyDown (KeyCode.Escape)) {
			if(slotMachine.transform.localScale.magnitude <= 1f){
				gachaScript.OnClickTryAgainButton();
			}else{
				OnBack ();
				if (isCarMenu) {
					isCarMenu = false;
				}
			}
		}
		if (fadeOutScreen.activeSelf) {
			// Alpha rises by 0.4 per frame while the fade screen is active, so from 0 it passes
			// full opacity on the third frame.
			alpha.a += 0.4f;
			fadeOutScreen.GetComponent<UI2DSprite> ().color = alpha;
		}
	}
	
	public void OnClickWinItButton(){
		gridScript.CenterOn (Grid.transform.GetChild (1));
	}

	void centerOnCar(){
		// Cars come in pages of six: ID 8 falls in 6 to 11, so Bottom_carset_02 is centered and
		// focusCar(1) is called; every ID of 18 or more goes to the fourth page.
		if (Global.playerCarID < 6) {
			gridScript.CenterOn(Grid.transform.FindChild("Bottom_carset_01").gameObject.transform);
			focusCar(0);
		} else if (Global.playerCarID >= 6 && Global.playerCarID < 12) {
			gridScript.CenterOn(Grid.transform.FindChild("Bottom_carset_02").gameObject.transform);
			focusCar(1);
		} else if (Global.playerCarID >= 12 && Global.playerCarID < 18) {
			gridScript.CenterOn(Grid.transform.FindChild("Bottom_carset_03").gameObject.transform);
			focusCar(2);
		} else {
			gridScript.CenterOn(Grid.transform.FindChild("Bottom_carset_04").gameObject.transform);
			focusCar(3);
		}
	}

	/// <summary>
	/// Shows the unlock or lock tag on each button from Global.unlockedCars, which needs at least
	/// as many entries as carButtons; with three of 24 buttons unlocked the label reads 3/24
	/// UNLOCKED.
	/// </summary>
	public void setCarStatus(){
		numberOfCarsUnlocked = 0;
		for(int i=0;i<carButtons.Length;i++){ 
			if(Global.unlockedCars[i]){
				carButtons[i].FindChild("unlock_tag").gameObject.SetActive(true);
				carButtons[i].FindChild("lock_tag").gameObject.SetActive(false);
				numberOfCarsUnlocked++;
			}
			else{
				carButtons[i].FindChild("unlock_tag").gameObject.SetActive(false);
				carButtons[i].FindChild("lock_tag").gameObject.SetActive(true);
			}
		}
		carsLabel.text = numberOfCarsUnlocked.ToString () + "/" + totalCars.ToString () + " UNLOCKED";
		carsLabel.enabled = true;
		currencyLabel.enabled = true;
	}

	/// <summary>
	/// index is the page from centerOnCar, whose cars sit at cars[6*index] to cars[6*index+5]. Each
	/// car's grandchild marker in the page is switched off, then the player's car's marker is
	/// switched on; when the player's car is first in the page it is only switched on and the
	/// others are left as they were.
	/// </summary>
	void focusCar(int index){
		switch(index){
		case 0:
			if(Global.playerCarID==0){
				cars[0].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			else{
				for(int i=0;i<6;i++){
					cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				}
				cars[Global.playerCarID].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			break;
		case 1:
			if(Global.playerCarID==6){
				cars[6].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			else{
				for(int i=6;i<12;i++){
					cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				}
				cars[Global.playerCarID].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			break;
		case 2:
			if(Global.playerCarID==12){
				cars[12].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			else{
				for(int i=12;i<18;i++){
					cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				}
				cars[Global.playerCarID].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			break;
		case 3:
			if(Global.playerCarID==18){
				cars[18].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			else{
				for(int i=18;i<24;i++){
					cars[i].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
				}
				cars[Global.playerCarID].GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
			break;
		}

		// In the page's HUD, child i is shown only when i equals Global.playerCarID; every other
		// child is hidden.
		for(int i=0;i<car_HUDS[index].childCount;i++){
			if(Global.playerCarID==i){
				car_HUDS[index].GetChild(i).gameObject.SetActive(true);
			}
			else{
				car_HUDS[index].GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	public void buyCar(){
		// The ID is read before the store call, so the callback unlocks the car chosen in
		// LabelPanel even if Global.purchaseCarId changes meanwhile.
		int carId = Global.purchaseCarId;
		if (Global.flurryEventList != null) {
			Global.flurryEventList.Add (EventName.Direct_Buy_Car_Start + "," + ProductDetail_1.BUY_CAR + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.USD + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
		}
		// The store is asked by the car's name. An unpaid result changes nothing and logs no
		// completion; a paid one unlocks and saves the car, refreshes the tags and count, and
		// checks car achievements.
		Billing.Store.Purchase (Global.carName [carId], (bool paid) => {
			if (!paid)
				return;
			Global.unlockedCars [carId] = true;
			Global.saveCars ();
			setCarStatus ();
			gachaScript.achievement.CheckForCarUnlocked ();
			if (Global.flurryEventList != null) {
				Global.flurryEventList.Add (EventName.Direct_Buy_Car_Complete + "," + ProductDetail_1.BUY_CAR + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.USD + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
			}
		});
	}
}
