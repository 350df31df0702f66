/*
 * Holds an inspector-editable array of numeric rules, each record tagged with a set number.
 */
using UnityEngine;
using System;

[Serializable]
public class RulesDefinition
{
	public int setNo;
	public int jumpNo;
	public int numberOfCoins;
	public int minDensity;
}

public class RulesDeclaration : MonoBehaviour {

	public RulesDefinition [] rulesDefinition;
}
