/*
 * Plays both particle systems with a sound on a repeating timer during gameplay. Repeating stops
 * for good once another state is current.
 */
using UnityEngine;

public class ParticleSoundHandler : MonoBehaviour {

	public AudioClip audioClip;
	public ParticleSystem particleSystem_1, particleSystem_2;
	// Use this for initialization
	void Start () {
		// Car ID 23 waits 10 seconds and then repeats every 10. Every other car starts after 4
		// seconds and repeats every 5.
		if(Global.playerCarID == 23)
			InvokeRepeating("PlayParticleSound",10f,10f);
		else
			InvokeRepeating("PlayParticleSound",4f, 5f);
	}
	
	void PlayParticleSound () {
		if(Global.CurrentSateId.ID == StateID.GamePlay)
		{	
		particleSystem_1.Play();
		particleSystem_2.Play();
		GetComponent<AudioSource>().PlayOneShot(audioClip);
		}
		else
		{
			CancelInvoke("PlayParticleSound");
		}
	
	}
}
