/*
 * Lets the player choose a printer duration by dragging a button along markers whose names are
 * minute counts. OnEnable resets the choice unless a timer is already running. Update keeps the
 * button on the track. When a drag ends, the button snaps to the nearest marker, which sets the
 * timer, chip reward and label in Global and the countdown on printerScript.
 */
using UnityEngine;

public class ChipSelectSlider : MonoBehaviour {
	
	public Transform sliderButton;
	public Transform[] chipMarker;
	
	public AudioSource printerAudioSource;
	public AudioClip sliderMeterSound;

	public PrinterScript printerScript;
	
	/// <summary>
	/// Skipped while Global.isTimerStart is set, so reopening the panel leaves a running timer
	/// alone.
	/// </summary>
	void OnEnable() {
		if(!Global.isTimerStart) {
			sliderButton.localPosition = chipMarker[0].localPosition;
			sliderButton.localPosition = chipMarker[0].localPosition;
			Global.timer = int.Parse(chipMarker[0].name);
			Global.timer = 60.0F;
			Global.originalSavedTimer = Global.timer;
			Global.savedChips = 2;
			printerScript.isTimerSet = false;
			Global.printerSetTime = "1 Minutes";
		}
	}
	
	void Update() {
		// Each frame only x is clamped, to -303 through 376; y and z are kept as they are.
		sliderButton.localPosition = new Vector3(Mathf.Clamp(sliderButton.localPosition.x, -303.0F, 376.0F), sliderButton.localPosition.y, sliderButton.localPosition.z);
	}
	
	void OnDragEnd() {
		SetPrinterSliderButton();
	}
	
	void SetPrinterSliderButton() {
		printerAudioSource.PlayOneShot(sliderMeterSound);
		
		var destPosition = chipMarker[0].localPosition;
		float minDistance = Mathf.Infinity;
		int dragTime = 1;
		
		// Finds the nearest marker by squared distance; on a tie the earlier marker stays. Each
		// marker name must parse as an int, or int.Parse throws.
		foreach(Transform child in chipMarker) {
			var distance = (child.localPosition - sliderButton.localPosition).sqrMagnitude;
			if(distance < minDistance) {
				destPosition = child.localPosition;
				minDistance = distance;
				dragTime = int.Parse(child.name);
			}
		}
		
		sliderButton.localPosition = destPosition;
		
		Global.timer = (float)dragTime;
		if(Global.timer != 0.0F) {
			
			// Converts minutes to seconds: a marker named 30 gives 1800. A marker named 0 leaves
			// the timer at 0 and changes nothing else.
			Global.timer = Global.timer * 60.0F;
			Global.originalSavedTimer = Global.timer;
			
			printerScript.isTimerSet = true;
			
			// Each TimeSpan is one minute short plus 60 seconds, so (0, 0, 4, 60) equals five
			// minutes. A minute count with no case keeps the previous label, chips and timeSpan.
			switch(dragTime) {
		case 1:
				Global.printerSetTime = "1 Minutes";
				Global.savedChips = 2;
				printerScript.timeSpan = new System.TimeSpan(0, 0, 0, 60);
				break;
		case 5:
				Global.printerSetTime = "5 Minutes";
				Global.savedChips = 5;
				printerScript.timeSpan = new System.TimeSpan(0, 0, 4, 60);
				break;
		case 10:
				Global.printerSetTime = "10 Minutes";
				Global.savedChips = 8;
				printerScript.timeSpan = new System.TimeSpan(0, 0, 9, 60);
				break;
		case 30:
				Global.printerSetTime = "30 Minutes";
				Global.savedChips = 15;
				printerScript.timeSpan = new System.TimeSpan(0, 0, 29, 60);
				break;
		case 60:
				Global.printerSetTime = "1 Hour";
				Global.savedChips = 25;
				printerScript.timeSpan = new System.TimeSpan(0, 0, 59, 60);
				break;
		case 120:
				Global.printerSetTime = "2 Hours";
				Global.savedChips = 40;
				printerScript.timeSpan = new System.TimeSpan(0, 1, 59, 60);
				break;
		case 240:
				Global.printerSetTime = "4 Hours";
				Global.savedChips = 60;
				printerScript.timeSpan = new System.TimeSpan(0, 3, 59, 60);
				break;
		case 480:
				Global.printerSetTime = "8 Hours";
				Global.savedChips = 80;
				printerScript.timeSpan = new System.TimeSpan(0, 7, 59, 60);
				break;
			}
		}
	}
}
