/*
 * Holds one chip spot: its track row, position and parent strip.
 */
using UnityEngine;


[System.Serializable]
public class CoinPlacement
{
	public int step;
	public Vector3 coinPosition;
	public Transform parent;

}
