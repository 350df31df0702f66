/*
 * Repeatedly drops a shell ahead of the player: when the drop animation finishes, the animator is
 * switched off and the next drop is scheduled 4 or 5 seconds later, because the int Random.Range
 * excludes its upper bound.
 */
using UnityEngine;

public class VetShellHandler : MonoBehaviour {
	
	//Controls the spawning of the ShellObject
	public Transform vetShell;
	public Transform player;

	//For ShellDropping particles
	public ParticleSystem shellDropingparticle;

	public Animator shellDropAnimator;
	public Vector3[] shellDropPosition; 

	public void OnShellDropAnimationFinish() {
		if(shellDropAnimator!=null) {
			shellDropAnimator.enabled = false;
		}
		Invoke("PlayShellDropingAnimation",Random.Range(4,6));
	}

	void PlayShellDropingAnimation() {
		if(player!=null && Global.CurrentSateId.ID == StateID.GamePlay ) {
			// The int Random.Range(0,4) picks an index from 0 to 3, so shellDropPosition needs at
			// least four entries.
			Vector3 v = shellDropPosition[Random.Range(0,4)];
			v.z = player.position.z+Random.Range(2.5f,3.5f);
			vetShell.position = v;
			shellDropAnimator.enabled = true;
			shellDropingparticle.Play();
			GetComponent<AudioSource>().Play();
		}
	}
	}
