/*
 * Shows the on or the off signal object, never both, per SetSignalLight's argument.
 */
using UnityEngine;

public class TrainSignal : MonoBehaviour {

	public GameObject siganlOn, siganlOff;

	public void SetSignalLight(bool signal)
	{
		if(signal)
		{
			siganlOn.SetActive(true);
			siganlOff.SetActive(false);
		}
		else
		{
			siganlOn.SetActive(false);
			siganlOff.SetActive(true);
		}
	}
}
