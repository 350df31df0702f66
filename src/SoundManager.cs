/*
 * Sets an AudioSource on, off or to a volume every frame from this object's distance to the object
 * tagged Player: water objects use distance bands, others a single range, and all sound is
 * silenced during car select.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public	AudioSource sound;
	Transform player;
	// Use this for initialization
	void Start () 
	{
		// The player is looked up once; if none exists at Start, player stays null and only the
		// car-select rule ever changes the sound.
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}

	/// <summary>
	/// Water volume steps with distance: over 20 or with sound off, off; over 15 0.01, over 13 0.05, over 10 0.1, over
	/// 7 0.15, over 4 0.18. Within 4 the previous level is kept. Other objects play only within 5
	/// units.
	/// </summary>
	void Update()
	{
		// Car select overrides both distance rules and skips them for this frame.
		if(Global.CurrentSateId.ID == StateID.CarSelect)
		{
			sound.enabled = false;
			return;
		}

		// The tag alone chooses between the banded water rule and the plain on/off rule.
		if(gameObject.tag == "Water")
		{
			if(player != null)
			{
				if(Vector3.Distance(transform.position,player.position) > 20 || !Global.isSoundOn)
				{
					sound.enabled = false;
					sound.volume = 0.0f;
				}
				else if(Vector3.Distance(transform.position,player.position) > 15 && Global.isSoundOn)
				{
					sound.enabled = true;
					sound.volume = 0.01f;
				}
				else if(Vector3.Distance(transform.position,player.position) > 13 && Global.isSoundOn)
				{
					sound.enabled = true;
					sound.volume = 0.05f;
				}
				else if(Vector3.Distance(transform.position,player.position) > 10 && Global.isSoundOn)
				{
					sound.enabled = true;
					sound.volume = 0.1f;
				}
				else if(Vector3.Distance(transform.position,player.position) > 7 && Global.isSoundOn)
				{
					sound.enabled = true;
					sound.volume = 0.15f;
				}
				else if(Vector3.Distance(transform.position,player.position) > 4 && Global.isSoundOn)
				{
					sound.enabled = true;
					sound.volume = 0.18f;
				}
			}
		}
		else
		{
			if(player != null)
			{
				if(Vector3.Distance(transform.position,player.position) < 5 && Global.isSoundOn)
				{
					sound.enabled = true;
				}
				else
				{
					sound.enabled = false;
				}
			}
		}	
	}
}
