/*
 * Activates the car chosen by Global.playerCarID, stores it in Global.selectedPlayerCar, and hands
 * that car's collision particle to the animation handler.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCars
{
	public GameObject userCar;
	public GameObject carCollisionParticle;
}

public class PlayerCarSelect : MonoBehaviour {
	
	public PlayerCars[] playerCar;
	public AnimationHandler playerAnimation;
	
	public void SelectPlayerCar()
	{
		try
		{	
			// Global.playerCarID indexes playerCar directly; any exception in this block is caught
			// and ignored.
			playerCar[Global.playerCarID].userCar.SetActive(true);
			Global.selectedPlayerCar = playerCar[Global.playerCarID].userCar;
			playerAnimation.enabled = true;
			playerAnimation.collisionDeathPatical = playerCar[Global.playerCarID].carCollisionParticle;
		}
		catch(System.Exception e)
		{
		}
	}
}
