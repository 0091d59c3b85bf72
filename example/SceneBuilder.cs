// Builds the GamePlay scene the way the engine loads it from the scene file: every object inactive, wired
// the way each script reads its fields, then activated (SoundManager before GameManager). Art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using CnControls;
using TorteTo;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Builds the GamePlay scene in code: every object, the references between scripts, and blank art.
/// The scene is built inactive and activated at the end.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// Number of robot skins; sets the size of each texture and material array handed to
	/// GamePlayManager.
	/// </summary>
	public const int Robots = 3;
	/// <summary>
	/// Level indices that BuildLevels marks as rescue levels.
	/// </summary>
	static readonly int[] RescueLevels = { 2, 5, 8, 11, 14 };
	/// <summary>
	/// Level indices that BuildLevels marks as dual levels.
	/// </summary>
	static readonly int[] DualLevels = { 7, 13 };
	/// <summary>
	/// Position matters. Entry k is added to level k + 6, so AccidentHandler goes to level 6 and
	/// DropPerson to level 13.
	/// </summary>
	static readonly Type[] EventHandlers = { typeof(AccidentHandler), typeof(HiestHandler), typeof(petrolPumpBlastHandler), typeof(PersonHitHandler), typeof(AmbulanceHandler), typeof(RoofTopFireHandler), typeof(TutorialHandler), typeof(DropPerson) };

	public static void Register()
	{
		Engine.RegisterScene("GamePlay", Build);
	}

	/// <summary>
	/// The object is parented before SetActive. An object made active under an inactive parent
	/// stays inactive in the hierarchy until that parent is activated.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Children keep the order of the names, so later code can reach them by child index.
	/// </summary>
	static GameObject[] Children(GameObject parent, bool active, params string[] names)
	{
		return Array.ConvertAll(names, n => Make(n, parent, active));
	}

	/// <summary>
	/// Names carry their index, e.g. Art&lt;Texture2D&gt;("RobotBody", 3) gives RobotBody0,
	/// RobotBody1 and RobotBody2.
	/// </summary>
	static T[] Art<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
		{
			items[i] = new T();
			items[i].name = name + i;
		}
		return items;
	}

	/// <summary>
	/// Build runs in phases: create inactive roots, wire script fields, fill empty art fields, then
	/// activate the roots.
	/// </summary>
	public static void Build()
	{
		// The PlayerPrefs mission picks which level set GamePlayManager uses; 0 is the value when
		// the key is missing.
		int mission = PlayerPrefs.GetInt("missionClicked", 0);
		List<GameObject> roots = new List<GameObject>();
		// Only objects made through root are collected for activation at the end. The others made
		// with a null parent here, such as Store and Prefabs, are never activated by Build.
		Func<string, GameObject> root = n => { GameObject r = Make(n, null, false); roots.Add(r); return r; };

		GameObject soundRoot = root("SoundManager");
		soundRoot.AddComponent<SoundManager>();
		GameObject gameManagerRoot = root("GameManager");
		GameManager gameManager = gameManagerRoot.AddComponent<GameManager>();
		GameObject ui = root("UI");
		GameObject selection = Make("LevelSelection", null, false);
		GameObject selectionCam = Make("LevelSelectionCam", null, false);
		GameObject store = Make("Store", null, false);
		GameObject ads = Make("ConsoliAds", null, false);
		GameObject environment = Make("Environment", null, false);
		GameObject environment2 = Make("Environment2", null, false);
		GameObject prefabs = Make("Prefabs", null, false);
		GameObject character = root("Character");
		GameObject cameras = root("Cameras");
		GameObject gamePlay = root("GamePlay");
		GameObject npcManager = Make("NPCManager", null, false);
		GameObject firstPerson = root("FirstPerson");

		// Cameras; the main camera names the first-person player for Ladder and LeanColliderDamage.
		GameObject mainCam = root("MainCamera");
		mainCam.tag = "MainCamera";
		mainCam.AddComponent<Camera>();
		GameObject fpsPlayer = Make("FPSPlayer", firstPerson);
		fpsPlayer.tag = "Player";
		fpsPlayer.AddComponent<FPSPlayer>();
		fpsPlayer.AddComponent<InputControl>();
		fpsPlayer.AddComponent<FPSRigidBodyWalker>();
		// CameraControl gets the first-person player object itself, not its camera.
		mainCam.AddComponent<CameraControl>().playerObj = fpsPlayer;
		Add<Ladder>("Ladder", firstPerson).gameObject.AddComponent<Collider>();
		Add<LeanColliderDamage>("LeanCollider", firstPerson);
		GameObject grenade = Make("Grenade", firstPerson, false);
		grenade.AddComponent<GrenadeObject>().fuseTimeAmt = 3f;
		grenade.AddComponent<ExplosiveObject>();
		Add<TempCameraMove>("FreeCam", cameras, false);
		GameObject playerCam = Make("PlayerCam", cameras);
		playerCam.AddComponent<Camera>();
		playerCam.AddComponent<ShakeCamera>();
		GameObject tigerCam = Make("TigerCam", cameras, false);
		GameObject jetCam = Make("JetCam", cameras, false);
		jetCam.AddComponent<PostProcessingBehaviour>();
		GameObject rccCamera = Make("RccCamera", cameras, false);

		// The terrain: its left half is texture 0, its right half texture 1.
		GameObject terrainObject = root("Terrain");
		Terrain terrain = terrainObject.AddComponent<Terrain>();
		terrainObject.AddComponent<TerrainSurface>();
		// A 4 by 4 alphamap with two layers is written. Columns 0 and 1 weigh layer 0 at 0.75 and
		// layer 1 at 0.25. Columns 2 and 3 swap the weights, so cell (0, 3) holds 0.25 and 0.75.
		// Each cell's weights sum to 1.
		terrain.terrainData = new TerrainData();
		terrain.terrainData.size = new Vector3(100, 0, 100);
		float[,,] alphamaps = new float[4, 4, 2];
		for (int y = 0; y < 4; y++)
		{
			for (int x = 0; x < 4; x++)
			{
				alphamaps[y, x, x < 2 ? 0 : 1] = 0.75f;
				alphamaps[y, x, x < 2 ? 1 : 0] = 0.25f;
			}
		}
		terrain.terrainData.SetAlphamaps(0, 0, alphamaps);
		GameObject effects = root("Effects");
		TempAudioTimer explosion = Add<TempAudioTimer>("Explosion", effects);
		// The timer gets a source whose blank clip lasts 2 seconds, so there is a real length to
		// count down.
		explosion.aSource = explosion.gameObject.AddComponent<AudioSource>();
		explosion.aSource.clip = new AudioClip();
		explosion.aSource.clip.length = 2f;

		// The hero and the forms it turns into; GameManager activates children 0 and 4 by index.
		GameObject jetParent = Make("JetParent", character, false);
		GameObject groundcarParent = Make("GroundCarParent", character, false);
		GameObject convertedcar = Make("ConvertedCar", character, false);
		GameObject transferRobo = Make("TransferRobo", character, false);
		GameObject hero = Make("Hero", character, false);
		GameObject tiger = Make("Tiger", character, false);
		GameObject deathScene = Make("RobotDeathScene", character, false);
		character.AddComponent<ZeeAnimatorHandler>();
		Add<Animation>("Model", convertedcar);
		Add<Animation>("Model", transferRobo);
		hero.tag = "Player";
		HeroCtrl heroCtrl = hero.AddComponent<HeroCtrl>();
		HeroControllerExtension heroExtension = hero.AddComponent<HeroControllerExtension>();
		hero.AddComponent<HeroCamera>();
		hero.AddComponent<Collider>();
		// Length TotalLevels + 2 covers indices 0 to TotalLevels + 1, the same range BuildLevels
		// creates, including the endless level. Every entry is 200.
		heroExtension.healthPerLevel = new float[GameConstants.TotalLevels + 2];
		for (int i = 0; i < heroExtension.healthPerLevel.Length; i++)
		{
			heroExtension.healthPerLevel[i] = 200;
		}
		GameObject rocket = Make("Rocket", prefabs);
		rocket.AddComponent<HomingMissile_Launcher>();
		rocket.AddComponent<Collider>();
		// Each call makes a new, separate inactive weapon with its own Collider and Animation. The
		// hero, the tiger and the ground car never share a gun.
		Func<GameObject, string, MiniGun_FireScript_Handler> gun = (parent, n) =>
		{
			MiniGun_FireScript_Handler g = Add<MiniGun_FireScript_Handler>(n, parent, false);
			g.gameObject.AddComponent<Collider>();
			g.gameObject.AddComponent<Animation>();
			return g;
		};
		// Every launcher made here points at the one Rocket under Prefabs. Build never activates
		// Prefabs, so that rocket stays inactive in the hierarchy.
		Func<GameObject, string, LauncherMechanics_Handler> launcher = (parent, n) =>
		{
			LauncherMechanics_Handler l = Add<LauncherMechanics_Handler>(n, parent, false);
			l.rocketSpawn_Point = Make("SpawnPoint", l.gameObject);
			l.rocket = rocket;
			return l;
		};
		MiniGun_FireScript_Handler miniGun = gun(hero, "MiniGun"), miniGun2 = gun(hero, "MiniGun2");
		LauncherMechanics_Handler rocketLauncher = launcher(hero, "RocketLauncher");
		heroExtension.miniGun = miniGun.gameObject;
		heroExtension.miniGun2 = miniGun2.gameObject;
		heroExtension.rocketLauncher = rocketLauncher.gameObject;
		heroExtension.flyParticles = Children(hero, false, "FlyParticles");
		GameObject jet = Make("Jet", jetParent);
		FlightSystem flight = jet.AddComponent<FlightSystem>();
		jet.AddComponent<DamageManager>();
		jet.AddComponent<Collider>();
		// The ten children are indices 0 to 9 in this order, so index 8 is Trail and index 0 is
		// Wing1.
		Children(jet, false, "Wing1", "Wing2", "Gear1", "Gear2", "Light1", "Light2", "Exhaust1", "Exhaust2", "Trail", "EndCam");
		// Trail is the only jet child activated here. It gets a 0.3 second trail and the effect
		// manager.
		jet.transform.GetChild(8).gameObject.SetActive(true);
		jet.transform.GetChild(8).gameObject.AddComponent<TrailRenderer>().time = 0.3f;
		jet.transform.GetChild(8).gameObject.AddComponent<TrailEffectManager>();
		GameObject groundCar = Make("GroundCar", groundcarParent);

		// The gameplay UI.
		GameObject gpUi = Make("GamePlayUI", ui, false);
		GpUiManager gpUiManager = gpUi.AddComponent<GpUiManager>();
		gpUiManager.timeDecreaseAmount = 0.01f;
		gpUiManager.staminaIncreaseAmount = 0.05f;
		gpUiManager.staminaDecreaseAmount = 0.1f;
		// Index 1 is CriminalCount, which the next line gives its Text.
		gpUiManager.commonControls = Children(gpUi, true, "Joystick", "CriminalCount", "FlyButton");
		gpUiManager.criminalCount = gpUiManager.commonControls[1].AddComponent<Text>();
		gpUiManager.shootingControls = Children(gpUi, true, "FireButton");
		gpUiManager.rescueControls = Children(gpUi, false, "PickUpButton");
		gpUiManager.rocketLauncherButton = Add<Button>("RocketButton", gpUi);
		Add<Image>("Overlay", gpUiManager.rocketLauncherButton.gameObject, false);
		gpUiManager.healthBarFiller = Add<Image>("HealthBar", gpUi);
		gpUiManager.timerFiller = Add<Image>("TimerBar", gpUi);
		gpUiManager.staminaFiller = Add<Image>("StaminaBar", gpUi);
		ObjectiveDialogueHandler objective = Add<ObjectiveDialogueHandler>("ObjectiveDialogue", gpUi, false);
		objective.objectiveText = Add<Text>("Text", objective.gameObject);
		gpUiManager.objectiveDialogue = objective.gameObject;
		gpUiManager.levelCompleteDialogue = Add<LevelEndHandler>("LevelComplete", gpUi, false).gameObject;
		// Next and MissionUnlocked come first, so they are children 0 and 1 of the level-complete
		// dialogue.
		Children(gpUiManager.levelCompleteDialogue, false, "Next", "MissionUnlocked");
		gpUiManager.coinField = Make("CoinField", gpUiManager.levelCompleteDialogue, false);
		gpUiManager.coinText = Add<Text>("CoinText", gpUiManager.levelCompleteDialogue);
		gpUiManager.levelFailDialogue = Add<LevelEndHandler>("LevelFail", gpUi, false).gameObject;
		gpUiManager.reasonsOfLevelFail = Children(gpUiManager.levelFailDialogue, false, "TimeUp", "HealthLost");
		gpUiManager.doubleTimeButton = Make("DoubleTime", gpUiManager.levelFailDialogue, false);
		gpUiManager.doubleHealthButton = Make("DoubleHealth", gpUiManager.levelFailDialogue, false);
		gpUiManager.pauseDialogue = Add<PauseHandler>("Pause", gpUi, false).gameObject;
		Add<LevelEndHandler>("Home", gpUiManager.pauseDialogue);
		gpUiManager.jetmap = Make("JetMap", gpUi, false);
		gpUiManager.robotCanvas = Make("RobotControls", gpUi, false);
		gpUiManager.jetCanvas = Make("JetControls", gpUi);
		gpUiManager.rccCanvas = Make("RccControls", gpUi, false);
		gpUiManager.tigerCanvas = Make("TigerControls", gpUi, false);
		gpUiManager.GlowImage = Make("Glow", gpUi, false);
		GameObject unlocks = Make("Unlocks", gpUi);
		gpUiManager.Btn1 = Make("Btn1", unlocks);
		gpUiManager.Btn2 = Make("Btn2", unlocks);
		gpUiManager.Btn3 = Make("Btn3", unlocks);
		// The tiger lock is set to check against level 3.
		TransformationLockHandler tigerLock = Add<TransformationLockHandler>("TigerLock", gpUi);
		tigerLock.shouldCheckLock = true;
		tigerLock.currentLevel = 3;
		Add<TransformAnimFadeScreen>("Fade", gpUi);
		LoadingHandler loading = Add<LoadingHandler>("Loading", ui);
		loading.LoadingLayer = loading.gameObject.AddComponent<Image>();
		loading.alphaDecreaseAmount = 0.05f;

		// The main menu, the store and the level selection.
		GameObject mainMenu = Make("MainMenu", ui, false);
		Image promoImage = Add<Image>("CrossPromo", mainMenu);
		CustomCrossPromo promo = promoImage.gameObject.AddComponent<CustomCrossPromo>();
		promo.ApplicationPackage = "com.example.robot";
		Add<Testing>("TestButton", mainMenu);
		StoreHandler storeHandler = store.AddComponent<StoreHandler>();
		storeHandler.removeAdsButton = Make("RemoveAds", store);
		storeHandler.doubleTimeButton = Make("DoubleTime", store);
		storeHandler.doubleStaminaButton = Make("DoubleStamina", store);
		storeHandler.doubleHealthButton = Make("DoubleHealth", store);
		// The store's level-fail buttons are the same objects as GpUiManager's DoubleTime and
		// DoubleHealth under LevelFail, not the store's own ones.
		storeHandler.doubleTimeButtonLevelFail = gpUiManager.doubleTimeButton;
		storeHandler.doubleHealthButtonLevelFail = gpUiManager.doubleHealthButton;
		LevelSelectionScript levels = Add<LevelSelectionScript>("Levels", selection);
		levels.robotSelection = Add<RobotSelectionHandler>("RobotSelection", selection, false).gameObject;
		levels.UnlockPanel = Make("UnlockPanel", selection, false);
		levels.levelSelection1 = Make("LevelSelection1", levels.gameObject, false);
		levels.levelSelection2 = Make("LevelSelection2", levels.gameObject, false);
		levels.levelCards = Make("Cards", levels.levelSelection1).transform;
		levels.levelCards2 = Make("Cards", levels.levelSelection2).transform;
		levels.lockIcons = new GameObject[GameConstants.TotalLevels + 1];
		levels.icons2 = new GameObject[GameConstants.TotalLevels + 1];
		// With N = TotalLevels, cards Level0 to Level(N+1) are made under both card sets, but the
		// icon arrays hold only N + 1 entries. The last card in the second set therefore gets no
		// Lock or VideoIcon.
		for (int i = 0; i <= GameConstants.TotalLevels + 1; i++)
		{
			Make("Level" + i, levels.levelCards.gameObject);
			GameObject card = Make("Level" + i, levels.levelCards2.gameObject);
			if (i <= GameConstants.TotalLevels)
			{
				levels.lockIcons[i] = Make("Lock", card);
				levels.icons2[i] = Make("VideoIcon", card);
			}
		}
		levels.levelSelectionCam = selectionCam;

		// Both missions' levels: one LevelModel a level, then the endless level.
		LevelHandler levelHandler = BuildLevels("LevelHandler1");
		LevelHandler levelHandler2 = BuildLevels("LevelHandler2");

		// Enemies, traffic, the submarine, pick-ups and conversion zones.
		GameObject enemies = Make("Enemies", npcManager);
		for (int i = 1; i <= 3; i++)
		{
			GameObject enemy = Make("Enemy" + i, enemies);
			// The "Enemy" tag is the tag the minigun and rocket triggers compare against.
			enemy.tag = "Enemy";
			enemy.AddComponent<CharacterDamage>().hitPoints = 20;
			enemy.AddComponent<NPCAttack>().damage = 10;
			enemy.AddComponent<Collider>();
		}
		TrafficHandler traffic = Add<TrafficHandler>("Traffic", environment2);
		traffic.trafficCars = new GameObject[5];
		// Each of the five cars gets its own two waypoints under Environment2. The first is left
		// where it was made, and the second is moved to (0, 0, 100).
		for (int i = 0; i < traffic.trafficCars.Length; i++)
		{
			GameObject car = Make("Car" + i, traffic.gameObject);
			SWS.splineMove spline = car.AddComponent<SWS.splineMove>();
			spline.onStart = true;
			spline.waypoints = new[] { Make("Waypoint1", environment2).transform, Make("Waypoint2", environment2).transform };
			spline.waypoints[1].position = new Vector3(0, 0, 100);
			TrafficController controller = Add<TrafficController>("Trigger", car);
			controller.gameObject.AddComponent<Collider>();
			controller.car = spline;
			controller.wheelAnims = new[] { Add<Animation>("Wheels", car) };
			traffic.trafficCars[i] = car;
		}
		traffic.civilians = Children(traffic.gameObject, true, "Civilian1", "Civilian2");
		GameObject submarineObject = Make("Submarine", environment2);
		SubmarineController submarine = submarineObject.AddComponent<SubmarineController>();
		submarine._Shark = Add<Animator>("Shark", submarineObject).transform;
		submarine.Movable = Make("Movable", submarineObject);
		submarine.Submarine = submarine.Movable.AddComponent<Rigidbody>();
		submarine.Joystick = Add<SimpleJoystick>("SubmarineJoystick", gpUi);
		submarine.ForwardSpeed = 10;
		submarine.BackWardSpeed = 5;
		submarine.turnSpeed = 90;
		// The same array object as the hero's healthPerLevel, not a copy, so a change through
		// either reference is seen by both.
		submarine.totalHealth = heroExtension.healthPerLevel;
		submarine.healthLeft = 200;
		Make("ConversionZone", environment2).tag = "conversion";
		JetToRobotConversionTriger zoneTrigger = jet.AddComponent<JetToRobotConversionTriger>();
		zoneTrigger.FlightSystemhandler = flight;
		GameObject healthPack = Make("HealthPack", environment2);
		healthPack.tag = "HealthPack";
		healthPack.AddComponent<ZeeHealthPackHandler>().amountToAdd = 20;
		healthPack.AddComponent<Collider>();

		// GamePlayManager and the rest of the wiring.
		GamePlayManager gpm = Add<GamePlayManager>("GamePlayManager", gamePlay, false);
		submarine._GamePlayManager = gpm;
		gpm.myTiger = tiger;
		gpm.myTigerCam = tigerCam;
		gpm.myPlayer = hero;
		gpm.playerCam = playerCam;
		gpm.miniGunFireHandler = miniGun;
		gpm.miniGunFireHandler2 = miniGun2;
		gpm.rocketLauncherHandler = rocketLauncher;
		gpm.tigerMiniGunFireHandler = gun(tiger, "MiniGun");
		gpm.tigerMiniGunFireHandler2 = gun(tiger, "MiniGun2");
		gpm.tigerRocketLauncherHandler = launcher(tiger, "RocketLauncher");
		gpm.carMiniGunFireHandler = gun(groundCar, "MiniGun");
		gpm.carMiniGunFireHandler2 = gun(groundCar, "MiniGun2");
		gpm.carRocketLauncherHandler = launcher(groundCar, "RocketLauncher");
		gpm.gpUiManager = gpUiManager;
		// Mission 1 takes LevelHandler1; any other value, including the default 0, takes
		// LevelHandler2.
		gpm.levelHandler = mission == 1 ? levelHandler : levelHandler2;
		gpm.robotBodyTexture = Art<Texture2D>("RobotBody", Robots);
		gpm.robotHatTexture = Art<Texture2D>("RobotHat", Robots);
		gpm.flyingCarBodyTexture = Art<Material>("FlyingCarBody", Robots);
		gpm.flyingCarWingsTexture = Art<Material>("FlyingCarWings", Robots);
		gpm._groundCarMesh = groundCar.AddComponent<MeshRenderer>();
		gpm._flyingCarMesh = jet.AddComponent<MeshRenderer>();
		gpm._flyingDummyCarMesh = convertedcar.AddComponent<MeshRenderer>();
		gpm._transformationCarMesh = new[] { transferRobo.AddComponent<MeshRenderer>() };
		// GetChild(0) is Wing1 from the list above.
		gpm._flyingCarWingsMesh = new[] { jet.transform.GetChild(0).gameObject.AddComponent<MeshRenderer>() };
		// An empty array rather than null, so FillArt's array check never comes into play and the
		// field stays empty.
		gpm._flyingDummyCarWingsMesh = new MeshRenderer[0];
		gpm.groundCar = groundCar;
		gpm.convertedcar = convertedcar;
		gpm.transferRobo = transferRobo;
		gpm.rccCamera = rccCamera;
		gpm.jet = jet;
		gpm.jetcam = jetCam;
		gpm.jetControls = gpUiManager.jetCanvas;
		gpm.jetParent = jetParent;
		gpm.groundcarParent = groundcarParent;
		gpm.healthBarFiller = gpUiManager.healthBarFiller;
		gpm.Gun = miniGun.GetComponent<Animation>();
		gpm.Gun1 = miniGun2.GetComponent<Animation>();
		gpm.bl_MiniMaphandler = Add<bl_MiniMap>("Map", gpUi, false);
		gpm.bl_MiniMaphandler2 = Add<bl_MiniMap>("Map2", gpUi, false);
		gpm.map = gpm.bl_MiniMaphandler.gameObject;
		gpm.map2 = gpm.bl_MiniMaphandler2.gameObject;
		gpm.bl_MiniMaphandler.m_Target = hero;
		gpm.bl_MiniMaphandler2.m_Target = hero;
		gpUiManager.map = gpm.map;
		gpm.timeToTransform = 1f;
		gpm.robotDeathScene = deathScene;
		gpm.flareParticles = Make("Flares", deathScene);
		gpm.FuHuoPanel = Make("Revive", gpUi, false);
		gpm.flyingcarActiveButton = Make("FlyingCarButton", gpUiManager.rccCanvas);
		gpm.flyingcarDeActiveButton = Make("LandButton", gpUiManager.jetCanvas, false);
		// The conversion trigger and GamePlayManager share the LandButton object.
		zoneTrigger.groundcarbutton = gpm.flyingcarDeActiveButton;
		gpm.carButton = Make("CarButton", gpUiManager.robotCanvas);
		gpm.robotButton = Make("RobotButton", gpUiManager.rccCanvas);
		gpm.boostButton = Make("BoostButton", gpUiManager.jetCanvas);
		gpm.robocarConversionButtons = Make("RobocarConversionButtons", gpUi, false);
		gpm.flyingConversionButtons = Make("FlyingConversionButtons", gpUi, false);

		gameManager.mainMenu = mainMenu;
		gameManager.ssDetails = new[] { selection, selectionCam };
		gameManager.levelHandler = levelHandler.gameObject;
		gameManager.levelHandler2 = levelHandler2.gameObject;
		gameManager.gpManager = gpm.gameObject;
		gameManager.gpUiManager = gpUi;
		gameManager.Environment = environment;
		gameManager.Environment2 = environment2;
		gameManager.character = character;
		gameManager.npcManager = npcManager;
		gameManager.mainCam = mainCam;
		gameManager.robotControls = gpUiManager.robotCanvas;
		gameManager.jetControls = gpUiManager.jetCanvas;
		gameManager.convertToJetButton = Make("ConvertToJet", gpUi, false);
		gameManager.onlyEnviroment = Make("OnlyEnvironment", environment2, false);
		gameManager.criminalCount = gpUiManager;
		gameManager._consoliAds = ads.transform;

		// Placeholders are filled while everything is still inactive, so each script already has
		// its empty references filled when its root is activated.
		foreach (GameObject r in Engine.Roots)
		{
			FillArt(r);
		}
		// Roots activate in creation order, so SoundManager goes first. GameManager is moved to
		// the end, so every other root is already active when it activates.
		roots.Remove(gameManagerRoot);
		roots.Add(gameManagerRoot);
		foreach (GameObject r in roots)
		{
			r.SetActive(true);
		}
	}

	/// <summary>
	/// Levels 0 to TotalLevels + 1 are made; the last one is the endless level. Level i starts at
	/// (i * 10, 0, 0), e.g. level 3 at (30, 0, 0).
	/// </summary>
	static LevelHandler BuildLevels(string name)
	{
		LevelHandler handler = Make(name, null, false).AddComponent<LevelHandler>();
		for (int i = 0; i <= GameConstants.TotalLevels + 1; i++)
		{
			LevelModel level = Add<LevelModel>("Level" + i, handler.gameObject, false);
			level.startPosition = Make("Start", level.gameObject).transform;
			level.startPosition.position = new Vector3(i * 10, 0, 0);
			level.isRescueLevel = Array.IndexOf(RescueLevels, i) >= 0;
			level.isDualLevel = Array.IndexOf(DualLevels, i) >= 0;
			// Rescue and dual levels are not shooting levels. Dual levels still count 2 criminals,
			// since only rescue levels get 0.
			level.isShootingLevel = !level.isRescueLevel && !level.isDualLevel;
			level.criminalCount = level.isRescueLevel ? 0 : 2;
			level.objectiveText = level.isRescueLevel ? "Level " + i + ": rescue the civilian and bring him to the safe spot" : "Level " + i + ": kill " + level.criminalCount + " criminals";
			// Rescue and dual levels get a pick point at (i * 10, 0, 50) and trigger colliders for
			// the pick-up spot and the final spot.
			if (!level.isShootingLevel)
			{
				level.pickingPosition = Make("Pick", level.gameObject).transform;
				level.pickingPosition.position = new Vector3(i * 10, 0, 50);
				Add<PickUpHandler>("PickingSpot", level.gameObject).gameObject.AddComponent<Collider>();
				Add<FinalSpotHandler>("FinalSpot", level.gameObject).gameObject.AddComponent<Collider>();
			}
			// Levels 6 to 13 each get one event handler, taken from EventHandlers at index i - 6.
			if (i >= 6 && i - 6 < EventHandlers.Length)
			{
				level.gameObject.AddComponent(EventHandlers[i - 6]);
			}
			if (i == 5)
			{
				BuildCutscene(level.gameObject);
			}
			// Only the last index passes this test. It overwrites the objective text set above and
			// becomes the handler's robot-battle level, with 3 robots to kill.
			if (i > GameConstants.TotalLevels)
			{
				level.objectiveText = "Endless battle: kill the robots";
				level.gameObject.AddComponent<RobotBattleHandler>().enemiesToKill = 3;
				handler.robotBattleLevelModel = level;
			}
		}
		return handler;
	}

	/// <summary>
	/// Fills level 5 with the police-station cutscene: an inactive camera, active dummy civilians,
	/// inactive dummy criminals, hidden pick points and the fade timings.
	/// </summary>
	static void BuildCutscene(GameObject level)
	{
		TriosLevelHandler trios = Add<TriosLevelHandler>("PoliceStation", level);
		trios.cutSceneCam = Make("CutSceneCam", trios.gameObject, false);
		trios.dummyCivilians = Make("DummyCivilians", trios.gameObject);
		Add<Animation>("Civilian", trios.dummyCivilians);
		trios.dummyCriminals = Make("DummyCriminals", trios.gameObject, false);
		// Each of the two criminals follows a one-waypoint spline and has an Animation.
		for (int i = 1; i <= 2; i++)
		{
			SWS.splineMove spline = Add<SWS.splineMove>("Criminal" + i, trios.dummyCriminals);
			spline.waypoints = new[] { Make("Waypoint", trios.gameObject).transform };
			spline.gameObject.AddComponent<Animation>();
		}
		trios.pickingPosition1 = Make("PickingPosition1", trios.gameObject, false);
		trios.pickingPosition2 = Make("PickingPosition2", trios.gameObject, false);
		trios.pickingPosition2.transform.position = new Vector3(5, 0, 80);
		trios.realCivilian = Make("RealCivilian", trios.gameObject, false);
		trios.realCivilian2 = Make("RealCivilian2", trios.gameObject, false);
		trios.realCriminals = Make("RealCriminals", trios.gameObject, false);
		trios.blackImage = Add<Image>("Black", trios.gameObject, false);
		trios.delayTime = 5f;
		trios.fadeAmount = 0.1f;
		trios.fadeDelay = 0.05f;
	}

	// Fills each still empty reference that only holds art or a plain object with a blank placeholder.
	static void FillArt(GameObject go)
	{
		// Only public instance fields on MonoBehaviours are checked, and only when the field is
		// null and its type's namespace starts with UnityEngine; UI types count. A GameObject
		// field gets an inactive child. A Component field gets an active child carrying that
		// component. A Material or a Texture field gets a blank object named after the field.
		// Array fields match none of the branches and stay null.
		foreach (Component c in go.GetComponents<MonoBehaviour>())
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!(f.GetValue(c) is null) || f.FieldType.Namespace == null || !f.FieldType.Namespace.StartsWith("UnityEngine"))
				{
					continue;
				}
				if (f.FieldType == typeof(GameObject))
				{
					f.SetValue(c, Make(f.Name, go, false));
				}
				else if (typeof(Component).IsAssignableFrom(f.FieldType))
				{
					f.SetValue(c, Make(f.Name, go).AddComponent(f.FieldType));
				}
				else if (f.FieldType == typeof(Material) || f.FieldType == typeof(Texture))
				{
					UnityEngine.Object art = f.FieldType == typeof(Material) ? new Material() : new Texture2D(4, 4, TextureFormat.RGBA32, false);
					art.name = f.Name;
					f.SetValue(c, art);
				}
			}
		}
		// childCount is read on every pass, so placeholder children added above are filled as
		// well.
		for (int i = 0; i < go.transform.childCount; i++)
		{
			FillArt(go.transform.GetChild(i).gameObject);
		}
	}
}
