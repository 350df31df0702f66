/*
 * Activates one weather object for a city. On each call it alternates between normal weather (0)
 * and a city-specific weather, using the shared Global.weatherSelectFlag, which every branch
 * toggles.
 */
using UnityEngine;

public class WeatherSelect : MonoBehaviour {
	//For weather weatherID = 0 means Normal.
	public int weatherID;

	public GameObject [] weather;

	public void SelectRandomWeather(int cityID) {

				switch(cityID) {
				case 0:
					if(Global.weatherSelectFlag) {
						weatherID = 0;
					}else {
						weatherID = 1;
					}
					Global.weatherSelectFlag = !Global.weatherSelectFlag;
					break;

				case 1 :
					if(Global.weatherSelectFlag) {
						weatherID = 0;
					}else {
						weatherID = 2;
					}
					Global.weatherSelectFlag = !Global.weatherSelectFlag;
					break;

				case 2 :
					//Normal-Mix
					if(Global.weatherSelectFlag) {
						weatherID = 0;
					}else {
						weatherID = 3;
					}
					Global.weatherSelectFlag = !Global.weatherSelectFlag;
					break;

				// For other cities, the non-normal turns alternate between weathers 1 and 2
				// through Global.weatherSelectID. If that ID is neither 1 nor 2, weatherID keeps
				// its previous value.
				default :
				{   
					if(Global.weatherSelectFlag) {
						weatherID = 0;
					}else {
						if(Global.weatherSelectID == 1) {
							Global.weatherSelectID =2;
							weatherID = 1;
						}
						else if(Global.weatherSelectID == 2) {
							Global.weatherSelectID =1;
							weatherID = 2;
						}
					}
					
					Global.weatherSelectFlag = !Global.weatherSelectFlag;
					break;
				}
				}

				// When Global.isTutorial is false, weather 0 is always used, even though the flag
				// has already toggled.
				if(!Global.isTutorial) {
					weatherID = 0;
				}

				weather[weatherID].SetActive(true);

				// With sound off, the chosen object's AudioSource is disabled.
				if(!Global.isSoundOn) {
					weather[weatherID].GetComponent<AudioSource>().enabled = false;
				}

	}
}
