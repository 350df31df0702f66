/*
 * Keeps this object's audio source off in car select and on elsewhere.
 */
using UnityEngine;

public class HomieSoundScript : MonoBehaviour {
	void Update () {
		if (Global.CurrentSateId.ID != StateID.CarSelect) {
			GetComponent<AudioSource> ().enabled = true;
		} else {
			GetComponent<AudioSource> ().enabled = false;
		}
	}
}
