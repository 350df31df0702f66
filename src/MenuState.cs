/*
 * Base class for menu screens: MenuSystem finds each one by its ID and calls OnEnter, OnExit and
 * OnBack.
 */
using UnityEngine;

public class MenuState : MonoBehaviour {
	
	protected StateID stateID;
	[HideInInspector]
	public StateID backID;
	
	public StateID ID
	{
		get
		{
			return stateID;
		}
	}
	
	public virtual void OnEnter()
	{				
	}
	
	public virtual void OnExit()
	{
	}
	
	public virtual void OnBack()
	{
	}

	void OnApplicationPause()
	{
	}
}
