/*
 * Holds the menu states and switches between them. changeState exits the current state, records
 * where the new one came from unless the move is a return, publishes it to Global.CurrentSateId
 * and enters it. Start picks GamePlay or MainMenu from Global.isGamePlayState.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuSystem : MonoBehaviour {
	
	public List<MenuState> states;
	public GameObject exitMenu	,playButton;
	public AudioListener audioListner;
	
	private StateID currentStateID;
	private MenuState currentState;

	public static bool firstRun = true;
	
	public StateID CurrentStateID 
	{
		get
		{
			return currentStateID;
		}
	}
	
	public MenuState CurrentState
	{
		get
		{
			return currentState;
		}
	}

	void Awake()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;
	}
	// Use this for initialization
	void Start () {
		audioListner.enabled = true;
		currentStateID = StateID.NullStateID;
		// states[0] must exist, because it is the state the first changeState call exits.
		currentState = states[0];

		if(Global.isGamePlayState)
		{
			changeState(StateID.GamePlay,false);			
		}
		else
		{
			changeState(StateID.MainMenu,false);
		}
	
	}
	
	public void AddState(MenuState s)
	{
		if(s == null)
		{
		}
		
		// An empty list takes the first state as current. Later states are added only if no listed
		// state has the same ID.
		if(states.Count == 0)
		{
			states.Add(s);
			currentState = s;
			currentStateID = s.ID;
			return;
		}
		
		foreach(MenuState state in states)
		{
			if(state.ID == s.ID)
			{
				return;	
			}
		}
		states.Add(s);
			
	}
	
	public void DeleteState(StateID id)
	{
		// The main menu is never removed.
		if(id == StateID.MainMenu)
		{
			return;	
		}
		foreach(MenuState s in states)
		{
			if(s.ID == id)
			{
				states.Remove(s);
				break;
			}
		}
	}
	
	public void changeState(StateID id,bool fromback)
	{
		// An ID with no matching state leaves the current state unchanged, and the first match
		// wins.
		foreach(MenuState s in states)
		{
			if(s.ID == id)
			{
				currentState.OnExit();
				
				// With fromback true the target keeps its earlier backID, so going back does not
				// make the two states point at each other.
				if(!fromback)
				{
					s.backID = currentState.ID;
				}
				currentState = s;
				currentStateID = s.ID;
				Global.CurrentSateId = s;
				currentState.OnEnter();
				break;
			}
		}
	}
	
	public void onBackClicked()
	{
		currentState.OnBack();
	}

	public void onInAppPurchaseClick()
	{
		changeState(StateID.InAppPurchase,false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.R))
		{
			PlayerPrefs.DeleteAll();
		}
	}
}
