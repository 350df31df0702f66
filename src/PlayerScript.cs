/*
 * Drives the player car on a grid. Update reads touch swipes or arrow keys, and each Swipe method
 * checks for a StaticObject one unit ahead before setting movementDirection and calling
 * MovePlayer. MovePlayer snaps a target cell into newPos, and Update then eases the car toward it.
 * Update also raycasts down for Water and sideways for AI cars and routes either hit into
 * GameFinish, which runs once per game, plays the death, updates achievement counters and asks the
 * DeathHandler to show the death menu. Forward moves past the furthest row reached trigger
 * UpdateCash, and OnDestroy reports a death if GameFinish never ran.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {

	public MenuSystem menuSystem;
	public float movementSmoothness = 10f;
	public bool stopFloatFlag;
	public PlayerCarSelect playerCarSelect;
	public CashDisplay score;
	/// <summary>
	/// The Update check turns playerLeftLimitFlag on once x exceeds this by 0.02, and SwipeLeft (a
	/// +x step) is refused while it is on.
	/// </summary>
	public float leftXpositionLimit = 4f;
	/// <summary>
	/// Mirror of the left limit for -x steps: playerRightLimitFlag turns on once x drops 0.02 below
	/// this value.
	/// </summary>
	public float rightXpositionLimit = -4f;
	public GameObject gameStartTapAnimation;
	/// <summary>
	/// Cleared by the first MovePlayer call, which is also what sets Global.isGameStart.
	/// </summary>
	private bool gameStartTapAnimationFlag = true;
	public bool playerMovementFlag = true;
	public Collider tileCollapse;
	public Collider tileShake;
	public Transform traiParticle;
	public TutorialScript tutorial;
	public AchievementScript achievement;
	
	/// <summary>
	/// Unit step for the next MovePlayer: +z is forward (SwipeDown), -z is back (SwipeUp), +x is
	/// left and -x is right.
	/// </summary>
	private Vector3 movementDirection;
	public Vector3 newPos;
	public Vector3 previousPos;
	public bool moveFlag;
	public bool playerLeftLimitFlag;
	public bool playerRightLimitFlag;
	public GridLoader gridLoader;
	/// <summary>
	/// Net forward rows since the run began; compared with Global.currentMoves to decide when a
	/// forward move earns cash.
	/// </summary>
	private int tempMoveCounter;
	private Vector3 firstPressPos;
	private Vector3 secondPressPos;
	private Vector3 currentSwipe;
	private bool moveVertical;
	private bool moveHorizontal;
	public bool stopBackFlag;
	public GameObject floatingObj;
	public bool floatWithObjectsFlag;
	private RaycastHit hit;
	
	public AnimationHandler playerAnim;
	public DeathHandler deathHandler;
	public AudioManager audioScript;
	
	private bool isDeathMenuCalled;
	
	public int idleTimeCounter;
	private int floatTimeCounter;
	/// <summary>
	/// Time stamp of the next one-second tick, shared by the idle count and the floating count.
	/// </summary>
	private float tempTimecounter;
	private int rumbleTimeCounter;
	private float tempRumbleTimecounter;
	
	public bool isOnRumbleGround;
	/// <summary>
	/// Cleared on a water death so Update stops pulling x toward floatingObj.
	/// </summary>
	private bool suctionFalg=true;
	public GameObject playerFocus;
	public GameObject dreadRedFlashCone;
   	public Collider playerCollider;
	
	/// <summary>
	/// Rebuilt each frame, inset by touchAreaOffset/2 pixels on every side; a swipe whose press
	/// starts outside it is ignored.
	/// </summary>
	public Rect swipeArea;
	private float height;
	void Start () {
		newPos = transform.position;
		previousPos = newPos;
		movementDirection = new Vector3(0,0,-1);
		playerAnim = GetComponent<AnimationHandler> ();
		
		Global.inGameChips = 0;
		deathHandler.GamePlaySessionStart();
		AchievementScript.playerStraightRun = 0;
		
		// Stamping the current time makes the first idle and rumble ticks due on the first frame.
		tempTimecounter = Time.time;
		tempRumbleTimecounter = Time.time;
		
		if(Global.playerCarID==13 || Global.playerCarID==14)
		{
			StartCoroutine("FadeInAudio");
		}
	}
	
	float tapOffset= 20f;
	float touchAreaOffset=30;
	// Update is called once per frame
	void Update () {
		// While paused (timeScale 0), no input, movement, death checks or achievement ticks run.
		if(Time.timeScale==0) return;
		// A downward ray of up to 100 units that finds Water ends the run as a suction death, but
		// only while not riding a floating object and only after the first move.
		if(Physics.Raycast(transform.position,-Vector3.up,out hit,100) && !floatWithObjectsFlag && Global.isGameStart)
		{
			if(hit.collider.tag=="Water")
			{
				suctionFalg = false;
				GameFinish("SuctionDeath");
			}
		}
		
		if(playerMovementFlag)
		{
			//Idle achievement
			if(Time.time > tempTimecounter && !Global.isGameStart && Global.CurrentSateId.ID!=StateID.DeathMenu)
			{
				tempTimecounter = Time.time+1f;
				idleTimeCounter++;
				
				if(idleTimeCounter==25)
				{
					achievement.CheckIdleOnStartAchievementComplete();
				}
			}
			
			//stay on rumble line achievement
			if(isOnRumbleGround && Time.time > tempRumbleTimecounter)
			{
				tempRumbleTimecounter = Time.time+1f;
				rumbleTimeCounter++;
				if(rumbleTimeCounter==10)
				{
					rumbleTimeCounter=0;
					achievement.CheckForStayOnRumbleGround();
				}
			}
			
			//To check player is crossing left limit
			if(transform.position.x-0.02f >= leftXpositionLimit)
			{
				playerLeftLimitFlag =true;
			}
			else
			{
				playerLeftLimitFlag =false;
			}
			
			//To check player is crossing right limit
			if(transform.position.x+0.02f <= rightXpositionLimit)
			{
				playerRightLimitFlag =true;
			}
			else
			{
				playerRightLimitFlag =false;
			}
			// On a 1080-pixel-wide screen with offset 30, the rect starts at x 15 and spans 1050
			// pixels, leaving a 15-pixel margin on each side.
			swipeArea = new Rect((Screen.width-(Screen.width-touchAreaOffset))/2,(Screen.height-(Screen.height-touchAreaOffset))/2,Screen.width-touchAreaOffset,Screen.height-touchAreaOffset);
			//Touch control implementaion for player move.
			if(playerFocus.transform.localScale.x>50f && Input.touchCount>0)
			{
				switch (Input.GetTouch (0).phase) 
				{
				case TouchPhase.Began:
					playerAnim.PlayerSwipeAnimation(true);
					firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					break;
				case TouchPhase.Ended:
					{
						if(!swipeArea.Contains(firstPressPos))
						{
							playerAnim.PlayerSwipeAnimation(false);
							return;
						}
						playerAnim.PlayerSwipeAnimation(false);	
						secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
						Vector2 direction = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
						float directionAbsX = Mathf.Abs(direction.x);
						float directionAbsY = Mathf.Abs(direction.y);
						// A release within 20 pixels of the press on both axes counts as a tap and
						// moves the car forward.
						if((directionAbsX <= tapOffset && directionAbsY <= tapOffset))
						{
							SwipeDown();
						}
						else
						{
							direction.Normalize();
							
							float SCalc1 = Mathf.Abs(direction.x);
							float SCalc2 = Mathf.Abs(direction.y);
							
							// The larger normalized component picks the axis, so a drag of (-60,
							// 30) moves left; an exact diagonal with equal components moves
							// nowhere.
							if(SCalc1 > SCalc2)
							{
								
								if(direction.x < 0)
								{
									
									SwipeLeft();
									
								}else if(direction.x > 0)
								{
									
									SwipeRight();
									
								}
								
							}else if(SCalc1 < SCalc2){
								
								if(direction.y < 0)
								{
									
									SwipeDown();
									
								}else if(direction.y > 0)
								{
									
									SwipeUp();
									
								}	
							}
						}
						break;
					}
				}
			}
			//for testing in pc
			if(Input.GetKeyDown(KeyCode.DownArrow))
			{
				SwipeDown();
			}
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				SwipeUp();
			}
			if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				SwipeLeft();
			}
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				SwipeRight();
			}
			
			// Shares tempTimecounter with the idle tick; five floating seconds trigger the check,
			// and only SwipeDown resets the count.
			if(floatWithObjectsFlag && Time.time > tempTimecounter)
			{
				tempTimecounter = Time.time+1f;
				floatTimeCounter++;
				if(floatTimeCounter==5)
				{
					achievement.CheckForStayOnFloatingObject();
				}
			}
			
			if(moveFlag)
			{
				// Lerp by a factor of the frame time eases toward newPos; moveFlag stays true until
				// the car is within Vector3's == tolerance of it.
				transform.position = Vector3.Lerp(transform.position, newPos, movementSmoothness * Time.deltaTime);
				if(transform.position == newPos)
				{
					moveFlag=false;
				}
				// After the car steps off a floating object, its collider stays off until it is
				// within 0.15 of the target z.
				if(stopFloatFlag)
				{
					if(Mathf.Abs(transform.position.z-newPos.z)<0.15f)
					{
						stopFloatFlag =false;
						playerCollider.enabled = true;
					}
				}
			}
			if(floatWithObjectsFlag && suctionFalg)
			{
				transform.position = new Vector3(Mathf.Lerp(transform.position.x,floatingObj.transform.position.x,Time.time),transform.position.y,transform.position.z);
			}
			// A 0.5-unit ray to each side detects an AI car alongside. The pending cash award is
			// cancelled and the collider disabled before the death runs, and the car-specific
			// effects below apply even if GameFinish returned early.
			if (Physics.Raycast (transform.position,Vector3.left,out hit,0.5f) && hit.collider.tag == "AI") {
				CancelInvoke("UpdateCash");
				playerCollider.enabled = false;
				GameFinish("CollisionDeath");
				if(Global.playerCarID==Global.FLOWER_POWER_CAR)
				{
					traiParticle.parent = hit.transform;
				}
				if(Global.playerCarID==Global.SELFIE_CAR)
				{
					// The selfie car jumps to the hit car's z and removes every AI car under that
					// car's parent track.
					transform.position = new Vector3(transform.position.x,transform.position.y,hit.transform.position.z);
					ClearTrackForSelfiCar(hit.transform.parent);
				}
			}
			if (Physics.Raycast (transform.position,Vector3.right,out hit,0.5f) &&  hit.collider.tag == "AI") {
				CancelInvoke("UpdateCash");
				playerCollider.enabled = false;
				GameFinish("CollisionDeath");
				if(Global.playerCarID==Global.FLOWER_POWER_CAR)
				{
					traiParticle.parent = hit.transform;
				}
				if(Global.playerCarID==Global.SELFIE_CAR)
				{
					transform.position = new Vector3(transform.position.x,transform.position.y,hit.transform.position.z);
					ClearTrackForSelfiCar(hit.transform.parent);
				}
			}
		}
	}
	
	/// <summary>
	/// Method to move the player from one position to another
	/// </summary>
	private void MovePlayer(){
		newPos = transform.position + movementDirection;
		// Rounding x and z keeps targets on whole-unit cells even mid-glide: from (2.97, 0.2,
		// 5.02), a forward step targets (3, 0.2, 6).
		newPos = new Vector3(Mathf.Round(newPos.x),0.2f,Mathf.Round(newPos.z));
		previousPos = newPos;
		moveFlag=true;
		// The first move of a run starts the game, which arms the water check and GameFinish.
		if(gameStartTapAnimationFlag)
		{
			gameStartTapAnimationFlag = false;
			Global.isGameStart = true;
			gameStartTapAnimation.SetActive(false);
			if(Global.playerCarID==13 || Global.playerCarID==14)
			{
				dreadRedFlashCone.SetActive(false);
				StartCoroutine("FadeOutAudio");
			}
		}
		// In the tutorial, the collapse and shake tile colliders are switched on at the first
		// move.
		if(Global.isTutorial)
		{
			tileCollapse.enabled = true;
			tileShake.enabled = true;
		}
		if(Global.playerCarID==Global.SELFIE_CAR)
			playerAnim.SelfiCarHashTag();
	}
	
	private IEnumerator FadeInAudio() {
		// Raises the selected car's volume by 0.07 every 0.2 seconds until it reaches 0.5; from 0
		// that takes eight steps and ends at 0.56.
		while(Global.selectedPlayerCar.GetComponent<AudioSource>().volume<0.5f) 
		{
			Global.selectedPlayerCar.GetComponent<AudioSource>().volume= Global.selectedPlayerCar.GetComponent<AudioSource>().volume + 0.07f;
			yield return new WaitForSeconds(0.2f);
		FadeOutAudio();}
	}
	
	private IEnumerator FadeOutAudio(){
		// Lowers the volume by 0.01 every 0.2 seconds while it is above zero, so fading from 0.5
		// takes about ten seconds.
		while(Global.selectedPlayerCar.GetComponent<AudioSource>().volume>0f) 
		{
			Global.selectedPlayerCar.GetComponent<AudioSource>().volume= Global.selectedPlayerCar.GetComponent<AudioSource>().volume - 0.01f;
			yield return new WaitForSeconds(0.2f);
		FadeOutAudio();}
		
	}
	
	/// <summary>
	/// To move player Up
	/// </summary>
	void SwipeUp()
	{
		if(!CheckForStaticObject(new Vector3(0,0,-1)))
		{
			audioScript.PlayAudio("Move");
			playerAnim.MoveBack();
			tempMoveCounter--;
			// A parented car is detached and its rotation reset before the move, so the step is
			// taken along world axes.
			if(transform.parent!=null)
			{
				transform.parent = null;
				transform.eulerAngles = new Vector3(0,0,0);
			}
			AchievementScript.playerStraightRun = 0;
			movementDirection = new Vector3(0,0,-1);
			MovePlayer();
			stopBackFlag = false;
			// Stepping off a floating object disables the collider until Update clears
			// stopFloatFlag near the target z.
			if(floatWithObjectsFlag)
			{
				stopFloatFlag = true;
				floatWithObjectsFlag = false;
				playerCollider.enabled = false;
			}
		}

	}
	
	/// <summary>
	/// To move player down
	/// </summary>
	void SwipeDown()
	{
		if(!CheckForStaticObject(new Vector3(0,0,1)))
		{
			audioScript.PlayAudio("Move");
			playerAnim.MoveForward();
			tempMoveCounter++;
			//To check wheather the player is traveling a new tile and for cash calculation.
			if(tempMoveCounter>Global.currentMoves)
			{
				// The 0.1-second delay lets a side collision in that window cancel the award
				// through CancelInvoke.
				Invoke("UpdateCash",0.1f);
			}
			if(transform.parent!=null)
			{
				transform.parent = null;
				transform.eulerAngles = new Vector3(0,0,0);
			}
			achievement.CheckStraightRunAchievementComplete();
			movementDirection = new Vector3(0,0,1);
			// Call to function to change position.
			MovePlayer();
			stopBackFlag = false;
			if(floatWithObjectsFlag)
			{
				stopFloatFlag = true;
				floatWithObjectsFlag = false;
				playerCollider.enabled = false;
			}
			// A forward step leaves rumble ground and restarts the floating count.
			isOnRumbleGround = false;
			floatTimeCounter = 0;
		}
	}
	
	/// <summary>
	/// To move player left
	/// </summary>
	void SwipeLeft()
	{
		// A left (+x) step is blocked by a StaticObject one unit away or by the left limit flag;
		// side steps end floating without disabling the collider.
		if (!CheckForStaticObject(new Vector3 (1, 0, 0)) && !playerLeftLimitFlag) {
			floatWithObjectsFlag = false;
			audioScript.PlayAudio("Move");
			playerAnim.MoveLeft();
			AchievementScript.playerStraightRun = 0;
			movementDirection = new Vector3 (1, 0, 0);
			// Call to function to change position.
			MovePlayer();
		}
	}
	
	/// <summary>
	/// To move player right
	/// </summary>
	void SwipeRight()
	{
		if (!CheckForStaticObject(new Vector3 (-1, 0, 0)) && !playerRightLimitFlag) {
			floatWithObjectsFlag = false;
			audioScript.PlayAudio("Move");
			playerAnim.MoveRight();
			AchievementScript.playerStraightRun = 0;
			movementDirection = new Vector3 (-1, 0, 0);
			// Call to function to change position.
			MovePlayer();
		}
	}
	
	
	
	/// <summary>
	/// Method to logic for finish the game
	/// </summary>
	/// <param name="deathType">
	/// A <see cref="System.String"/>
	/// </param>
	public void GameFinish(string deathType)
	{
		// This guard makes the rest run once per game, so a second call in the same frame, such as
		// from the other side ray, returns here.
		if(Global.isGameStart==false) return;
		playerMovementFlag = false;
		Global.isGameStart = false;
		// Passed to ShowDeathMenu: suction and collision deaths send their own name, while both
		// camera cases send Death. An unlisted deathType leaves Global.DeathType unchanged.
		string deathCause = "Death";
		AchievementScript.totalDie++;
		switch(deathType)
		{
			case "SuctionDeath":
				deathCause = "SuctionDeath";
				Global.DeathType = "SuctionDeath";
				playerAnim.SuctionDeath();
				audioScript.PlayAudio("SuctionDeath");
				// continueSuctionDeath counts suction deaths in a row; camera and collision deaths
				// reset it to 0.
				AchievementScript.continueSuctionDeath ++;
				break;
			case "CameraDeath":
				Global.DeathType = "CameraDeath";
				playerAnim.CameraDeath();
				audioScript.PlayAudio("CameraDeath");
				AchievementScript.continueSuctionDeath = 0;
				break;
			case "CollisionDeath":
				Global.DeathType = "CollisionDeath";
				audioScript.premiumCarAudioPlay(Global.playerCarID);
				playerAnim.CollisionDeath();
				deathCause = "CollisionDeath";
				AchievementScript.continueSuctionDeath = 0;
				break;
			case "CameraSuction":
				Global.DeathType = "CameraSuction";
				audioScript.PlayAudio("SuctionDeath");
				playerAnim.SuctionDeath();
				AchievementScript.continueSuctionDeath ++;
				break;
		}
		deathHandler.SetFlurryAnalyticsOnGameOver();
		achievement.CheckForDieAchievementComplete();
		deathHandler.StartCoroutine("ShowDeathMenu",deathCause);
		isDeathMenuCalled = true;
	}
	
	/// <summary>
	/// Method to update cash
	/// </summary>
	private void UpdateCash()
	{
		// Raising currentMoves moves the bar that SwipeDown compares tempMoveCounter against.
		Global.currentMoves++;
		achievement.CheckScoreAchievementComplete();
		score.UpdateCash(newPos);
	}
	
	private bool CheckForStaticObject(Vector3 temp)
	{
		bool flag = false;
		// Only the first collider within one unit is checked, and the move is blocked only when
		// that collider is tagged StaticObject.
		if(Physics.Raycast(transform.position,temp,out hit,1) && hit.collider.tag == "StaticObject")
			flag = true;
		return flag;
	}
	
	/// <summary>
	/// To clear all instanctiate ai car.
	/// </summary>
	/// <param name="track">
	/// A <see cref="Transform"/>
	/// </param>
	public void ClearTrackForSelfiCar(Transform track)
	{
		// Destroy takes effect at the end of the frame, so child indices stay valid while the loop
		// runs.
		for(int i=0, max=track.childCount; i<max; i++)
		{
			if(track.GetChild(i).tag=="AI")
			{
				Destroy(track.GetChild(i).gameObject);
			}
		}
	}
	
	void OnDestroy()
	{
		try{
			// If the car is destroyed before GameFinish has run, the run is still counted as a
			// death and recorded as CameraDeath, and the menu is shown when the handler's object
			// is active.
			if(!isDeathMenuCalled && deathHandler!=null)
			{
				AchievementScript.totalDie++;
				
				Global.DeathType = "CameraDeath";
				deathHandler.SetFlurryAnalyticsOnGameOver();
				achievement.CheckForDieAchievementComplete();
				
				if(deathHandler.gameObject.activeSelf)
					deathHandler.StartCoroutine("ShowDeathMenu","Death");
			}
		}
		catch(System.Exception)
		{
			
		}
	}
}
