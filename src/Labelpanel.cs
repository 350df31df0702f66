/*
 * Mirrors the car select grid into labels and buttons while car select is the current state. Each
 * frame setLabel hides everything on pages -2 and -1. On pages 0 to 3 it finds the active car in
 * that page's HUD and shows either Play or Buy with the price. LateUpdate moves the page dot. The
 * active car's index is kept for selectCar and stored in Global.purchaseCarId for
 * CarSelectState.buyCar.
 */
using UnityEngine;
using System.Collections;

public class LabelPanel : MonoBehaviour {
	public Transform[] car_Hud;
	public Transform[] scrollBar;
	public UICenterOnChild gridScript;
	public GameObject buyButton;
	public GameObject playButton;
	public GameObject loadingScreen;
	public GameObject dotIndicator;
	public UILabel currencyLabel;
	public UILabel unlockedCarsLabel;
	public CarSelectState carSelectScript;

	int carIndex;

	void Update(){
		setLabel ();
	}

	void LateUpdate(){
		if (Global.CurrentSateId.ID == StateID.CarSelect) {
			// Pages -2 to 6 map to scrollBar[index + 2], so page 1 uses scrollBar[3]; any other
			// index leaves the dot where it is.
			switch (gridScript.index) {
			case -2:
				dotIndicator.transform.localPosition = scrollBar[0].localPosition;
				break;
			case -1:
				dotIndicator.transform.localPosition = scrollBar[1].localPosition;
				break;
			case 0:
				dotIndicator.transform.localPosition = scrollBar[2].localPosition;
				break;
			case 1:
				dotIndicator.transform.localPosition = scrollBar[3].localPosition;
				break;
			case 2:
				dotIndicator.transform.localPosition = scrollBar[4].localPosition;
				break;
			case 3:
				dotIndicator.transform.localPosition = scrollBar[5].localPosition;
				break;
			case 4:
				dotIndicator.transform.localPosition = scrollBar[6].localPosition;
				break;
			case 5:
				dotIndicator.transform.localPosition = scrollBar[7].localPosition;
				break;
			case 6:
				dotIndicator.transform.localPosition = scrollBar[8].localPosition;
				break;
			}
		}
	}

	void setLabel(){
		if (Global.CurrentSateId.ID == StateID.CarSelect) {
			switch (gridScript.index) {
			case -2:
				currencyLabel.enabled = false;
				unlockedCarsLabel.enabled = false;
				buyButton.SetActive (false);
				playButton.SetActive (false);
				break;
			case -1:
				currencyLabel.enabled = false;
				unlockedCarsLabel.enabled = false;
				buyButton.SetActive (false);
				playButton.SetActive (false);
				break;
			case 0:
				unlockedCarsLabel.enabled = true;
				checkCarStatus (0);
				break;
			case 1:
				unlockedCarsLabel.enabled = true;
				checkCarStatus (1);
				break;
			case 2:
				unlockedCarsLabel.enabled = true;
				checkCarStatus (2);
				break;
			case 3:
				unlockedCarsLabel.enabled = true;
				checkCarStatus (3);
				break;
			}
		}
	}

	/// <summary>
	/// The first active HUD child decides: its position i is used as the car ID into
	/// Global.unlockedCars and Global.carPrice.
	/// </summary>
	void checkCarStatus(int gridIndex){
		for (int i = 0; i < car_Hud[gridIndex].childCount; i++) {
			if(car_Hud[gridIndex].GetChild(i).gameObject.activeSelf){

				if(Global.unlockedCars[i]){
					playButton.SetActive(true);
					buyButton.SetActive(false);
					currencyLabel.enabled = false;
				}
				else{
					playButton.SetActive(false);
					buyButton.SetActive(true);
					currencyLabel.enabled = true;
					currencyLabel.text = Global.carPrice[i];
					// Recorded so CarSelectState.buyCar buys the car on display.
					Global.purchaseCarId = i;
				}
				carIndex = i;
				break;
			}
		}
	}

	public void selectCar(){
		// Disabling the play collider stops repeat taps during loading.
		playButton.GetComponentInChildren<BoxCollider> ().enabled = false;
		loadingScreen.SetActive (true);
		Global.playerCarID = carIndex;
		this.Invoke("closeCarSelection",0.2f);
		Global.isGamePlayState = true;
		// Reloads the current level with the new car ID set and gameplay flagged.
		Application.LoadLevel (Application.loadedLevel);
	}
	
	IEnumerator LoadLevelWithAsync (){
		AsyncOperation async = Application.LoadLevelAsync (Application.loadedLevel);
		while (!async.isDone) {
			yield return async;
		}
	}

	void closeCarSelection(){
		carSelectScript.OnBack ();
	}

	public void buyCar(){

	}
}
