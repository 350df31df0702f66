/*
 * Each frame casts a ray 100 units down. On the first hit on a strip, water, static water object
 * or floating object, it parents the marker once, to the strip itself or to the hit object's
 * parent, so it travels with it.
 */
using UnityEngine;

public class HighScoreMarker : MonoBehaviour {
	RaycastHit hit = new RaycastHit ();
	bool highScoreMarkerFlag = true;

	void Update () {
		if (Physics.Raycast (transform.position, Vector3.down, out hit, 100f)) {
			if (hit.collider.tag == "Strips" && highScoreMarkerFlag) {
				highScoreMarkerFlag = false;
				transform.parent = hit.transform;
			}
			if (hit.collider.tag == "Water" && highScoreMarkerFlag) {
				highScoreMarkerFlag = false;
				transform.parent = hit.transform.parent;
			}
			if (hit.collider.tag == "StaticWaterObject" && highScoreMarkerFlag) {
				highScoreMarkerFlag = false;
				transform.parent = hit.transform.parent;
			}
			if (hit.collider.tag == "FloatingObject" && highScoreMarkerFlag) {
				highScoreMarkerFlag = false;
				transform.parent = hit.transform.parent;
			}
		}
	}
}
