/*
 * Pauses all audio on start; loadNextScene shows the loading panel and loads the menu scene
 * asynchronously in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {
	
	public GameObject loadingPanel;
	
	// Use this for initialization
	void Start () 
	{
		AudioListener.pause = true;
	}
	
	void loadNextScene()
	{
		loadingPanel.SetActive(true);
		StartCoroutine(LoadLevelWithAsync());
	}
	
	IEnumerator LoadLevelWithAsync()
	{
		AsyncOperation async = Application.LoadLevelAsync("menu");
		while (!async.isDone) 
		{
			yield return async;
		}
	}
	
}
