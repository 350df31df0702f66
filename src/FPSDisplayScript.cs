/*
 * Counts frames over windows of about one second and draws the last count as a label.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

	private float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;

	// Use this for initialization
	void Start () {
		timeA = Time.timeSinceLevelLoad;
		
		textStyle.normal.textColor = Color.black;
		textStyle.fontSize = 100;	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.timeSinceLevelLoad - timeA <= 1.0f) {
			fps++;
		}
		else {
			
			// The +1 adds the frame that closes the window, since this branch does not increment
			// fps.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
	
	void OnGUI() {
		GUI.Label(new Rect(50, 50, 30, 30), "" + lastFPS, textStyle);
	}
	
}
