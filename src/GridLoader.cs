/*
 * Builds the endless track one strip at a time from level data held in Global arrays, and places
 * obstacles, traffic, floating pods and chips on each strip. OnEnable picks the city and look from
 * the selected car, colors the shared materials, then calls LoadTrack thirty times. LoadTrack
 * reads a new level file every ten strips, lays each strip one unit further along z, and scans
 * forty obstacle cells for it while recording chip spots in coinPlacement. SetRuleForCoinPlacement
 * turns those spots into at most one chip per strip, spaced by the current rule's density.
 * Counters in Global and in this object carry position from call to call, so strips must be loaded
 * in order.
 */
using UnityEngine;
using System.Collections;


// Declaration of track object identifiers in obstacle placement data index
// Buildings
public class GridLoader : MonoBehaviour {

	/// <summary>
	/// Obstacle codes as stored in Global.obstaclesPlacementArray; LoadTrack uses a code's absolute
	/// value directly as the index into obstacles and its sign to pick the road side.
	/// </summary>
	public const int 		
		BMH_BUILDING_01 = 1,
		BMH_BUILDING_02 = 2,
		BMH_BUILDING_03 = 3,
		BMH_BUILDING_04 = 4,				
		BMH_BUILDING_05 = 5,
		BMH_BUILDING_06 = 6,
		BMH_BUILDING_07 = 7;
	// Trees
	public const int
		BMH_TREE_1 = 8,
		BMH_TREE_2 = 9,
		BMH_TREE_3 = 10,
		BMH_TREE_4 = 11,
		BMH_TREE_5 = 12,
		BMH_TREE_6 = 13;

	public const int 
		BMH_CHIP_1 = 14, 
		BMH_CHIP_2 = 15;

	/// <summary>
	/// Codes 17 to 23 form the moving range that LoadTrack handles by side and speed; 17 is never
	/// instantiated but handed to the strip's WaterObjectPooling.
	/// </summary>
	public const int
		BMH_POD_STATIC = 16,
		BMH_POD_MOVABLE = 17,
		BMH_POD_MOVABLE_2 = 5,
		BMH_POD_MOVABLE_3 = 6,
		BMH_POD_MOVABLE_4 = 7;

	public const int
		BMH_VEHICLE_1 = 18,
		BMH_VEHICLE_2 = 19,
		BMH_VEHICLE_3 = 20,
		BMH_VEHICLE_4 = 21,
		BMH_VEHICLE_5 = 22,
		BMH_VEHICLE_6 = 23;

	// HOVERCRAFT
	public const int 
		BHM_HOVERCRAFT_1 = 24;

	// City track objects
	public const int
		BMH_GROUND_01 = 4;

	public const int
		BMH_ROAD_01 = 0;

	public const int
		BMH_TRAINTRACK_01 = 12;

	public const int
		BMH_WATER_01 = 8;

	//---------------CITY----------------
	private const int BLUE_CITY 	 	   = 0;
	private const int PINK_CITY 	 	   = 1;
	private const int YELLOW_CITY 	 	   = 2;
	private const int GREEN_CITY 	 	   = 3;
	private const int BLACK_AND_WHITE_CITY = 4;
	private const int RANGO_REDHOT_CITY    = 5;
	/// <summary>
	/// ALL_CITY is not a city index: SetCityEnvironment turns it into a rotating pick of 0 or 1.
	/// </summary>
	private const int ALL_CITY 			   = 6;

	public RulesDeclaration rules;
	/// <summary>
	/// Index of the coin rule in force; from 3 on, the rule before it is reused for every strip.
	/// </summary>
	public int rulesArrayCounter;

	/// <summary>
	/// Chip spots found in the strip being loaded; refilled from index 0 for each strip, which
	/// yields at most 40.
	/// </summary>
	public CoinPlacement[] coinPlacement = new CoinPlacement[400];
	/// <summary>
	/// Set once every rule in rules has been used, ending the rule-by-rule phase.
	/// </summary>
	private bool cointPlacementFalg;

	public EnvironmentColor[] environmentColor;

	public PlayerCarSelect playerCarSelect;
	/// <summary>
	/// setCounter counts strips loaded, starting at 1 to match the rules' setNo; jump is the row a
	/// spot must exceed before the next chip goes down.
	/// </summary>
	private int setCounter = 1, jump = 1;
	
	public GameObject[] strips;						// List of possible track prefabs from wich to build level						
	public GameObject[] obstacles;					// List of possible obstacle prefabs to place on track
	public GameObject player;						// User's current car
	
