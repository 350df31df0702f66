/*
 * Minimal menu state that enables its Update only while current. On Escape or OnBack it returns to
 * the death menu if it was entered from there, and to the main menu otherwise.
 */
using UnityEngine;

public class fbShareState : MenuState {
	
	// Use this for initialization
	void Awake () {
		enabled = false;
		stateID = StateID.fbShare;
	}
	
	public override void OnEnter()
	{
		enabled = true;
	}
	
	public override void OnExit()
	{
		enabled = false;
	}
	
	public override void OnBack()
	{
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
}
