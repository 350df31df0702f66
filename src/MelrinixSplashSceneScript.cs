using UnityEngine;

public class MelrinixSplashSceneScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// After 3 seconds loads SplashScene. The method name string must match.
		Invoke("loadNineGameScene",3);
	}

	void loadNineGameScene()
	{
		Application.LoadLevel("SplashScene");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
