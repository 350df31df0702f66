/*
 * Plays a camera click by game state: none in car select, only once per component in the death
 * menu, and on every call in gameplay.
 */
using UnityEngine;

public class SelfieStandSoundScript : MonoBehaviour 
{
	public AudioSource selfieStandAudioSource;
	public AudioClip selfieCameraClick;
	int selfieFlahCounter=0;

	public void PlaySound()
	{
		if(Global.CurrentSateId.ID==StateID.CarSelect)
		{
			
		} 
		else if(Global.CurrentSateId.ID==StateID.DeathMenu)
		{
			// The counter never resets, so the death-menu click plays just once per component
			// lifetime.
			if(selfieFlahCounter<1)
			{
				selfieFlahCounter++;
				selfieStandAudioSource.PlayOneShot(selfieCameraClick);
			}
		}
		else if(Global.CurrentSateId.ID==StateID.GamePlay)
		{
			selfieStandAudioSource.PlayOneShot(selfieCameraClick);

		}
	}

}
