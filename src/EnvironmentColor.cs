/*
 * Pairs a shared material with one color per city index.
 */
using UnityEngine;


[System.Serializable]
public class EnvironmentColor
{
	public Material material;
	public Color[] cityColors;
}