	public Vector3 startTrackPos;					// Center point for building track
	private Vector3 newTrackPos;					// Current track location from start of track

	private int floatingChipsCounter = -1;
	/// <summary>
	/// Which forty-cell block of the obstacle array the next strip reads, 0 to 9.
	/// </summary>
	private int obstacleloadCounter;

	private int coinPlacementCounter;

	/// <summary>
	/// Row (z) of the strip being built; starting at -1 makes the first strip row 0, and obstacles
	/// and chip spots take it as their z.
	/// </summary>
	private int obstaclesZPosition = -1;

	public int firstLevelCounter = 30;
	
	public GameObject defaultTrackContainer;
	public GameObject tutorialTrack;
	public GameObject destroyOldObjects;
	public CameraScript cameraComponent;
	private GameObject currentTrack;
	public GameHandler gameHandler;
	
	/// <summary>
	/// True when the next LoadTrack must read a new level file; set again after every ten strips.
	/// </summary>
	private bool readDataFlag = true;

	public WeatherSelect weather;
	public int cityID;
	public GameObject[] stripsColor;
	
	public Color rastaCarStipColor;
	public GameObject[] raptileCarStrips;
	public Color raptileStripColor;
	private int rastaCarStripColorCounter,raptileCarStripColorCounter = 1;

	public Texture commonTextureBlackWhite;
	public Texture commonTexture;

	public CC_PhotoFilter photoFilter;
	public CC_Wiggle wingle;
	public CC_Levels levels;
	public Color blueTint;
	public Color redTint;
	public CC_FastVignette fastVignette;
	public GameObject moon;
	
	public GameObject goldChips;
	//for loading the track 30 at a cycle
	private int stripsLoadCounter;
	private WaterObjectPooling waterPooling;
	/// <summary>
	/// True while OnEnable builds its first fifteen strips, so moving obstacles on them start with
	/// their AI enabled.
	/// </summary>
	private bool isFirstLoad;

	/// <summary>
	/// Order matters: the car decides cityID and isShowWeather, and SetMaterialColor needs cityID
	/// before any strip is built.
	/// </summary>
	void OnEnable()
	{
		Global.handlerCounter = 0;
		stripsLoadCounter = 0;
		playerCarSelect.SelectPlayerCar();
		SelectRandomCity();
		SetMaterialColor();
		if(isShowWeather)
		weather.SelectRandomWeather(cityID);

		gameHandler.CallGameHandler();

		isFirstLoad = true;
		for(int i = 1; i<= firstLevelCounter; i++)
		{
			LoadTrack();
			// Clearing isFirstLoad after the fifteenth strip leaves strips 16 to 30 with their
			// prefabs' AI state.
			if( i == 15)
				isFirstLoad = false;
		}

		Time.timeScale = 1;
		StartCoroutine(waitforLoad());
	}

