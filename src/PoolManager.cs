using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One pooled prefab: totalNo copies are made at start, and objList also holds any extra copies
/// created later.
/// </summary>
[System.Serializable]
public class PoolObject
{
	public GameObject obj;
	public int totalNo;
	public List<GameObject>objList = new List<GameObject>();
}

public class PoolManager : MonoBehaviour {

	public PoolObject[] poolObject;
	public GridLoader gridLoader;
	public int counter;


	void Start () {
		for (int i = 0; i < poolObject.Length; i++) {
			for(int j=0; j<poolObject[i].totalNo; j++)
			{
				GameObject a = Instantiate(poolObject[i].obj) as GameObject;
				a.SetActive(false);
				poolObject[i].objList.Add(a);
				counter++;
			}
		}
		// The grid loader waits one second, presumably so it starts only after the pools are
		// filled.
		Invoke("EnableGridLoader",1f);
	}
	
	private void EnableGridLoader()
	{
		gridLoader.enabled=true;
	}

	//Return the list for that particular object.
	public List<GameObject> FindList(GameObject loPoolObject)
	{
		//loop through potion objects
		for (int i = 0; i < poolObject.Length; i++) {
			//check the name of the object to the name of tht pooled object
			if(poolObject[i].obj.name.Contains(loPoolObject.name))
			{
				//return the reference to its object list
				return poolObject[i].objList;
			}
		}
		//if object not found return null to diaplay soume error
		return null;
	}

	//Returns an inactive object from the array
	public GameObject AvilableGameObject(List<GameObject> objectList)
	{
		// An empty list leaves gameObj null, and the Instantiate after the loop then receives
		// null.
		GameObject gameObj =null;
		//loop through object 
		foreach(GameObject obj in objectList)
		{
			gameObj=obj;							//Store the reference of the ofject
			//checl if the object is active
			if(! gameObj.activeSelf)
			{
				gameObj.SetActive(true);			//Active the object
				return gameObj;						//return the reference to grid loader class
			}
		}
		// if all the object in the array are active duplocate it so that more are available

		gameObj = Instantiate(gameObj) as GameObject;//store the refernce of the new object
		objectList.Add(gameObj);						//add the new object to object array
		return gameObj;									//return the refrenece to grid loader class
	}
	
	
	/// <summary>
	/// instead of destroying object i am knocking objects inside inactive.
	/// </summary>
	/// <param name="loGameObject">
	/// A <see cref="Transform"/>
	/// </param>
	public IEnumerator DestroyObject(Transform loGameObject)
	{
		List<Transform> list = new List<Transform>();
		foreach( Transform loTrans in loGameObject )
			if( loTrans.tag != "TrainSignal" && loTrans.tag != "WaterProperty" )
				list.Add( loTrans );
		
		foreach(Transform childObj in list)
		{
			childObj.parent = null;
			childObj.gameObject.SetActive(false);
		}
		loGameObject.gameObject.SetActive(false);
		yield return new WaitForSeconds(.01f);
	}
}
