/*
 * Lays out each of the game's scenes in code when the engine asks for one by name, adding objects,
 * scripts, tags, positions, colliders and the fields that cannot be filled by name. The menu scene
 * is built in stages on one SceneKit. Aliases and parents go in first so every later Get resolves
 * names the same way. Then come the camera, the car, the menu states and managers, the track
 * prefabs, and the menu, car-select and death UIs. Only when every script exists does Fill wire
 * the remaining empty fields, and Buttons and Arrays run last because they read objects and fields
 * that Fill has set.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's three scenes as Unity's scene files would lay them out: the studio splash, the
/// game's splash and "menu", which holds the menus, the car, the track builder and the UI.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Player loads index 0 of this list first. Build is matched against these same strings.
	/// </summary>
	public static readonly string[] names = { "MelrinixSplashScene", "SplashScene", "menu" };

	public static void Build(string name)
	{
		// A name not listed below builds an empty scene.
		switch (name)
		{
		case "MelrinixSplashScene":
			MainCamera();
			// One script on a plain object drives the first splash scene.
			SceneKit.Obj("Splash", null).AddComponent<MelrinixSplashSceneScript>();
			break;
		case "SplashScene":
			MainCamera();
			GameObject splash = SceneKit.Obj("Splash", null);
			// The loading panel starts hidden at the scene root.
			splash.AddComponent<SplashScript>().loadingPanel = SceneKit.Obj("loadingPanel", null, false);
			// The splash animation's last frame calls loadNextScene.
			AnimationEvents.On(splash, 2f, "loadNextScene");
			break;
		case "menu":
			Menu();
			break;
		}
	}

	static GameObject MainCamera()
	{
		// The MainCamera tag lets Camera.main find this camera.
		GameObject cam = SceneKit.Obj("Main Camera", null, true, "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Menu()
	{
		// Every menu placeholder goes through this one kit, so a name asked for more than once,
		// whether by Get, by Fill or through an alias, gives the same object.
		SceneKit kit = new SceneKit();
		// Aliases and parents must be registered before the first Get; otherwise a placeholder
		// could be made under the wrong name or at the root instead of under its parent.
		Aliases(kit);

		// Camera, with the triggers behind it that shake and then drop the strips it leaves.
		GameObject cam = MainCamera();
		// The camera sits at y 8.2 and z -6, five units behind the car's start at z -1.
		SceneKit.At(cam, 0, 8.2f, -6);
		cam.AddComponent<AudioSource>();
		AudioListener listener = cam.AddComponent<AudioListener>();
		// The colour-effect components are present but start switched off.
		cam.AddComponent<CC_PhotoFilter>().enabled = false;
		cam.AddComponent<CC_Wiggle>().enabled = false;
		cam.AddComponent<CC_Levels>().enabled = false;
		cam.AddComponent<CC_FastVignette>().enabled = false;
		cam.AddComponent<FPSDisplayScript>();
		CameraScript camScript = cam.AddComponent<CameraScript>();
		camScript.enabled = false;
		camScript.offSet = new Vector3(0, 8, -5);
		camScript.cameraSpeed = 0.6f;
		// Both strip triggers are children of the camera, which has no rotation or scale set, so
		// their world places follow from it. Collapse sits at y 8.2 - 8 = 0.2 and z -6 + 1 = -5,
		// shake at z -6 + 2.5 = -3.5. Both are 40 wide to span a whole strip, and both start
		// disabled.
		GameObject collapse = SceneKit.At(SceneKit.Obj("CollapseTiles", cam.transform), 0, -8, 1);
		BoxCollider collapseBox = SceneKit.Box(collapse, new Vector3(40, 2, 1), Vector3.zero, true);
		collapseBox.enabled = false;
		GameObject shake = SceneKit.At(SceneKit.Obj("ShakeTiles", cam.transform), 0, -8, 2.5f);
		BoxCollider shakeBox = SceneKit.Box(shake, new Vector3(40, 2, 2), Vector3.zero, true);
		shakeBox.enabled = false;
		// The two trigger scripts share the same shake collider.
		collapse.AddComponent<CameraDeathCollapse>().shakeCollier = shakeBox;
		shake.AddComponent<CameraDeathCollapse>().shakeCollier = shakeBox;
		GameObject focus = kit.UI("FocusImage");
		camScript.focusImage = focus.transform;
		// The thirteen popups inGamePopup0 to inGamePopup12 are hidden placeholders at the UI
		// root, since none is in the shown set or has a parent.
		camScript.inGamePopups = new GameObject[13];
		for (int i = 0; i < 13; i++) camScript.inGamePopups[i] = kit.Get("inGamePopup" + i);
		// Registered as weatherHandler so a field of that name gets the weather object rather than
		// a blank placeholder.
		kit.Name("weatherHandler", Weather(kit));

		GameObject player = Player(kit, collapseBox, shakeBox, focus);
		// Named before Fill so any field called player gets the real car object.
		kit.Name("player", player);
		camScript.target = player.transform;

		// The menu states, all on the menu system's object; Share comes first as the placeholder
		// state whose OnExit runs on the first change.
		SceneKit.Obj("FreeGiftNotification", null).AddComponent<FreeGiftNotification>();
		GameObject menu = SceneKit.Obj("MenuSystem", null);
		kit.Name("menuSystem", menu);
		MenuSystem menuSystem = menu.AddComponent<MenuSystem>();
		menuSystem.audioListner = listener;
		menuSystem.states = new System.Collections.Generic.List<MenuState> {
			menu.AddComponent<Share>(), menu.AddComponent<MainMenuState>(), menu.AddComponent<GamePlayState>(),
			menu.AddComponent<DeathMenuState>(), menu.AddComponent<SettingState>(), menu.AddComponent<CarSelectState>(),
			menu.AddComponent<IntentShareState>(), menu.AddComponent<fbShareState>() };
		// The main menu's script starts switched off; entering the main menu switches it on.
		menu.GetComponent<MainMenuState>().enabled = false;
		menu.AddComponent<GoogleAdCall>();
		SceneKit.Obj("HeyzapManager", null).AddComponent<HeyzapManager>();
		SceneKit.Obj("CaptureScreenShot", null).AddComponent<CaptureScreenShot>();
		SceneKit.Obj("Achievement", null, true, "Achievement").AddComponent<AchievementScript>();
		SceneKit.Obj("GoogleServiceManager", null, true, "GoogleServiceManager").AddComponent<GooglePlayGameServiceManager>();
		// DeathHandler starts inactive. Its six texts are hidden children of the placeholder that
		// glitchBSODDeathScreen resolves to, BSOD_BlueScreen.
		GameObject deathHandler = SceneKit.Obj("DeathHandler", null, false);
		deathHandler.AddComponent<DeathHandler>().glitchBSODDeathScreenText = SceneKit.Children(kit.Get("glitchBSODDeathScreen"), "text", 6, false);
		// deathHandlerObject fields get this inactive object rather than a placeholder.
		kit.Name("deathHandlerObject", deathHandler);
		GameObject notification = SceneKit.Obj("InGameNotification", null);
		notification.AddComponent<InGameNotification>();

		// Track needs the car and the camera script made above.
		Track(kit, player, camScript);
		MenuUI(kit);
		CarSelect(kit);
		DeathUI(kit);

		// Fill must run after every script is in the scene. It wires a field to a script only when
		// exactly one instance of that type exists, and it leaves alone any field already set in
		// this method.
		kit.Fill();
		// Buttons and Arrays come after Fill: Buttons copies Rating fields that Fill has just set,
		// and both read placeholders that Fill may have made.
		Buttons(kit, menu);
		Arrays(kit);
	}

	static void Aliases(SceneKit kit)
	{
		// Read in pairs: a field name, then the object it stands for. Thus grid, gridScript and
		// GridScript all resolve to Grid, the car-select grid that CarSelect makes, and chipsScore
		// and printerChipScore both resolve to chips.
		string[] pairs = {
			"gachaPopUp", "gachaMachinePopUp", "videoAdsPopUp", "playVideoPopUp", "videoPopUp", "playVideoPopUp",
			"iapPitchPop", "IapPitchPopUp", "adCompleteOkButton", "okButton", "adOkButton", "okButton",
			"whatsAppButtonCollider", "whatsAppButton", "carSelectMenu", "carSelectionMenu", "grid", "Grid",
			"gridScript", "Grid", "GridScript", "Grid", "carsLabel", "unlockedCarsLabel", "freeChipsPanel", "freeGiftPanel",
			"inGameChipReadyNotification", "inGamePrinterNotification", "inGamePlayChipReadyNotification", "inGamePlayPrinterNotification",
			"mainMenuChipReadyNotification", "mainMenuPrinterNotification", "printerNotification", "mainMenuPrinterNotification",
			"bgMask", "screenshotBgMask", "screenshotFrame", "polaroidScreenShot", "chipsScore", "chips", "printerChipScore", "chips",
			"wrapText", "carText", "wrapContent", "carImages", "playerFocus", "FocusImage", "audioBG", "bgMusic",
			"glitchBSODDeathScreen", "BSOD_BlueScreen", "scoreBoard", "ScoreBoard" };
		for (int i = 0; i < pairs.Length; i += 2) kit.aliases[pairs[i]] = pairs[i + 1];
		// These two placeholders start shown; every other root-level placeholder starts hidden.
		foreach (string name in new[] { "gameStartTapAnimation", "FbShareButton" }) kit.shown.Add(name);
		// Pairs of a child, then its parent. A child placeholder is made active under its parent,
		// so it appears whenever the game shows the parent; ResumeButton, for example, appears
		// with pauseMenu.
		string[] inside = {
			"watchVideoButton", "playVideoPopUp", "watchVideoText", "playVideoPopUp", "okButton", "playVideoPopUp",
			"congratsText", "playVideoPopUp", "videoCompleteText", "playVideoPopUp",
			"TickButton", "exitMenu", "CrossButton", "exitMenu", "YayButton", "screenshotPermission",
			"screenshotConfirmationLabel", "screenshotConfirmation", "TryMeButton", "gachaMachinePopUp",
			"printerPopUpClaimButton", "printerPopUp", "printerPopUpFreeChipsButton", "printerPopUp",
			"GetItButton", "IapPitchPopUp", "IapPitchPopUpGrid", "IapPitchPopUp",
			"ResumeButton", "pauseMenu", "pauseMenuReplayButton", "pauseMenu", "pauseMenuHomeButton", "pauseMenu",
			"pauseText", "pauseCountDownContainer",
			"BestScore", "deathMenu", "deathMenuReplayButton", "deathMenu", "deathMenuHomeButton", "deathMenu",
			"DeathCarSelectButton", "deathMenu", "DeathShareButton", "deathMenu", "whatsAppButton", "deathMenu", "FacebookAppButton", "deathMenu",
			"settingsButton", "mainMenu", "CarSelectButton", "mainMenu", "LeaderboardButton", "mainMenu", "ShareButton", "mainMenu",
			"noAdsButton", "mainMenu", "playButton", "mainMenu", "onboardPlayButton", "mainMenuBg", "mainMenuButtonsParent", "mainMenu",
			"soundSwitch", "settingMenu", "musicSwitch", "settingMenu", "fbLogInButton", "settingMenu", "fbLogOutButton", "settingMenu",
			"SettingsOkButton", "noInternetConnectionPopUP",
			"claimButton", "freeGiftPanel", "freeChipsLabel", "freeGiftPanel", "giftLabel", "freeGiftPanel",
			"chips", "ScoreBoard", "hops", "ScoreBoard", "captionText", "achievementPopup", "descriptionText", "achievementPopup", "achievementText", "achievementPopup",
			"RatingCloseButton", "gameRatingsPopUp", "SendMailButton", "lessRatingPopUp", "NoThanksButton", "lessRatingPopUp",
			"carPlayButton", "labelPanel", "buyButton", "labelPanel", "dotIndicator", "labelPanel",
			"currencyLabel", "labelPanel", "unlockedCarsLabel", "labelPanel", "vungleWatchButton", "vunglePopUp", "vungleOkButton", "vunglePopUp" };
		for (int i = 0; i < inside.Length; i += 2) kit.parents[inside[i]] = inside[i + 1];
	}

	static GameObject Weather(SceneKit kit)
	{
		GameObject weather = SceneKit.Obj("Weather", null);
		WeatherSelect select = weather.AddComponent<WeatherSelect>();
		// The order matters: slot 2 is Rain and slot 3 SandStorm, which are also registered below
		// as rain and sandStorm. Every weather object starts hidden with its own AudioSource.
		string[] kinds = { "Clear", "Fog", "Rain", "SandStorm" };
		select.weather = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			select.weather[i] = SceneKit.Obj(kinds[i], weather.transform, false);
			select.weather[i].AddComponent<AudioSource>();
		}
		kit.Name("rain", select.weather[2]);
		kit.Name("sandStorm", select.weather[3]);
		return weather;
	}

	static GameObject Player(SceneKit kit, Collider collapse, Collider shake, GameObject focus)
	{
		// The car starts at x 0 and z -1, the last row of the default ground laid from z -6 to -1,
		// and 0.2 above it.
		GameObject player = SceneKit.At(SceneKit.Obj("Player", null, true, "Player"), 0, 0.2f, -1);
		PlayerScript script = player.AddComponent<PlayerScript>();
		AnimationHandler anim = player.AddComponent<AnimationHandler>();
		// AnimationHandler starts disabled.
		anim.enabled = false;
		AudioManager audio = player.AddComponent<AudioManager>();
		PlayerCarSelect select = player.AddComponent<PlayerCarSelect>();
		audio.Source = player.AddComponent<AudioSource>();
		// Twenty blank clips and 33 sources fill the arrays AudioManager indexes. Source 1 also
		// serves as bgMusic, which audioBG is aliased to, and source 2 as Traffic.
		audio.clips = new AudioClip[20];
		for (int i = 0; i < 20; i++) audio.clips[i] = new AudioClip { name = "clip" + i };
		GameObject sounds = SceneKit.Obj("Sounds", player.transform);
		audio.individualAudioSources = new AudioSource[33];
		for (int i = 0; i < 33; i++) audio.individualAudioSources[i] = SceneKit.Obj("source" + i, sounds.transform).AddComponent<AudioSource>();
		kit.Name("bgMusic", audio.individualAudioSources[1].gameObject);
		kit.Name("Traffic", audio.individualAudioSources[2].gameObject);
		anim.suctiondeathTrail = player.AddComponent<TrailRenderer>();
		anim.suctiondeathTrail.enabled = false;

		// The body trigger is 0.7 wide, tagged Player and carries the collision handler. A smaller
		// 0.5 trigger tagged PlayerCarCollapse is added beside it on the car.
		GameObject body = SceneKit.Obj("CarCollider", player.transform, true, "Player");
		Collider bodyBox = SceneKit.Box(body, new Vector3(0.7f, 0.6f, 0.7f), Vector3.zero, true);
		PlayerColliderHandler handler = body.AddComponent<PlayerColliderHandler>();
		handler.parentPlayer = player;
		handler.parentPlayerScript = script;
		handler.chipSound = body.AddComponent<AudioSource>();
		SceneKit.Box(SceneKit.Obj("CarCollapse", player.transform, true, "PlayerCarCollapse"), new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero, true);

		select.playerAnimation = anim;
		select.playerCar = new PlayerCars[24];
		// One collision particle prefab is shared by all 24 cars.
		GameObject particle = Engine.Prefab(SceneKit.Obj("CollisionParticle", null));
		for (int i = 0; i < 24; i++)
		{
			// Each car object is named from Global.carName by index and starts hidden, so
			// playerCar[i] is car i of the game's list.
			GameObject car = SceneKit.Obj(Global.carName[i], player.transform, false);
			car.AddComponent<Animator>();
			car.AddComponent<AudioSource>();
			select.playerCar[i] = new PlayerCars { userCar = car, carCollisionParticle = particle };
		}

		script.tileCollapse = collapse;
		script.tileShake = shake;
		script.playerFocus = focus;
		script.playerCollider = bodyBox;
		anim.playerChildCollider = bodyBox;
		anim.player = script;
		// Fields with these names get the car objects at indices 1, 8 and 0 instead of blank
		// placeholders.
		kit.Name("BULLY_BIG_KAHUNA", select.playerCar[1].userCar);
		kit.Name("BULLY_BEEMER", select.playerCar[8].userCar);
		kit.Name("playerAudio", select.playerCar[0].userCar);
		return player;
	}

	// Strip prefabs are 40 tiles wide (x 20 down to -19) and one deep; the lanes are x -4..4.
	static GameObject Strip(string name)
	{
		// Strips are prefabs tagged Strips. Their solid box, size 0.4 centred at -0.3, runs from y
		// -0.5 to -0.1.
		GameObject strip = Engine.Prefab(SceneKit.Obj(name, null, true, "Strips"));
		SceneKit.Box(strip, new Vector3(40, 0.4f, 1), new Vector3(0, -0.3f, 0), false);
		// The Animator and both tweens exist but start switched off.
		strip.AddComponent<Animator>().enabled = false;
		strip.AddComponent<TweenPosition>().enabled = false;
		strip.AddComponent<TweenRotation>().enabled = false;
		return strip;
	}

	static GameObject Obstacle(string name, string tag, Vector3 size, float y)
	{
		// Obstacles sit on the strip's first tile at x 20, with the box raised by half its height
		// so that it rests on its y. A car box 0.6 high, for example, gets centre 0.3. Only
		// StaticObject boxes are solid; every other tag gets a trigger.
		GameObject o = SceneKit.At(Engine.Prefab(SceneKit.Obj(name, null, true, tag)), 20, y, 0);
		SceneKit.Box(o, size, new Vector3(0, size.y / 2f, 0), tag != "StaticObject");
		return o;
	}

	static GameObject Pod(string name, Transform parent, bool floating)
	{
		// Floating pods start hidden and move with an AIScript at speed 1. Static pods start shown
		// with no script. Both are 1 by 1 triggers 0.1 high.
		GameObject pod = SceneKit.Obj(name, parent, !floating, floating ? "FloatingObject" : "StaticWaterObject");
		SceneKit.Box(pod, new Vector3(1, 0.1f, 1), Vector3.zero, true);
		if (floating)
		{
			AIScript ai = pod.AddComponent<AIScript>();
			ai.speed = 1f;
		}
		return pod;
	}

	static void Track(SceneKit kit, GameObject player, CameraScript camScript)
	{
		GameObject builder = SceneKit.Obj("GridLoader", null);
		GridLoader grid = builder.AddComponent<GridLoader>();
		// The track builder starts disabled. Its level-name arrays are sized, but every entry is
		// null.
		grid.enabled = false;
		GameHandler levels = builder.AddComponent<GameHandler>();
		levels.veryEasyLevel = new string[5];
		levels.easyLevel = new string[5];
		levels.mediumLevel = new string[10];
		levels.hardLevel = new string[10];
		levels.gameLeveArray_1 = new string[19];
		levels.gameLeveArray_2 = new string[19];
		RulesDeclaration rules = builder.AddComponent<RulesDeclaration>();
		// Four rules, each pairing a set number with a minimum density.
		rules.rulesDefinition = new RulesDefinition[] {
			new RulesDefinition { setNo = 10, minDensity = 3 }, new RulesDefinition { setNo = 30, minDensity = 4 },
			new RulesDefinition { setNo = 60, minDensity = 5 }, new RulesDefinition { setNo = 100, minDensity = 6 } };
		builder.AddComponent<PoolManager>().poolObject = new PoolObject[0];
		builder.AddComponent<CashDisplay>();
		grid.rules = rules;
		grid.gameHandler = levels;
		grid.player = player;
		grid.cameraComponent = camScript;
		grid.playerCarSelect = player.GetComponent<PlayerCarSelect>();
		// Fills the existing coinPlacement slots in place; the length of the array comes from
		// GridLoader.
		for (int i = 0; i < grid.coinPlacement.Length; i++) grid.coinPlacement[i] = new CoinPlacement();
		// Eleven environment colours, each with its own named material and seven city colours.
		grid.environmentColor = new EnvironmentColor[11];
		for (int i = 0; i < 11; i++)
			grid.environmentColor[i] = new EnvironmentColor { material = new Material { name = "environment" + i }, cityColors = new Color[7] };

		// Thirteen strip slots, of which only the four set here by index hold prefabs; the rest
		// stay null.
		grid.strips = new GameObject[13];
		GameObject road = Strip("road_01");
		GameObject ground = Strip("ground_01");
		GameObject water = Strip("water_01");
		GameObject rail = Strip("rail_01");
		grid.strips[GridLoader.BMH_ROAD_01] = road;
		grid.strips[GridLoader.BMH_GROUND_01] = ground;
		grid.strips[GridLoader.BMH_WATER_01] = water;
		grid.strips[GridLoader.BMH_TRAINTRACK_01] = rail;
		grid.stripsColor = new GameObject[4];
		for (int i = 0; i < 4; i++) grid.stripsColor[i] = Strip("ground_color_0" + (i + 1));
		grid.raptileCarStrips = new GameObject[] { Strip("ground_reptile_01"), Strip("ground_reptile_02") };

		// Water: the water plane below the pods, the banks whose colours follow the city, and one
		// floating pod per tile, hidden until the level data asks for it.
		SceneKit.Box(SceneKit.Obj("Water", water.transform, true, "Water"), new Vector3(40, 0.1f, 1), new Vector3(0, -0.05f, 0), false);
		SceneKit.Obj("WaterSurface", water.transform);
		SceneKit.Obj("WaterProperty", water.transform, true, "WaterProperty");
		SceneKit.Obj("BankLeft", water.transform).AddComponent<MeshRenderer>();
		SceneKit.Obj("BankRight", water.transform).AddComponent<MeshRenderer>();
		WaterObjectPooling pooling = water.AddComponent<WaterObjectPooling>();
		pooling.floatingPods = new GameObject[40];
		// One hidden pod per tile. Pod k is placed at x 20 - k, so k 0 is at 20 and k 39 at -19,
		// the same span as the strip.
		for (int k = 0; k < 40; k++) pooling.floatingPods[k] = SceneKit.At(Pod("FloatingPod" + k, water.transform, true), 20 - k, 0, 0);

		// Rail: the ground that bounds the trains and the signal they pass.
		SceneKit.Obj("TrainGround", rail.transform, true, "TrainGround").AddComponent<MeshRenderer>().size = new Vector3(40, 0.1f, 1);
		// The signal is a one-unit trigger whose on light starts hidden and whose off light starts
		// shown.
		GameObject signal = SceneKit.Obj("TrainSignal", rail.transform, true, "TrainSignal");
		SceneKit.Box(signal, new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0), true);
		TrainSignal light = signal.AddComponent<TrainSignal>();
		light.siganlOn = SceneKit.Obj("SignalOn", signal.transform, false);
		light.siganlOff = SceneKit.Obj("SignalOff", signal.transform);

		grid.obstacles = new GameObject[24];
		// Buildings fill the slots before BMH_TREE_1, and trees fill the slots from there to
		// BMH_TREE_6. All are solid 0.8 boxes one unit high standing on the ground.
		for (int i = GridLoader.BMH_BUILDING_01; i <= GridLoader.BMH_TREE_6; i++)
			grid.obstacles[i] = Obstacle(i < GridLoader.BMH_TREE_1 ? "building_0" + i : "tree_0" + (i - 7), "StaticObject", new Vector3(0.8f, 1, 0.8f), 0);
		grid.obstacles[GridLoader.BMH_CHIP_1] = Chip("chip");
		grid.obstacles[GridLoader.BMH_CHIP_2] = Chip("chip_02");
		// The gold chip is kept apart from the obstacle array.
		grid.goldChips = Chip("gold_chip");
		grid.obstacles[GridLoader.BMH_POD_STATIC] = SceneKit.At(Engine.Prefab(Pod("pod_static", null, false)), 20, 0, 0);
		grid.obstacles[GridLoader.BMH_POD_MOVABLE] = Engine.Prefab(Pod("pod_floating", null, true));
		// Four car kinds with speeds 1.8, 2, 2.4 and 2, stored from BMH_VEHICLE_1 on. Turning each
		// car 90 degrees about y lays its 1.6-long box along x, the direction of the strip.
		float[] carSpeeds = { 1.8f, 2f, 2.4f, 2f };
		for (int i = 0; i < 4; i++)
		{
			GameObject car = Obstacle("car_0" + (i + 1), "AI", new Vector3(0.8f, 0.6f, 1.6f), 0.2f);
			car.transform.eulerAngles = new Vector3(0, 90, 0);
			car.AddComponent<AIScript>().speed = carSpeeds[i];
			SceneKit.Obj("RayRight", car.transform);
			SceneKit.Obj("RayLeft", car.transform);
			grid.obstacles[GridLoader.BMH_VEHICLE_1 + i] = car;
		}
		for (int i = 0; i < 2; i++)
		{
			// Two trains, 6 long and also turned along x, at speeds 12 and 14, stored from
			// BMH_VEHICLE_5 on.
			GameObject train = Obstacle("train_0" + (i + 1), "AI", new Vector3(0.8f, 1, 6), 0);
			train.transform.eulerAngles = new Vector3(0, 90, 0);
			train.AddComponent<MeshRenderer>().size = new Vector3(0.8f, 1, 6);
			TrainAI ai = train.AddComponent<TrainAI>();
			ai.speed = 12 + 2 * i;
			ai.trainAudio = train.AddComponent<AudioSource>();
			SceneKit.Obj("LightRight", train.transform);
			SceneKit.Obj("LightLeft", train.transform);
			grid.obstacles[GridLoader.BMH_VEHICLE_5 + i] = train;
		}

		// The ground the car stands on before the track: the plain start and the tutorial.
		grid.defaultTrackContainer = SceneKit.Obj("DefaultTrack", null, false);
		// Six copies of the ground strip, at z -6 to -1, go under the hidden default track;
		// SetParent with true keeps their world places.
		for (int z = -6; z < 0; z++) SceneKit.At((GameObject)UnityEngine.Object.Instantiate(ground), 0, 0, z).transform.SetParent(grid.defaultTrackContainer.transform, true);
		grid.tutorialTrack = Tutorial(kit, ground, grid.obstacles);
	}

	static GameObject Chip(string name)
	{
		// Chips hang at y -0.19 with the box centred on them rather than raised, and carry a
		// disabled Animator beside ChipAnimation.
		GameObject chip = Obstacle(name, "Chips", new Vector3(0.5f, 0.5f, 0.5f), -0.19f);
		chip.transform.localPosition = new Vector3(chip.transform.localPosition.x, -0.19f, 0);
		chip.GetComponent<BoxCollider>().center = Vector3.zero;
		chip.AddComponent<Animator>().enabled = false;
		chip.AddComponent<ChipAnimation>();
		return chip;
	}

	// The tutorial: ground from z -12 to -1, a building that asks for a swipe, a chip on the way and
	// a row trigger for each hint; TutorialCollider at the end completes it.
	static GameObject Tutorial(SceneKit kit, GameObject ground, GameObject[] obstacles)
	{
		GameObject track = SceneKit.Obj("TutorialTrack", null, false);
		// Twelve ground rows, z -12 to -1, under a hidden track. A building blocks the middle lane
		// at z -7, and a chip waits at x -1, z -4.
		for (int z = -12; z < 0; z++) SceneKit.At((GameObject)UnityEngine.Object.Instantiate(ground), 0, 0, z).transform.SetParent(track.transform, true);
		SceneKit.At((GameObject)UnityEngine.Object.Instantiate(obstacles[GridLoader.BMH_BUILDING_01]), 0, 0, -7).transform.SetParent(track.transform, true);
		SceneKit.At((GameObject)UnityEngine.Object.Instantiate(obstacles[GridLoader.BMH_CHIP_1]), -1, -0.19f, -4).transform.SetParent(track.transform, true);
		GameObject left = SceneKit.Obj("LeftGround", track.transform);
		GameObject triggers = SceneKit.Obj("TutorialColliders", track.transform);
		// rows and at are read together: trigger i is named rows[i] and placed at z at[i].
		// SwipeLeft therefore lands at -7 with the building, and ChipTutorialAnimation at -4 with
		// the chip. Each box is 9 wide, covering the lanes from -4 to 4.
		string[] rows = { "TapDown", "SwipeRight", "SwipeLeft", "SwipeBack", "TapDown", "ChipTutorialAnimation", "TutorialCollider", "TapDown" };
		float[] at = { -9, -8, -7, -6, -5, -4, -2, -3 };
		Collider[] colliders = new Collider[rows.Length];
		for (int i = 0; i < rows.Length; i++)
			colliders[i] = SceneKit.Box(SceneKit.At(SceneKit.Obj(rows[i], triggers.transform), 0, 0.2f, at[i]), new Vector3(9, 1, 0.5f), Vector3.zero, true);
		// The last TapDown, at z -3, starts disabled.
		colliders[7].enabled = false;
		TutorialScript tutorial = track.AddComponent<TutorialScript>();
		tutorial.swipeCollider = colliders;
		tutorial.ColliderObj = triggers;
		tutorial.leftGround = left;
		tutorial.fingerSwipeObj = kit.Get("fingerSwipeObj");
		// Four hidden hint children of the fingerSwipeObj placeholder, renamed in order to the
		// hint names.
		tutorial.fingerSwipeSignal = SceneKit.Children(tutorial.fingerSwipeObj, "fingerSwipeSignal", 4, false);
		string[] hints = { "TapDownHint", "SwipeRightHint", "SwipeLeftHint", "SwipeBackHint" };
		for (int i = 0; i < 4; i++) tutorial.fingerSwipeSignal[i].name = hints[i];
		return track;
	}

	static void MenuUI(SceneKit kit)
	{
		GameObject bg = kit.Get("mainMenuBg");
		bg.AddComponent<Animator>().enabled = false;
		// The menu background gets a disabled Animator and a disabled one-unit box on a child.
		SceneKit.Box(SceneKit.Obj("bg", bg.transform), Vector3.one, Vector3.zero, false).enabled = false;

		GameObject gift = kit.Get("freeGiftPanel");
		FreeGiftCoins coins = gift.AddComponent<FreeGiftCoins>();
		// Adds 76 hidden chips, each with disabled tweens, plus four hidden shadows and four shown
		// bundle positions.
		coins.freeChips = SceneKit.Children(SceneKit.Obj("ChipBundles", gift.transform), "freeChip", 76, false);
		foreach (GameObject chip in coins.freeChips) Tweens(chip);
		coins.coinShadow = SceneKit.Children(gift, "coinShadow", 4, false);
		coins.coinBundle = SceneKit.Transforms(SceneKit.Children(gift, "coinBundle", 4, true));

		GameObject popup = kit.Get("achievementPopup");
		// The popup animates itself. Each time it is shown, its clip calls
		// OnFinishCustomeNotificationAnimation 2.5 seconds later.
		popup.AddComponent<NotificationAnimator>().notificationPopup = popup;
		AnimationEvents.On(popup, 2.5f, "OnFinishCustomeNotificationAnimation");

		GameObject settings = kit.Get("settingMenu");
		foreach (string name in new[] { "soundSwitch", "musicSwitch" })
		{
			GameObject sw = kit.Get(name);
			// Each switch rests at x 44. A tap makes UIPlayTween toggle its TweenPosition between
			// 44 and -47 over 0.2 s, and when the tween finishes the setting handler wired in
			// Buttons runs. The trigger box lets Click deliver the tap.
			sw.transform.localPosition = new Vector3(44, 0, 0);
			TweenPosition tp = sw.AddComponent<TweenPosition>();
			tp.enabled = false;
			tp.duration = 0.2f;
			tp.from = new Vector3(44, 0, 0);
			tp.to = new Vector3(-47, 0, 0);
			SceneKit.Box(sw, new Vector3(100, 50, 1), Vector3.zero, true);
			sw.AddComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Toggle;
		}
	}

	static void Tweens(GameObject go)
	{
		go.AddComponent<TweenPosition>().enabled = false;
		go.AddComponent<TweenRotation>().enabled = false;
	}

	// Car select: the grid's pages are the printer, the gacha and four sets of six cars; each car
	// button is named by its car's index and has a HUD child of that index in its set's HUD.
	static void CarSelect(SceneKit kit)
	{
		GameObject menu = kit.Get("carSelectionMenu");
		// Registered as Grid, so the grid, gridScript and GridScript aliases resolve to this
		// object.
		GameObject gridObject = kit.UI("Grid", menu);
		UICenterOnChild grid = gridObject.AddComponent<UICenterOnChild>();
		gridObject.AddComponent<OnDrag>().carSelectionGrid = gridObject.AddComponent<AudioSource>();
		// Pages stand 720 apart along x: the printer at 0, the gacha at 720, and car set s at 1440
		// + 720 * s, so set 3 is at 3600.
		GameObject printerPage = SceneKit.At(kit.UI("PrinterPage", gridObject), 0, 0, 0);
		GameObject gachaPage = SceneKit.At(kit.UI("GachaPage", gridObject), 720, 0, 0);
		GameObject labels = kit.Get("labelPanel");
		labels.AddComponent<LabelPanel>().car_Hud = new Transform[4];
		Transform[] huds = new Transform[4];
		Transform[] buttons = new Transform[24];
		GameObject[] highlights = new GameObject[24];
		for (int set = 0; set < 4; set++)
		{
			GameObject page = SceneKit.At(kit.UI("Bottom_carset_0" + (set + 1), gridObject), 1440 + 720 * set, 0, 0);
			GameObject hud = kit.UI("Cars_HUD_0" + (set + 1), labels);
			huds[set] = hud.transform;
			// Every HUD holds 24 hidden hud_ children, one per car index, which Look reports when
			// they are shown.
			for (int i = 0; i < 24; i++) SceneKit.Obj("hud_" + i, hud.transform, false);
			for (int i = set * 6; i < set * 6 + 6; i++)
			{
				// Button i is named i and sits at x -300 + 120 * (i % 6), so the six buttons on a
				// page run from -300 to 300. Car 14, for example, is the third button of set 2, at
				// x -60.
				GameObject button = SceneKit.At(SceneKit.Obj(i.ToString(), page.transform), -300 + 120 * (i % 6), 0, 0);
				SceneKit.Box(button, new Vector3(100, 100, 1), Vector3.zero, true);
				highlights[i] = SceneKit.Obj("Highlight", button.transform, false);
				SceneKit.Obj("Focus", highlights[i].transform, false);
				// The lock markers end in _tag, so Look's listing skips them.
				SceneKit.Obj("unlock_tag", button.transform);
				SceneKit.Obj("lock_tag", button.transform);
				buttons[i] = button.transform;
			}
		}
		// A second pass, run once all 24 highlights exist, gives each car its set's HUD, its page
		// and the six highlights of its set; car 14 gets highlights 12 to 17.
		for (int set = 0; set < 4; set++)
			for (int i = set * 6; i < set * 6 + 6; i++)
			{
				CarMenu car = buttons[i].gameObject.AddComponent<CarMenu>();
				car.Cars_HUD = huds[set].gameObject;
				car.carSet = buttons[i].parent.gameObject;
				car.markers = new GameObject[6];
				Array.Copy(highlights, set * 6, car.markers, 0, 6);
				car.playButton = kit.Get("carPlayButton");
			}
		labels.GetComponent<LabelPanel>().car_Hud = huds;
		// Nine shown dots make up the scroll bar.
		labels.GetComponent<LabelPanel>().scrollBar = SceneKit.Transforms(SceneKit.Children(kit.Get("scrollBar"), "dot", 9, true));
		labels.GetComponent<LabelPanel>().playButton = kit.Get("carPlayButton");
		// carPlayButton gets its BoxCollider here, so Buttons later adds no second one.
		kit.Get("carPlayButton").AddComponent<BoxCollider>();
		kit.Get("fadeOutScreen").AddComponent<UI2DSprite>();

		// The gacha: reels of car images and names that spin to the prize, the lever and the gift.
		Gacha gacha = gachaPage.AddComponent<Gacha>();
		gachaPage.AddComponent<AudioSource>();
		GameObject images = kit.UI("carImages", gachaPage);
		GameObject names = kit.UI("carText", gachaPage);
		GameObject gifts = kit.UI("Gift", gachaPage);
		for (int i = 0; i < 24; i++)
		{
			// Reel entries are stacked downward: image i at y -200 * i and name i at y -100 * i.
			SceneKit.At(SceneKit.Obj("carImage" + i, images.transform), 0, -200 * i, 0);
			SceneKit.At(SceneKit.Obj(Global.carName[i], names.transform), 0, -100 * i, 0);
			SceneKit.Obj("gift" + i, gifts.transform, false);
		}
		images.AddComponent<UICenterOnChild>();
		names.AddComponent<UICenterOnChild>();
		GameObject lever = kit.UI("lever", gachaPage);
		SceneKit.Box(lever, new Vector3(100, 200, 1), Vector3.zero, true);
		// The lever is a 100 by 200 trigger whose drag script holds the gacha and the page's
		// AudioSource; the gacha's leverPull is the lever's Animator.
		lever.AddComponent<leverDrag>().gachaScript = gacha;
		lever.GetComponent<leverDrag>().Gacha = gachaPage.GetComponent<AudioSource>();
		gacha.leverPull = lever.AddComponent<Animator>();
		GameObject machine = kit.UI("slotMachine", gachaPage);
		SceneKit.Box(machine, new Vector3(500, 500, 1), Vector3.zero, true);
		// The slot machine shrinks from 1 to 0.5 over 0.5 s and then calls gift on the gacha.
		TweenScale shrink = machine.AddComponent<TweenScale>();
		shrink.enabled = false;
		shrink.duration = 0.5f;
		shrink.from = Vector3.one;
		shrink.to = new Vector3(0.5f, 0.5f, 0.5f);
		shrink.onFinished.Add(SceneKit.On(gacha, "gift"));
		kit.UI("SlotMachineComponents", gachaPage);
		kit.UI("leverPullText", gachaPage, false);
		// freeTryLabel sits under a hidden notification.
		kit.Label("freeTryLabel", kit.UI("freeTryGachaNotification", gachaPage, false));
		// These placeholders move under the gacha page so they show and hide with it.
		kit.Get("gachaGift").transform.SetParent(gachaPage.transform, false);
		kit.Get("gachaPlayButton").AddComponent<BoxCollider>();
		foreach (string name in new[] { "gachaPlayButton", "gachaTryAgainButton", "intentShareButton", "ChipNotification", "printerScoreBoard" })
			kit.Get(name).transform.SetParent(gachaPage.transform, false);
		// The back button moves under the car menu and is shown, so it appears whenever that menu
		// does.
		kit.Get("backButton").transform.SetParent(menu.transform, false);
		kit.Get("backButton").SetActive(true);

		// The printer: a slider of times, the start button, the countdown and the chip stack.
		PrinterScript printer = printerPage.AddComponent<PrinterScript>();
		printer.printerAnim = printerPage.AddComponent<Animator>();
		printer.printerAudioSource = printerPage.AddComponent<AudioSource>();
		GameObject slider = kit.UI("chipSelectSlider", printerPage);
		// The knob starts at x -303, the place of the first marker.
		GameObject knob = SceneKit.At(kit.UI("sliderButton", slider), -303, 0, 0);
		ChipSelectSlider chipSlider = knob.AddComponent<ChipSelectSlider>();
		chipSlider.printerScript = printer;
		chipSlider.printerAudioSource = printer.printerAudioSource;
		chipSlider.sliderButton = knob.transform;
		string[] minutes = { "1", "5", "10", "30", "60", "120", "240", "480" };
		chipSlider.chipMarker = new Transform[8];
		// Eight markers, named by the strings in order, spaced 97 apart from -303, so marker 7
		// sits at 376.
		for (int i = 0; i < 8; i++) chipSlider.chipMarker[i] = SceneKit.At(SceneKit.Obj(minutes[i], slider.transform), -303 + 97 * i, 0, 0).transform;
		kit.UI("StartButton", slider);
		// The time-remaining panel and the chip-ready notification start hidden, each with its own
		// children.
		kit.UI("chipReadyTimeRemaining", printerPage, false);
		kit.UI("ClaimChipsButton", kit.UI("chipReadyNotification", printerPage, false));
		kit.Label("printerTimeLabel", kit.Get("chipReadyTimeRemaining"));
		kit.Label("chipTimeLabel", kit.Get("chipReadyTimeRemaining"));
		printer.chipsParent = kit.UI("chipsParent", printerPage).transform;
		GameObject printed = Engine.Prefab(SceneKit.Obj("printedChip", null));
		Tweens(printed);
		printer.chips = printed;
		// Five printed-chip positions, 50 apart from -100 to 100.
		printer.chipsPosition = new Vector3[] { new Vector3(-100, 0, 0), new Vector3(-50, 0, 0), new Vector3(0, 0, 0), new Vector3(50, 0, 0), new Vector3(100, 0, 0) };
		GameObject prompt = kit.UI("printYourChipsNotification", printerPage, false);
		prompt.AddComponent<TweenPosition>().enabled = false;
	}

	static void DeathUI(SceneKit kit)
	{
		// Makes the hidden death-menu placeholder even if no field asks for it.
		kit.Get("deathMenu");
		kit.Get("BestScore").AddComponent<UILabel>();
		GameObject polaroid = kit.Get("polaroidScreenShot");
		polaroid.AddComponent<Animator>();
		polaroid.AddComponent<TweenPosition>().enabled = false;
		polaroid.AddComponent<TweenScale>().enabled = false;
		// Both card tweens run for 0.3 s.
		polaroid.GetComponent<TweenPosition>().duration = polaroid.GetComponent<TweenScale>().duration = 0.3f;
		disablePolaroidScreenshot card = polaroid.AddComponent<disablePolaroidScreenshot>();
		// The screenshot texture placeholder is made through Get<UITexture> and then moved under
		// the card.
		card.screenshotTexture = kit.Get<UITexture>("screenshotTexture");
		kit.Get("screenshotTexture").transform.SetParent(polaroid.transform, false);
		// The card's clip flashes, then flies to the corner, which gives the buttons back.
		AnimationEvents.On(polaroid, 0.5f, "playPhotoSound", 1.5f, "moveToFacebook");
		kit.Get("screenshotConfirmation").AddComponent<TweenAlpha>().enabled = false;
		// Twenty-four hidden pitch cars fill the offer popup's grid.
		SceneKit.Children(kit.Get("IapPitchPopUpGrid"), "pitchCar", 24, false);

		// Each star of the rating pop-up carries the rating script and is named by its stars.
		GameObject rating = SceneKit.Obj("Rating", null);
		Rating ratingScript = rating.AddComponent<Rating>();
		GameObject popup = kit.Get("gameRatingsPopUp");
		// Five hidden stars, and five shown, tappable stars named 1 to 5 under the same popup.
		ratingScript.stars = SceneKit.Children(popup, "star", 5, false);
		ratingScript.disabledStars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			ratingScript.disabledStars[i] = SceneKit.Obj((i + 1).ToString(), popup.transform);
			SceneKit.Box(ratingScript.disabledStars[i], new Vector3(60, 60, 1), Vector3.zero, true);
		}

		GameObject vungle = SceneKit.Obj("VungleAdCall", null);
		VungleAdCall ads = vungle.AddComponent<VungleAdCall>();
		GameObject vunglePopUp = kit.Get("vunglePopUp");
		ads.videoPopUp = vunglePopUp;
		ads.watchVideoButton = kit.Get("vungleWatchButton");
		ads.okButton = kit.Get("vungleOkButton");
		// The second ad popup's texts: the congrats and complete texts start hidden, the watch
		// text shown.
		ads.congratsText = SceneKit.Obj("vungleCongratsText", vunglePopUp.transform, false);
		ads.videoCompleteText = SceneKit.Obj("vungleVideoCompleteText", vunglePopUp.transform, false);
		ads.watchVideoText = SceneKit.Obj("vungleWatchVideoText", vunglePopUp.transform);
		// Both OK buttons start hidden.
		kit.Get("okButton").SetActive(false);
		kit.Get("vungleOkButton").SetActive(false);
	}

	// The On Click lists of the scene's buttons.
	static void Buttons(SceneKit kit, GameObject menu)
	{
		MainMenuState main = menu.GetComponent<MainMenuState>();
		GamePlayState play = menu.GetComponent<GamePlayState>();
		DeathMenuState death = menu.GetComponent<DeathMenuState>();
		SettingState settings = menu.GetComponent<SettingState>();
		Share share = menu.GetComponent<Share>();
		// Each Button call makes or reuses the placeholder, adds a 100 by 100 trigger if it has no
		// collider, and appends the delegates, which run in the order given.
		kit.Button("playButton", SceneKit.On(main, "OnClickGamePlay"));
		kit.Button("onboardPlayButton", SceneKit.On(main, "OnClickGamePlay"));
		kit.Button("settingsButton", SceneKit.On(main, "OnClickSettingButton"));
		kit.Button("CarSelectButton", SceneKit.On(main, "OnClickCarSelectButton"));
		kit.Button("DeathCarSelectButton", SceneKit.On(main, "OnClickCarSelectButton"));
		kit.Button("LeaderboardButton", SceneKit.On(main, "OnClickLeaderBoardButton"));
		// ShareButton runs two handlers in order: the main menu's, then
		// IntentShareState.ShareIntent.
		kit.Button("ShareButton", SceneKit.On(main, "OnClickIntentShareButton"), SceneKit.On(menu.GetComponent<IntentShareState>(), "ShareIntent"));
		kit.Button("FbShareButton", SceneKit.On(main, "OnClickFbShareButton"));
		kit.Button("YayButton", SceneKit.On(main, "OnClickYayButton"));
		kit.Button("TickButton", SceneKit.On(main, "OnClickTickButton"));
		kit.Button("CrossButton", SceneKit.On(main, "OnClickCrossButton"));
		kit.Button("DeathShareButton", SceneKit.On(share, "OnClickIntentShareButton"));
		kit.Button("whatsAppButton", SceneKit.On(share, "OnClickWhatsAppButton"));
		kit.Button("FacebookAppButton", SceneKit.On(share, "OnClickFbButton"));
		kit.Button("pauseButton", SceneKit.On(play, "OnPauseClick"));
		kit.Button("ResumeButton", SceneKit.On(play, "OnResumeClick"));
		kit.Button("pauseMenuReplayButton", SceneKit.On(play, "OnReplay"));
		kit.Button("deathMenuReplayButton", SceneKit.On(play, "OnReplay"));
		kit.Button("pauseMenuHomeButton", SceneKit.On(play, "OnClickHomeButton"));
		kit.Button("deathMenuHomeButton", SceneKit.On(play, "OnClickHomeButton"));
		kit.Button("TryMeButton", SceneKit.On(death, "OnClickTryMe"));
		kit.Button("printerPopUpFreeChipsButton", SceneKit.On(death, "OnClickFreeChips"));
		kit.Button("printerPopUpClaimButton", SceneKit.On(death, "OnClickFreeChips"));
		kit.Button("GetItButton", SceneKit.On(death, "onClickGetIt"));
		// Find returns the first instance in scene order.
		HeyzapManager heyzap = SceneKit.Find<HeyzapManager>();
		kit.Button("watchVideoButton", SceneKit.On(heyzap, "displayVideoAd"));
		// adCompleteOkButton and adOkButton also resolve to okButton, so all three fields see this
		// same button.
		kit.Button("okButton", SceneKit.On(heyzap, "OnClickOkButton"));
		VungleAdCall vungle = SceneKit.Find<VungleAdCall>();
		kit.Button("vungleWatchButton", SceneKit.On(vungle, "displayAd"));
		kit.Button("vungleOkButton", SceneKit.On(vungle, "OnClickOkButton"));
		kit.Button("claimButton", SceneKit.On(kit.Get("freeGiftPanel").GetComponent<FreeGiftCoins>(), "OnClaimButtonClick"));
		// The switches get no UIButton; their handlers run when the toggle tween finishes.
		kit.Get("soundSwitch").GetComponent<TweenPosition>().onFinished.Add(SceneKit.On(settings, "OnSoundButtonClick"));
		kit.Get("musicSwitch").GetComponent<TweenPosition>().onFinished.Add(SceneKit.On(settings, "OnMusicButtonClick"));
		kit.Button("fbLogInButton", SceneKit.On(settings, "checkFBLogin"));
		kit.Button("fbLogOutButton", SceneKit.On(settings, "FbLogOut"));
		kit.Button("SettingsOkButton", SceneKit.On(settings, "OnClickOkButton"));
		kit.Button("backButton", SceneKit.On(menu.GetComponent<MenuSystem>(), "onBackClicked"));
		LabelPanel labels = kit.Get("labelPanel").GetComponent<LabelPanel>();
		kit.Button("carPlayButton", SceneKit.On(labels, "selectCar"));
		kit.Button("buyButton", SceneKit.On(menu.GetComponent<CarSelectState>(), "buyCar"));
		Gacha gacha = kit.Get("GachaPage").GetComponent<Gacha>();
		kit.Button("gachaTryAgainButton", SceneKit.On(gacha, "OnClickTryAgainButton"));
		kit.Button("gachaPlayButton", SceneKit.On(gacha, "SetCarId"));
		kit.Button("intentShareButton", SceneKit.On(share, "newCarShare"));
		PrinterScript printer = kit.Get("PrinterPage").GetComponent<PrinterScript>();
		kit.Button("StartButton", SceneKit.On(printer, "OnStartButtonClick"));
		kit.Button("ClaimChipsButton", SceneKit.On(printer, "OnClaimButtonClick"));
		Rating rating = SceneKit.Find<Rating>();
		kit.Button("RatingCloseButton", SceneKit.On(rating, "disableRatingsPopUp"));
		kit.Button("SendMailButton", SceneKit.On(rating, "sendEmail"));
		kit.Button("NoThanksButton", SceneKit.On(rating, "disableFeedbackPopUp"));
		// Each star gets its own Rating that copies the shared one's fields, which Fill has set,
		// so this loop must run after Fill.
		foreach (GameObject star in rating.disabledStars)
		{
			Rating own = star.AddComponent<Rating>();
			own.gameRatingsPopUp = rating.gameRatingsPopUp;
			own.lessRatingPopUp = rating.lessRatingPopUp;
			own.stars = rating.stars;
			own.disabledStars = rating.disabledStars;
			own.mainMenuScript = rating.mainMenuScript;
			star.AddComponent<UIButton>().onClick.Add(SceneKit.On(own, "setRating"));
		}
	}

	// The arrays the scripts index, sized as their code reads them.
	static void Arrays(SceneKit kit)
	{
		CarSelectState cars = SceneKit.Find<CarSelectState>();
		Transform[] buttons = new Transform[24];
		for (int set = 0; set < 4; set++)
			for (int i = 0; i < 6; i++) buttons[set * 6 + i] = kit.Get("Bottom_carset_0" + (set + 1)).transform.GetChild(i);
		cars.carButtons = buttons;
		// carButtons and cars are the same array, and car_HUDS shares LabelPanel's array.
		cars.cars = buttons;
		cars.car_HUDS = kit.Get("labelPanel").GetComponent<LabelPanel>().car_Hud;
		Share share = SceneKit.Find<Share>();
		share.carScreenshots = new Texture2D[24];
		// Twenty-four blank 720 by 1280 screenshots, named after the cars.
		for (int i = 0; i < 24; i++) share.carScreenshots[i] = new Texture2D(720, 1280) { name = Global.carName[i] };
		// The two glitch screens are shared by the play state, DeathHandler and AnimationHandler.
		GameObject[] glitch = SceneKit.Children(kit.Get("glitchScreen"), "glitch", 2, false);
		SceneKit.Find<GamePlayState>().glitchScreen = glitch;
		SceneKit.Find<DeathHandler>().glitchBSOD = glitch;
		AnimationHandler anim = SceneKit.Find<AnimationHandler>();
		anim.glitchBSOD = glitch;
		// Get<ParticleSystem> makes each placeholder and adds the component to it.
		ParticleSystem[] selfie = { kit.Get<ParticleSystem>("selfieDeathParticle0"), kit.Get<ParticleSystem>("selfieDeathParticle1") };
		anim.selfiCarDeathParticles = selfie;
		SceneKit.Find<DeathHandler>().selfiCarDeathParticles = selfie;
		disablePolaroidScreenshot card = kit.Get("polaroidScreenShot").GetComponent<disablePolaroidScreenshot>();
		// Get<BoxCollider> returns the trigger that Button already put on each death-menu button,
		// so the card controls the same colliders that Click checks.
		card.allDeathMenuButtons = new BoxCollider[] { kit.Get<BoxCollider>("deathMenuReplayButton"), kit.Get<BoxCollider>("deathMenuHomeButton"), kit.Get<BoxCollider>("DeathShareButton") };
	}
}