	private bool isFirstTrack = true; 
	public void LoadTrack()
	{
		obstaclesZPosition++;
		stripsLoadCounter ++;
		if(readDataFlag)
		{
			readDataFlag = false;
			// Level files come from gameLeveArray_1 until nineteen have been read, then from
			// gameLeveArray_2 in every later cycle.
			if(Global.isFirstLoadGameLevel)
				ReadXmlData.LoadMyData(gameHandler.gameLeveArray_1[Global.levelCounter++]);
			else
				ReadXmlData.LoadMyData(gameHandler.gameLeveArray_2[Global.levelCounter++]);

			// After the file at index 18 the counter wraps to 0, the first-load flag is dropped
			// and the game handler is called again.
			if(Global.levelCounter == 19)
			{
				Global.levelCounter = 0;
				if(Global.isFirstLoadGameLevel)
				{
					Global.isFirstLoadGameLevel =false;
					GetComponent<GameHandler>().loadGameLeveArrayFlag = false;
				}
				
				gameHandler.CallGameHandler();
			}

		}

		//Selects parameters for current portion of track
		if(isFirstTrack)
		{
			isFirstTrack = false;
			newTrackPos = startTrackPos;
		}
		else
			newTrackPos = newTrackPos + new Vector3( 0, 0, 1 );

		// Car 14 replaces each strip coded 4 with stripsColor 0, 1, 2, 3 in turn, and car 17
		// alternates raptileCarStrips 1 and 0; every branch advances handlerCounter exactly once.
		if(Global.playerCarID == 14 && Global.tracksPlacementArray[Global.handlerCounter] == 4)
		{
			Global.handlerCounter++;
			currentTrack = Instantiate(stripsColor[rastaCarStripColorCounter++])as GameObject;
			if(rastaCarStripColorCounter == 4)
				rastaCarStripColorCounter = 0;
		}
		else if(Global.playerCarID == 17 && Global.tracksPlacementArray[Global.handlerCounter] == 4)
		{
			Global.handlerCounter++;
			currentTrack = Instantiate(raptileCarStrips[raptileCarStripColorCounter])as GameObject;
			if(raptileCarStripColorCounter == 1)
				raptileCarStripColorCounter = 0;
			else
				raptileCarStripColorCounter = 1;
		}
		else
		{
			currentTrack = Instantiate( strips[Global.tracksPlacementArray[ Global.handlerCounter++ ]] ) as GameObject;
		}

		// Only z is set, x and y stay as in the prefab; strip n lies at startTrackPos.z + n.
		currentTrack.transform.position = new Vector3( currentTrack.transform.position.x, currentTrack.transform.position.y, newTrackPos.z );
		
		//Prepares loading of obstacle data for current portion of track		
		int zLimit=0;
		int zLimit1=0;
		// Each strip reads forty cells: block 2, for example, covers cells 80 to 119, and ten
		// blocks cover cells 0 to 399 before wrapping.
		if(obstacleloadCounter == 0)
		{
			zLimit = obstacleloadCounter * 40;
			zLimit1 = (obstacleloadCounter + 1) * 40;
		}
		else
		{
			zLimit = (obstacleloadCounter * 40);
			zLimit1 = ((obstacleloadCounter+1) * 40);
		}

		 obstacleloadCounter ++;
		
		if(obstacleloadCounter==10)
			obstacleloadCounter = 0;


		// k is the column within the strip, 0 to 39; obstacles shift left by k and chip spots sit
		// at x = 20 - k, so k 0 gives 20 and k 39 gives -19.
		int k = 0;
		for(int zCount = (zLimit); zCount < (zLimit1) ;zCount++)
		{
			//Checks data in obstacle placement array so it can place appropriate obstacle in appropriate place in track
			if(Global.obstaclesPlacementArray[zCount] != 0 && Global.obstaclesPlacementArray[zCount] != 14)			
			{
				// Code 0 is an empty cell, and 14 is passed over because chips are placed later by
				// SetRuleForCoinPlacement.
				GameObject newObstacle = null;
				if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_POD_MOVABLE)
				{
					// No pod object is created: the strip prefab's WaterObjectPooling shows one at
					// column k, so code 17 must only sit on strips that carry that component.
					waterPooling = currentTrack.GetComponent<WaterObjectPooling>();
				}
				else
					newObstacle = Instantiate( obstacles[ Mathf.Abs( Global.obstaclesPlacementArray[ zCount ] ) ] ) as GameObject;
				
				//If block checks for negative and positive items. Negative items are placed on left side of the road while positive items are places on right side.
				if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) >= BMH_POD_MOVABLE && Mathf.Abs(Global.obstaclesPlacementArray[zCount]) <= BMH_VEHICLE_6)
				{
					// Left-side items get directionFlag false, a -90 degree turn and child 1
					// hidden; right-side items hide child 0 instead.
					if(Global.obstaclesPlacementArray[zCount] < 0)
					{
						if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_POD_MOVABLE)
						{
							waterPooling.SetFloatingPods(k,false,isFirstLoad);
						}
						if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_5 || Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_6)
						{
							newObstacle.GetComponent<TrainAI>().directionFlag = false;
						}
						else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) != BMH_POD_MOVABLE)
						{
							newObstacle.GetComponent<AIScript>().directionFlag = false;
						}

						if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) != BMH_POD_MOVABLE)
						{
							newObstacle.transform.eulerAngles = new Vector3( 0, -90, 0 );
							
							// Deactivates directional ray on left side cars
							newObstacle.transform.GetChild(1).gameObject.SetActive(false);
						}
					}
					else
					{
						if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_POD_MOVABLE)
						{
							waterPooling.SetFloatingPods(k,true,isFirstLoad);
						}
						else
						{
							newObstacle.transform.GetChild(0).gameObject.SetActive(false);
						}
					}

					if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_1)
					{
						// Speeds rise with Global.currentMoves in three bands, 31-60, 61-149 and
						// 150 up; at 30 or fewer the prefab speed stays, and at 75 moves code 20
						// gets 3.5.
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<AIScript>().speed = 2.45f;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<AIScript>().speed = 3f;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<AIScript>().speed = 3.5f;
					}
					else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_2)
					{
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<AIScript>().speed = 2.5f;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<AIScript>().speed = 3f;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<AIScript>().speed = 3.5f;
					}
					else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_3)
					{						
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<AIScript>().speed = 3.2f;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<AIScript>().speed = 3.5f;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<AIScript>().speed = 4f;
					}
					else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_4)
					{
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<AIScript>().speed = 2.5f;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<AIScript>().speed = 3f;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<AIScript>().speed = 3.5f;
					}
					else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_5)
					{
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<TrainAI>().speed = 20;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<TrainAI>().speed = 25;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<TrainAI>().speed = 30;
					}
					else if(Mathf.Abs(Global.obstaclesPlacementArray[zCount]) == BMH_VEHICLE_6)
					{
						if(Global.currentMoves >= 31 && Global.currentMoves <= 60)
							newObstacle.GetComponent<TrainAI>().speed = 18;
						else if(Global.currentMoves >=61 && Global.currentMoves <= 149)
							newObstacle.GetComponent<TrainAI>().speed = 20;
						else if(Global.currentMoves >= 150)
							newObstacle.GetComponent<TrainAI>().speed = 25;
					}
					
					// Prefab AI is switched on only for the first fifteen strips; an obstacle
					// without AIScript gets its TrainAI enabled.
					if(isFirstLoad)
					{
						if(newObstacle != null)
						{
							if(newObstacle.GetComponent<AIScript>() != null)
								newObstacle.GetComponent<AIScript>().enabled = true;
							else
								newObstacle.GetComponent<TrainAI>().enabled = true;
						}
					}
				}
				
				// Code 17 has no object to move; every other obstacle goes to column k on this
				// row.
				if(newObstacle != null && Mathf.Abs(Global.obstaclesPlacementArray[zCount]) !=17)
				{
					newObstacle.transform.position = new Vector3( newObstacle.transform.position.x -k, newObstacle.transform.position.y, obstaclesZPosition );
				}
				// Only a positive 16 is recorded as a chip spot, at the pod's own column.
				if(Global.obstaclesPlacementArray[zCount] == 16)
				{
					coinPlacement[coinPlacementCounter].step = obstaclesZPosition;
					coinPlacement[coinPlacementCounter].coinPosition = new Vector3(20-k,-0.19f,obstaclesZPosition);
					coinPlacement[coinPlacementCounter++].parent = currentTrack.transform;
				}
				if(floatingChipsCounter < obstaclesZPosition)
				{
					if(Global.obstaclesPlacementArray[zCount] == 17 || Global.obstaclesPlacementArray[zCount] == -17)
					{
						floatingChipsCounter = obstaclesZPosition + Random.Range(3,5);
					}
				}

				if(newObstacle != null)
				{
					newObstacle.transform.parent = currentTrack.transform;
				}
			}
			else 
			{
				// Empty cells in columns 17 to 25 (x 3 down to -5) become chip spots, except on
				// water strips, recognised by the "(Clone)" name Instantiate gives them.
				if(k > 16 && k < 26 && currentTrack.name != "water_01(Clone)")
				{
					coinPlacement[coinPlacementCounter].step = obstaclesZPosition;
					coinPlacement[coinPlacementCounter].coinPosition = new Vector3(20-k,-0.19f,obstaclesZPosition);
					coinPlacement[coinPlacementCounter++].parent = currentTrack.transform;
				}
			}
			k++;
		}
		
		// The spots gathered for this strip become chips now, and the spot counter is reset for
		// the next strip.
		SetRuleForCoinPlacement(coinPlacementCounter);
		setCounter++;

		// After six strips since the last reset, any pending Invoke of LoadTrack is cancelled.
		if(stripsLoadCounter == 6)
		{
			stripsLoadCounter = 0;
			CancelInvoke("LoadTrack");
		}

		// Each level file supplies ten strips; after the tenth, the next call reads a new file.
		if(Global.handlerCounter == 10)
		{
			Global.handlerCounter = 0;
			readDataFlag = true;
		}
	}

	/// <summary>
	/// All spots passed in share one row, so once a chip is placed jump exceeds that row and no
	/// second chip follows: at most one chip per strip. With minDensity 3 and a chip on row 10,
	/// jump becomes 13 or 14, since integer Random.Range excludes its upper bound, so the next chip
	/// needs row 14 or 15.
	/// </summary>
	void SetRuleForCoinPlacement(int length)
	{
		coinPlacementCounter = 0;

		// First phase: a rule applies while setCounter is at most its setNo, and the next rule
		// takes over on the strip where setCounter equals setNo.
		if(rulesArrayCounter < 3)
		{
			if(!cointPlacementFalg)
			{
				if(setCounter <= rules.rulesDefinition[rulesArrayCounter].setNo)
				{
					for(int i=0 ;i < length ;i++)
					{
						if(jump < coinPlacement[i].step)
						{
							GameObject newObstacle = null;
							// Car 23 gets gold chips; every other car gets the chip prefab at
							// obstacles 14.
							if(Global.playerCarID == 23)
							{
								newObstacle= Instantiate( goldChips ) as GameObject;
							}
							else
							{
								newObstacle = Instantiate( obstacles[ 14 ] ) as GameObject;
							}
							// The chip goes on one of the next one to four spots after i, kept
							// within this strip's spots, so on the last spot it stays on spot i.
							int pickIndex = Mathf.Clamp(Random.Range(1,5), 0, length - 1 - i);
							newObstacle.transform.position = coinPlacement[i+pickIndex].coinPosition;
							newObstacle.transform.parent = coinPlacement[i+pickIndex].parent;
							jump =  coinPlacement[i].step + Random.Range(rules.rulesDefinition[rulesArrayCounter].minDensity,(rules.rulesDefinition[rulesArrayCounter].minDensity + 2));
						}
					}

					if(setCounter == rules.rulesDefinition[rulesArrayCounter].setNo && rulesArrayCounter < rules.rulesDefinition.Length)
						rulesArrayCounter++;
				}

				if(rulesArrayCounter == rules.rulesDefinition.Length)
				{
					cointPlacementFalg = true;
				}
			}
		}
		else
		{
			// Later phase: every strip uses the rule at rulesArrayCounter - 1, with no limit on
			// sets.
			for(int i=0 ;i < length ;i++)
			{
				if(jump < coinPlacement[i].step)
				{
					GameObject newObstacle = null;
					if(Global.playerCarID == 23)
					{
						newObstacle= Instantiate( goldChips ) as GameObject;
					}
					else
					{
						newObstacle = Instantiate( obstacles[ 14 ] ) as GameObject;
					}
					int pickIndex = Mathf.Clamp(Random.Range(1,5), 0, length - 1 - i);
					newObstacle.transform.position = coinPlacement[i+pickIndex].coinPosition;
					newObstacle.transform.parent = coinPlacement[i+pickIndex].parent;
					jump =  coinPlacement[i].step + Random.Range(rules.rulesDefinition[rulesArrayCounter - 1].minDensity,rules.rulesDefinition[rulesArrayCounter - 1].minDensity + 2);
				}
			}
		}
	}

	/// <summary>
	/// Points the camera at the player at once, then waits half a second.
	/// </summary>
	IEnumerator waitforLoad()
	{
		cameraComponent.SetCameraToPlayer();
		yield return new WaitForSeconds(.5f);
	}
	
	/// <summary>
	/// Destroys every object under the five tags for traffic, static and water objects, floating
	/// objects and chips; an exception during the sweep is caught and ignored.
	/// </summary>
	public void DestroyAllObjects()
	{
		try
		{
			GameObject[] ai = GameObject.FindGameObjectsWithTag("AI");
			GameObject[] staticObject = GameObject.FindGameObjectsWithTag("StaticObject");
			GameObject[] waterStaticObject = GameObject.FindGameObjectsWithTag("StaticWaterObject");
			GameObject[] floatingObject = GameObject.FindGameObjectsWithTag("FloatingObject");
			GameObject[] chips = GameObject.FindGameObjectsWithTag("Chips");
		
		
			for(int i=0;i<ai.Length;i++)
				Destroy(ai[i]);
		
			for(int i=0;i<staticObject.Length;i++)
				Destroy(staticObject[i]);
		
			for(int i=0;i<waterStaticObject.Length;i++)
				Destroy(waterStaticObject[i]);
		
			for(int i=0;i<floatingObject.Length;i++)
				Destroy(floatingObject[i]);
		
			for(int i=0;i<chips.Length;i++)
				Destroy(chips[i]);
		}
		catch(System.Exception){
		
		}
	}

	private bool isShowWeather = true;
	private void SelectRandomCity()
	{
		// Each car ID picks a city and may turn weather off or screen effects on; IDs outside 0 to
		// 23 change nothing.
		switch (Global.playerCarID)
		{
		case 0 :
			SetCityEnvironment(ALL_CITY);
			break;
		case 1 :
			SetCityEnvironment(YELLOW_CITY);
			break;
		case 2 :
			SetCityEnvironment(YELLOW_CITY);
			break;
		case 3 :
			SetCityEnvironment(ALL_CITY);
			break;
		case 4 :
			isShowWeather = false;
			wingle.enabled = true;
			SetCityEnvironment(ALL_CITY);
			break;
		case 5 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 6 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 7 :
			isShowWeather = false;
			photoFilter.enabled = true;
			photoFilter.color = redTint;
			photoFilter.density = 0.75f;

			SetCityEnvironment(RANGO_REDHOT_CITY);
			break;
		case 8 :
			isShowWeather = false;
			levels.enabled = true;
			SetCityEnvironment(ALL_CITY);
			break;
		case 9 :
			SetCityEnvironment(ALL_CITY);
			break;
		case 10 :
			SetCityEnvironment(BLACK_AND_WHITE_CITY);
			break;
		case 11 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 12 :
			isShowWeather = false;
			SetCityEnvironment(GREEN_CITY);
			break;
		case 13 :
			SetCityEnvironment(ALL_CITY);
			break;
		case 14 :
			isShowWeather = false;
			SetCityEnvironment(YELLOW_CITY);
			break;
		case 15 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 16 :
			SetCityEnvironment(ALL_CITY);
			break;
		case 17 :
			isShowWeather = false;
			SetCityEnvironment(YELLOW_CITY);
			break;
		case 18 :
			isShowWeather = false;
			fastVignette.enabled = true;
			levels.enabled = true;
			moon.SetActive(true);
			SetCityEnvironment(BLUE_CITY);
			break;
		case 19 : 
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 20 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 21 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 22 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		case 23 :
			isShowWeather = false;
			SetCityEnvironment(ALL_CITY);
			break;
		default :
		break;
		}
	}
	
	private void SetCityEnvironment(int city)
	{
		// ALL_CITY cycles Global.citySelectCounter through 1, 2, 0: on 0 cityID is 0, on 1 it is 0
		// or 1, and on 2 it is 1, since integer Random.Range excludes its upper bound.
		if(city == ALL_CITY)
		{
			Global.citySelectCounter++;
			if(Global.citySelectCounter == 3)
			{
				Global.citySelectCounter = 0;
			}
			if(Global.citySelectCounter == 0)
			{
				cityID = Random.Range(0,1);
			}
			else if(Global.citySelectCounter == 1)
			{
				cityID = Random.Range(0,2);
			}else
			{
				cityID = Random.Range(1,2);
			}
		}
		else
		{
			cityID = city;
		}
		
		// When Global.isTutorial is false the tutorial track is shown and the player starts at z =
		// -9; otherwise the default track container is shown.
		if(Global.isTutorial == false )
		{
			tutorialTrack.SetActive(true);
			player.transform.position = new Vector3(0,0.2f,-9);
		}
		else
		{
			defaultTrackContainer.SetActive(true);
		}
		
	}
	
	void SetMaterialColor()
	{
		foreach(EnvironmentColor environment in environmentColor)
		{
			// Shared materials take their color for cityID, so every cityColors array needs an
			// entry at that index, up to 5 for the red-hot city.
			environment.material.color = environment.cityColors[cityID];
		}
		// Children 3 and 4 of strip prefab 8 take the city color of environment entry 1.
		strips[8].transform.GetChild(3).renderer.material.color = environmentColor[1].cityColors[cityID];
		strips[8].transform.GetChild(4).renderer.material.color = environmentColor[1].cityColors[cityID];
		
		// Entries 9 and 10 must exist: car 10 puts the black-and-white texture on entry 10, cars
		// 14 and 17 recolor entry 9, and every other car restores the common texture.
		if(Global.playerCarID == 10)
		{
			environmentColor[10].material.mainTexture = commonTextureBlackWhite;
		}
		else if(Global.playerCarID == 14)
		{
			environmentColor[9].material.color = rastaCarStipColor;
		}
		else if(Global.playerCarID == 17)
		{
			environmentColor[9].material.color = raptileStripColor;
		}

		if(Global.playerCarID != 10)
		{
			environmentColor[10].material.mainTexture = commonTexture;
		}
	}
}
