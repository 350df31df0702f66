/*
 * Menu state that hands a score message to Android's share chooser and also opens mail and form
 * links. MenuSystem calls OnEnter and OnExit to switch this component's Update on and off. Both
 * the back target and the share text depend on backID, which MenuSystem.changeState sets on entry.
 */
using UnityEngine;
using System.Collections;

public class IntentShareState : MenuState {

	// Use this for initialization
	void Awake () {
		// Starts disabled, so Update and its Escape polling run only after MenuSystem enters this
		// state.
		enabled = false;
		stateID = StateID.IntentShare;
	}

	public override void OnEnter()
	{
		enabled = true;
		// Creates the shared event list if it does not exist yet, so later Add calls on
		// Global.flurryEventList have a list to write to.
		if (Global.flurryEventList == null) {
			Global.flurryEventList = new System.Collections.Generic.List<string>();	
		}
	}
	
	public override void OnExit()
	{
		enabled = false;
	}
	
	public override void OnBack()
	{
		// The true flag leaves the target's own backID unchanged.
		if(backID != StateID.DeathMenu)
			GetComponent<MenuSystem>().changeState(StateID.MainMenu,true);
		else
			GetComponent<MenuSystem>().changeState(StateID.DeathMenu,true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			OnBack();
		}
	}

	public void ShareIntent()
	{	
		// The Java bridge calls run only outside the editor.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject  intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriclass = new AndroidJavaClass("android.net.Uri");
		
			string sub = string.Empty;
			// Coming from the death menu, the message reports Global.currentMoves for the run just
			// played as well as the top score in Global.totalMove; otherwise it reports only the
			// top score.
			if(backID != StateID.DeathMenu)
			{
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"My top score in Bring Me Home is "+Global.totalMove+ ". Can you beat me? : https://play.google.com/store/apps/details?id=com.nordenex.bmh");
			}
			else
			{
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"I just scored "+Global.currentMoves+ " in Bring Me Home. My top score is "+Global.totalMove+". Can you beat me? : https://play.google.com/store/apps/details?id=com.nordenex.bmh");
			}
			intentObject.Call<AndroidJavaObject>("setType","text/*");
			
			// The intent is started from the running activity, which is read from UnityPlayer's
			// static currentActivity field.
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			currentActivity.Call("startActivity",intentObject);

			if(Input.GetKey(KeyCode.Escape))
			{
				OnBack();
			}
		}
	}
	public void sendEmail()
	{
		string email = WWW.EscapeURL("feedback@mail.example");
		string mailer = string.Format("mailto:" +email + "?subject=Feedback Mail");
		Application.OpenURL(mailer);
	}

	public void fillTheForm()
	{
		Application.OpenURL("https://docs.google.com/forms/d/FORM_ID/viewform"); 

	}
	IEnumerator waitForTime (float waitTime){
		yield return new WaitForSeconds(waitTime);
	}
}
