/*
 * Activates a floating pod by index and sets its AIScript direction; it enables that AIScript only
 * when requested, otherwise leaving it unchanged.
 */
using UnityEngine;

public class WaterObjectPooling : MonoBehaviour {
	//Required for Water objects.
	public GameObject [] floatingPods;

	public void SetFloatingPods(int index ,bool direction,bool enableAIScript) {
		floatingPods[index].SetActive(true);
		floatingPods[index].GetComponent<AIScript>().directionFlag = direction;
		if(enableAIScript) {
			floatingPods[index].GetComponent<AIScript>().enabled = true;
		}
	}
}
