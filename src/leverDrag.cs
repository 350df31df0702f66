/*
 * On drag start, presses the gacha lever and plays its sound, unless a slot animation is running.
 */
using UnityEngine;

public class leverDrag : MonoBehaviour {
	public Gacha gachaScript;
	public AudioSource Gacha;
	public AudioClip leverPress;
	
	void OnDragStart() {
		if(!gachaScript.SlotAnimationOn) {
			gachaScript.OnLeverPress();
			Gacha.PlayOneShot(leverPress);
		}
	}
}
