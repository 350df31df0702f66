using UnityEngine;

/// <summary>
/// Moves traffic and floating pods along x at speed units per second; directionFlag true moves +x,
/// as TrainAI does. Past one end of the track the object comes back in at the other end.
/// </summary>
public class AIScript : MonoBehaviour {

	public float speed = 2f;
	public bool directionFlag = true;
	public float leftLimit = -20f;
	public float rightLimit = 20f;

	void Update () 
	{
		if(Time.timeScale == 0)
			return;

		if(directionFlag)
		{
			transform.position = transform.position + new Vector3(speed*Time.deltaTime,0,0);
			if(transform.position.x > rightLimit)
			{
				transform.position = new Vector3(leftLimit,transform.position.y,transform.position.z);
			}
		}
		else
		{
			transform.position = transform.position + new Vector3(-speed*Time.deltaTime,0,0);
			if(transform.position.x < leftLimit)
			{
				transform.position = new Vector3(rightLimit,transform.position.y,transform.position.z);
			}
		}
	}
}
