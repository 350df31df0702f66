/*
 * Plays the swipe sound once when a drag starts, but only while sound is on.
 */
using UnityEngine;


public class OnDrag : MonoBehaviour {

	public AudioSource carSelectionGrid;
	public AudioClip swipeSound;

	void OnDragStart()
	{
		if(Global.isSoundOn)
		{
			carSelectionGrid.PlayOneShot(swipeSound);
		}
	}
}
