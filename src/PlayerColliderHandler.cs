/*
 * Reacts to the player's trigger contacts by checking the other collider's tag or name, then
 * updates the parent player's script flags, the global chip counts, audio and tutorial animations.
 * Hitting an "AI" object turns this collider off and ends the run through GameFinish. Every check
 * is a separate if, so an object that matches several tests runs each of them.
 */
using UnityEngine;

public class PlayerColliderHandler : MonoBehaviour {
	public AnimationHandler playerAnim;
	public DeathHandler deathHandler;
	public CashDisplay score;
	public TutorialScript tutorial;
	public AchievementScript achievement;
	public AudioManager audioScript;
	public PlayerScript parentPlayerScript;
	public GameObject parentPlayer;
	public AudioClip goldChip,chip;
	public AudioSource chipSound;

	void OnTriggerEnter (Collider obj)
	{
		if (obj.gameObject.tag == "AI") {
			CancelInvoke ("UpdateCash");
			// Turning off this collider stops any further trigger events once the collision death
			// has started.
			collider.enabled = false;		
			parentPlayerScript.GameFinish("CollisionDeath");
			
			if(Global.playerCarID == Global.FLOWER_POWER_CAR){
				parentPlayerScript.traiParticle.parent = obj.transform;
			}
			if(Global.playerCarID == Global.SELFIE_CAR){
				parentPlayer.transform.position = new Vector3(parentPlayer.transform.position.x,parentPlayer.transform.position.y,obj.transform.position.z);
				parentPlayerScript.ClearTrackForSelfiCar(obj.transform.parent);
			}			
		}

		if (obj.gameObject.tag == "Bridge") {
			// Sets the player's z to newPos.z, stops movement and floating, and marks the death as
			// by float for achievements.
			parentPlayer.transform.position = new Vector3(parentPlayer.transform.position.x,parentPlayer.transform.position.y,parentPlayerScript.newPos.z);
			parentPlayerScript.playerMovementFlag = false;
			parentPlayerScript.floatWithObjectsFlag = false;
			AchievementScript.isDeathByFloat = true;
		}

		if (obj.gameObject.tag == "FloatingObject") {
			parentPlayerScript.idleTimeCounter = 0;
			audioScript.PlayAudio ("FloatingBody");
			parentPlayerScript.floatingObj = obj.gameObject;
			parentPlayerScript.floatWithObjectsFlag = true;
			parentPlayerScript.stopFloatFlag = true;
		}
		
		if (obj.gameObject.tag == "Chips") {
			// Car ID 23 gets five chips per pickup instead of one, so a total of 10 becomes 15.
			if (Global.playerCarID == 23) {
				Global.totalChips += 5;
				Global.inGameChips += 5;
			} else {
				Global.totalChips++;
				Global.inGameChips++;
			}
			score.UpdateCash (parentPlayerScript.newPos);			
			achievement.CheckForCoinCollect ();
			if (Global.isSoundOn) {
				if (Global.playerCarID == 23) {
					chipSound.PlayOneShot(goldChip);
				} else {
					chipSound.PlayOneShot(chip);
				}
			}	
			// Deactivating the chip stops the same pickup from being counted again.
			obj.gameObject.SetActive(false);
		}

		// A static object only halts movement while the player is not floating with an object.
		if (obj.tag == "StaticObject" && !parentPlayerScript.floatWithObjectsFlag) {
			parentPlayerScript.moveFlag = false;
		}
		
		if (obj.gameObject.tag == "StaticWaterObject") {	
			audioScript.PlayAudio ("FloatingBody");
		}

		if (obj.name == "TapDown") {
			tutorial.TapDownAnimation();
		}
		if (obj.name == "SwipeRight") {
			tutorial.SwipeRightAnimation();
		}
		if (obj.name == "SwipeLeft") {
			tutorial.SwipeLeftAnimation();
		}		
		if (obj.name == "SwipeBack") {
			tutorial.SwipeBackAnimation();
		}		
		if (obj.name == "ChipTutorialAnimation") {
			// Adds the tutorial chip event to Global.flurryEventList as one comma-separated
			// string.
			Global.flurryEventList.Add (EventName.Gameplay_Tutorial_Collect_Chips + "," + ProductDetail_1.TUTORIAL_COIN_COLLECTED + "," + ProductDetail_2.EMPTY + "," + ProductDetail_3.EMPTY + "," + ProductDetail_4.EMPTY + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.AMOUNT + "," + CurrencyBalance.BALANCE_CURRENCY);
			tutorial.ChipTutorialAnimation();
		}		
		if (obj.name == "TutorialCollider") {
			tutorial.DisableAllSwipeAnimation();
		}
			if(obj.name == "Hscore marker") {
				// Turning off the marker's collider means its sound plays only on the first
				// contact.
				obj.enabled = false;
			obj.audio.Play();
		}
		if(obj.name == "ShakeTiles"){
			parentPlayerScript.isOnRumbleGround = true;
		}
	}
}
