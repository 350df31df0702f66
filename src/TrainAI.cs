/*
 * Moves a train along x between the bounds of the object tagged TrainGround, snapping back to a
 * reset edge when it runs past the far one. At that edge it stops for a random delay, lights the
 * signal it last entered, and restarts a second later. It also plays its audio while visible,
 * counts player hits for an achievement, and shuts itself off on the death menu.
 */
using UnityEngine;
using System.Collections;

public class TrainAI : MonoBehaviour {
	
	float leftLimit;
	float rightLimit;
	float resetPoint;
	
	public float speed = 0.03F;
	
	public bool directionFlag = true;
	bool flag = true;
	bool runTainFlag = true;
	

	public AudioSource trainAudio;
	
	bool isTrainVisible = false;
	
	GameObject signalLight;
		
	// Use this for initialization
	void Start () 
	{
		if(GameObject.FindGameObjectWithTag("TrainGround") != null)
		{
			// Without a TrainGround object both limits, and so resetPoint, stay 0.
			leftLimit = GameObject.FindGameObjectWithTag("TrainGround").renderer.bounds.min.x;
			rightLimit = GameObject.FindGameObjectWithTag("TrainGround").renderer.bounds.max.x;
		}
		
		if(directionFlag)
		{
			resetPoint = leftLimit;
		}
		else
		{
			resetPoint = rightLimit;
		}
		
		
	}
	
	void FixedUpdate () 
	{

		if(Time.timeScale == 0)
			return;
		if(Global.CurrentSateId.ID == StateID.DeathMenu)
		{
			// The rest of this call still runs after disabling; the object is deactivated only if
			// it is off-screen.
			enabled = false;
			if(!renderer.isVisible)
			{
				gameObject.SetActive(false);
			}
		}
		
		// Exact float equality holds only after a wrap has set x to resetPoint. Example: ground
		// from -10 to 10, moving right: past 10 the train snaps to -10 and stops here. flag blocks
		// restarting the coroutine each step until 0.1 s after the train moves off.
		if(transform.position.x == resetPoint && flag)
		{
			flag = false;
			runTainFlag = false;
			
			if(gameObject.activeSelf && enabled)
			{
				StartCoroutine(waitingTimeForTrain());
			}
			
		}
		
		if(runTainFlag)
		{
			if(directionFlag)
			{
				transform.position = transform.position+new Vector3(speed*Time.deltaTime,0,0);
				
				if(transform.position.x > rightLimit)
				{
					transform.position = new Vector3(resetPoint,transform.position.y,transform.position.z);
				}
			}
			else
			{
				transform.position = transform.position+new Vector3(-speed*Time.deltaTime,0,0);
				
				if(transform.position.x < leftLimit)
				{
					transform.position = new Vector3(resetPoint,transform.position.y,transform.position.z);
				}
			}
		}
		
		if(gameObject.renderer.isVisible && Global.CurrentSateId.ID != StateID.CarSelect)
		{
			if(trainAudio!=null)
			{
				if(!trainAudio.isPlaying)
				{
					trainAudio.Play();
				}
				isTrainVisible = false;
			}
		}
	}
	
	
	IEnumerator waitingTimeForTrain()
	{
		yield return new WaitForSeconds(Random.Range(7f,5f));

		if(signalLight != null)
		{
			signalLight.GetComponent<TrainSignal>().SetSignalLight(true);
		}

		yield return new WaitForSeconds(1f);
		runTainFlag = true;

		
		yield return new WaitForSeconds(0.1f);
		flag = true;
	}
	
	
	
	/// <summary>
	/// Remembers the last signal trigger entered, so the coroutine and OnTriggerExit light and
	/// clear that one.
	/// </summary>
	void OnTriggerEnter(Collider signal)
	{
		if(signal.tag == "TrainSignal")
			signalLight = signal.gameObject;

		if(signal.tag == "Player")
		{
			AchievementScript.hitByTrainCounter += 1;
			GameObject.FindGameObjectWithTag("Achievement").GetComponent<AchievementScript>().CheckHitByTrainAchievementComplete();
		}
	}
	
	void OnTriggerExit(Collider signal)
	{
		if(signal.tag == "TrainSignal")
			signalLight.GetComponent<TrainSignal>().SetSignalLight(false);
	}
}
