/*
 * Runs the gameplay scene by connecting static events from the level, UI, weapon, damage and
 * dialogue scripts to handlers here. Each handler forwards the event to the player controller, a
 * weapon handler or GpUiManager. OnEnable subscribes and OnDisable unsubscribes, and Awake
 * publishes the singleton and applies robot and car skins chosen by GameConstants.currentRobot.
 * The PlayerPrefs flag "missionClicked" picks which map and which minimap handler are live.
 * Switches between ground car, robot, flying car (jet) and tiger are staged with coroutines that
 * hide one object, play a transfer animation and then activate the next object. Kill counts drive
 * the enemy bar, level completion and saved progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

public class GamePlayManager : MonoBehaviour
{
	#region Singleton Instance
	/// <summary>
	/// Set in Awake only while still null, so the first manager to wake keeps it. EnemyDied
	/// dereferences it, so a manager must exist before any enemy reports a death.
	/// </summary>
	public static GamePlayManager instance;

	#endregion

	#region Boost Pressed
	/// <summary>
	/// Static so other scripts can read the boost state without a reference. BoostActive sets it to
	/// true and BoostDeActive sets it to false.
	/// </summary>
	public static bool isBoostPressed;

	#endregion


	#region Script References

	/// <summary>
	/// These three are fetched from myPlayer in Awake. Every handler that touches the player goes
	/// through them.
	/// </summary>
	HeroCamera playerCamera;
	HeroCtrl playerController;
	HeroControllerExtension playerControllerExtension;

	#endregion


	#region Character GameObjects
	public GameObject myTiger;
	public GameObject myTigerCam;
	public GameObject myTigerDustParticles;
	public GameObject myPlayer;
	public GameObject playerCam;
	/// <summary>
	/// Taken from playerCam in Awake and used only by OnLandingEffect.
	/// </summary>
	ShakeCamera camObj;
	public GameObject dustParticles;
	#endregion

	#region Miniguns & Rocket Launchers
	public MiniGun_FireScript_Handler miniGunFireHandler;
	public MiniGun_FireScript_Handler miniGunFireHandler2;
	public LauncherMechanics_Handler rocketLauncherHandler;
	public MiniGun_FireScript_Handler tigerMiniGunFireHandler;
	public MiniGun_FireScript_Handler tigerMiniGunFireHandler2;
	public LauncherMechanics_Handler tigerRocketLauncherHandler;

	public MiniGun_FireScript_Handler carMiniGunFireHandler;
	public MiniGun_FireScript_Handler carMiniGunFireHandler2;
	public LauncherMechanics_Handler carRocketLauncherHandler;
	#endregion

	#region UI Handler
	public GpUiManager gpUiManager;
	#endregion

	#region Level Type References
	public LevelHandler levelHandler;
	Transform pickingUpPosition;

	/// <summary>
	/// The enemy bar shows enemiesKilledSoFar over totalEnemiesToKill. currentLevelType is stored
	/// by SetLevelType and read by EnemyKilled.
	/// </summary>
	int totalEnemiesToKill, enemiesKilledSoFar, currentLevelType;

	#endregion

	#region Models & Textures
	/// <summary>
	/// Indexed by GameConstants.currentRobot in SetTexture, so both arrays need an entry at every
	/// robot index that can be selected.
	/// </summary>
	public Texture[] robotBodyTexture;
	public Texture[] robotHatTexture;

	/// <summary>
	/// Indexed by GameConstants.currentRobot in SetCarMaterial. The body array also skins the
	/// ground car and the transformation meshes.
	/// </summary>
	public Material[] flyingCarBodyTexture;
	public Material[] flyingCarWingsTexture;

	public MeshRenderer _groundCarMesh;
	public MeshRenderer[] _transformationCarMesh;
	public MeshRenderer _flyingCarMesh;
	public MeshRenderer _flyingDummyCarMesh;

	public MeshRenderer[] _flyingCarWingsMesh;
	public MeshRenderer[] _flyingDummyCarWingsMesh;


	#endregion

	#region Materials
	public Material carMaterial;
	public Material wigsMaterial;
	public Material groundCarMaterial;
	public Material transformationCarMaterial;
	public Material robotHat;
	public Material robotBody;
	#endregion


	#region Conversion Controls
	public GameObject groundCar,
	convertedcar;
	/// <summary>
	/// Start overwrites both from the first child of convertedcar and transferRobo, so values set
	/// in the Inspector are replaced.
	/// </summary>
	public Animation convertedFlyingcarAnim, convertedRobocarAnim;
	public GameObject rccCamera;
	public GameObject jet,
	jetcam,
	transferRobo,
	jetControls,
	enemySpawner;

	public GameObject flyingcarActiveButton, flyingcarDeActiveButton, carButton, robotButton;
	public GameObject jetParent, groundcarParent, dummyEnv;
	public AudioSource robotConversionSound;
	private Animation jetToRobotAnim;
	private Animation robotToJetAnim;

	#endregion


	#region Boost Features
	public GameObject boostButton;
	public AudioSource boostSound;
	public GameObject boostParticles;
	#endregion


	#region Health

	public Image healthBarFiller;
	public Animation Gun;
	public Animation Gun1;
	public GameObject  map,map2;

	#endregion


	#region Transformation Scripts Variable
	/// <summary>
	/// Seconds the flying-car transfer animation plays before the jet appears, and again before the
	/// ground car returns.
	/// </summary>
	public float timeToTransform;
	#endregion


	#region Robot Death Scene
	public GameObject robotDeathScene;
	public GameObject flareParticles;
	#endregion





	#region mini maps
	public bl_MiniMap bl_MiniMaphandler;
	public bl_MiniMap bl_MiniMaphandler2;
	#endregion




	#region Conversion Buttons Enabler

	public GameObject flyingConversionButtons;
	public GameObject robocarConversionButtons;
	#endregion

	public Image _fadeInOut;


	#region Game Manager Methods

	/// <summary>
	/// Each += here needs a matching -= in OnDisable, because static events outlive this component
	/// and the scene is reloaded on next and restart.
	/// </summary>
	void OnEnable()
	{

		LevelHandler.SetPickUpPosition += SetPickUpPosition;

		LevelHandler.SetLevelType += SetLevelType;

		LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;

		LevelHandler.ShowWeaponary += ShowWeaponary;

		LevelHandler.SetStartPosition += SetStartPosition;

		LevelHandler.SetEnemiesToKill += SetEnemiesToKill;

		RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;

		RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;

		GpUiManager.OnFlyPressed += OnFlyPressed;

		GpUiManager.OnFirePressed += OnFirePressed;
		GpUiManager.OnTigerFirePressed += OnFirePressedTiger;

		GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;

		GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
		GpUiManager.OnRocketFirePressedTiger += OnRocketFirePressedTiger;

		GpUiManager.OnPickUpPressed += OnPickUpPressed;

		GpUiManager.DisableJoyStick += DisableJoyStick;

		GpUiManager.StopRobotFlying += StopRobotFlying;

		GpUiManager.ShowWarning += ShowWarning;

		GpUiManager.CancelWarning += CancelWarning;

		GpUiManager.OnRobotDied += OnRobotDied;

		LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;

		HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;

        HeroControllerExtension.OnLandingEffect += OnLandingEffect;

		NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;

		MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;

		MiniGun_FireScript_Handler.SetYAxis += SetYAxis;

		HomingMissile_Launcher.RocketFired += RocketFired;

		ObjectiveDialogueHandler.ShowControls += ShowControls;

		PickUpHandler.OnPickingPosition += OnPickingPosition;

		AccidentHandler.ShowLevelObjective += ShowLevelObjective;
		HiestHandler.ShowLevelObjective += ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;
		TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;

		FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;

		CharacterDamage.EnemyKilled += EnemyKilled;

		LevelEndHandler.OnNextPressed += OnNextPressed;

		LevelEndHandler.OnRestartPressed += OnRestartPressed;

		HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;

		PauseHandler.ShowGameControls += ShowControls;

		PauseHandler.OnRestartPressed += OnRestartPressed;

		TutorialHandler.LevelCompleteHandler += TutorialEnd;
		TutorialHandler.DisableJoyStick += DisableJoyStick;

		TriosLevelHandler.SetPickUpPosition += SetPickUpPosition;

		DropPerson.OnDropingPosition += OnDropingPosition;

		GpUiManager.OnSwitchToRobotMode += ConverToRobot;
		GpUiManager.OnSwitchTojetMode += ConvertToGroundcar;
		GpUiManager.OnFlyingCarMode += FlyingCarActive;
		GpUiManager.OnGroundCarMode += GroundCarActive;
		GpUiManager.OnBoost += BoostActive;
		GpUiManager.OnBoostDeactive += BoostDeActive;

	}
	/// <summary>
	/// Mirrors OnEnable so a reloaded scene does not leave handlers bound to the destroyed manager,
	/// and so a re-enable does not call each handler twice.
	/// </summary>
	void OnDisable()
	{
		GpUiManager.OnFlyPressed -= OnFlyPressed;

		GpUiManager.OnFirePressed -= OnFirePressed;
		GpUiManager.OnTigerFirePressed -= OnFirePressedTiger;

		GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;

		GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
		GpUiManager.OnRocketFirePressedTiger -= OnRocketFirePressedTiger;

		GpUiManager.OnPickUpPressed -= OnPickUpPressed;

		GpUiManager.DisableJoyStick -= DisableJoyStick;

		GpUiManager.StopRobotFlying -= StopRobotFlying;

		GpUiManager.CancelWarning -= CancelWarning;

		GpUiManager.ShowWarning -= ShowWarning;

		GpUiManager.OnRobotDied -= OnRobotDied;

		LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

		HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;

		HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;

		HeroControllerExtension.OnLandingEffect -= OnLandingEffect;

		NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;

		MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;

		MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;

		HomingMissile_Launcher.RocketFired -= RocketFired;

		LevelHandler.SetLevelType -= SetLevelType;

		LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;

		LevelHandler.ShowWeaponary -= ShowWeaponary;

		LevelHandler.SetStartPosition -= SetStartPosition;

		LevelHandler.SetPickUpPosition -= SetPickUpPosition;

		LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;

		ObjectiveDialogueHandler.ShowControls -= ShowControls;

		PickUpHandler.OnPickingPosition -= OnPickingPosition;

		AccidentHandler.ShowLevelObjective -= ShowLevelObjective;
		HiestHandler.ShowLevelObjective -= ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective -= ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;

		FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
		TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;

		CharacterDamage.EnemyKilled -= EnemyKilled;

		LevelEndHandler.OnNextPressed -= OnNextPressed;

		LevelEndHandler.OnRestartPressed -= OnRestartPressed;

		HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;

		PauseHandler.ShowGameControls -= ShowControls;

		PauseHandler.OnRestartPressed -= OnRestartPressed;

		TutorialHandler.LevelCompleteHandler -= TutorialEnd;
		TutorialHandler.DisableJoyStick -= DisableJoyStick;

		TriosLevelHandler.SetPickUpPosition -= SetPickUpPosition;

		DropPerson.OnDropingPosition -= OnDropingPosition;

		RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;

		RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;


		GpUiManager.OnSwitchToRobotMode -= ConverToRobot;
		GpUiManager.OnSwitchTojetMode -= ConvertToGroundcar;
		GpUiManager.OnFlyingCarMode -= FlyingCarActive;
		GpUiManager.OnGroundCarMode -= GroundCarActive;
		GpUiManager.OnBoost -= BoostActive;
		GpUiManager.OnBoostDeactive -= BoostDeActive;
	}

	/// <summary>
	/// Runs before any Start, so the component lookups and skins are ready before the first frame.
	/// </summary>
	void Awake()
	{
		if (dummyEnv)
		{
			dummyEnv.SetActive(false);
		}

		if (instance == null)
		{
			instance = this;
		}
		// myPlayer must carry HeroCtrl, HeroControllerExtension and HeroCamera, and playerCam must
		// carry ShakeCamera, or later handlers dereference null.
		playerController = myPlayer.GetComponent<HeroCtrl>();
		playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
		playerCamera = myPlayer.GetComponent<HeroCamera>();
		camObj = playerCam.GetComponent<ShakeCamera>();
		SetTexture();

		SetCarMaterial();
	}
	void Start()
	{
		SoundManager.instance.SetGp(true); //set gameplay controls On/Off

		// Refreshes the bar after 10 seconds with whatever counts exist by then. For example, if
		// SetEnemiesToKill(8) has already run, the bar shows "0/8".
		StartCoroutine(UpdateEnemyBar(10));

		convertedFlyingcarAnim = convertedcar.transform.GetChild(0).GetComponent<Animation>();
		convertedRobocarAnim = transferRobo.transform.GetChild(0).GetComponent<Animation>();


		// A value of 1 shows map and hides map2, and any other value does the reverse. The same
		// flag later decides whether bl_MiniMaphandler or bl_MiniMaphandler2 gets retargeted.
		if(PlayerPrefs.GetInt("missionClicked", 0) == 1)
		{ 
			map.SetActive(true);
			map2.SetActive(false);
		}
		else
		{
		    map.SetActive(false);
			map2.SetActive(true);
		}
		
		// A zero delay still defers the check through WaitForSeconds instead of running it inside
		// Start.
		StartCoroutine(ConversionButtonsHandler(0));


	}

	/// <summary>
	/// Turns on the player camera and the robot/car conversion buttons only when missionClicked is
	/// 1. Otherwise it does nothing.
	/// </summary>
	IEnumerator ConversionButtonsHandler(float time)
	{
		yield return new WaitForSeconds(time);
		if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
		{ playerCam.SetActive(true);
			robocarConversionButtons.SetActive(true);

		}
	}

	#region Revive
	/// <summary>
	/// Kept so the release handlers can stop a press coroutine that has not fired yet.
	/// </summary>
	Coroutine fireCoTiger;
	Coroutine fireCoCar;
	Coroutine fireCo;

	public GameObject FuHuoPanel;
	/// <summary>
	/// Keeps values that were serialized under the older field name.
	/// </summary>
	[FormerlySerializedAs("AAAA")]
	public bool canRevive = true;
	#endregion

	/// <summary>
	/// Only the first death while canRevive is true opens the panel. canRevive then stays false
	/// until FuHuoCallBack sets it back.
	/// </summary>
	void OnRobotDied()
	{
		if (canRevive)
		{
            Debug.Log("这是死了");
			OpenFuhuo();
			canRevive = false;
		}
	}

	/// <summary>
	/// Shows the panel and then calls the Java method "ChaPing" on the current Android activity
	/// through Unity's UnityPlayer class. The using blocks dispose the Java references afterwards.
	/// </summary>
	public void OpenFuhuo()
	{
		FuHuoPanel.SetActive(true);

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                currentActivity.Call("ChaPing");

            }
		}
	}

	/// <summary>
	/// Calls the Java method "FuHuo" on the current Android activity in the same way as OpenFuhuo,
	/// without touching any game state here.
	/// </summary>
	public void FuhuoOk()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                currentActivity.Call("FuHuo");
			}
		}
	}

	/// <summary>
	/// Hides the panel, lets the controller extension run fuhuo, and re-arms canRevive so a later
	/// death opens the panel again.
	/// </summary>
	public void FuHuoCallBack()
	{
        Debug.Log("@@@@@");
		FuHuoPanel.SetActive(false);
		playerControllerExtension.fuhuo();
		canRevive = true;
	}


	

	/// <summary>
	/// Copies the player's pose onto the death scene before hiding the player, so the death scene
	/// appears exactly where the robot stood.
	/// </summary>
	public void NoTnanks()
	{
		Debug.Log("!!!!!");
		FuHuoPanel.SetActive(false);

		gpUiManager.HealthLost();

        robotDeathScene.transform.position = myPlayer.transform.position;
        robotDeathScene.transform.rotation = myPlayer.transform.rotation;

		myPlayer.SetActive(false);

		robotDeathScene.SetActive(true);
		StartCoroutine(ManageDeathScene());

	}

	/// <summary>
	/// The spark sound plays for 3 seconds, then the flare is hidden and the robot-off sound is
	/// switched on and off in the same frame. The fail dialogue follows 1 second later, about 4
	/// seconds after the call.
	/// </summary>
	IEnumerator ManageDeathScene()
	{
		SoundManager.instance.PlaySparkSound(true);

		yield return new WaitForSeconds(3);

		SoundManager.instance.PlaySparkSound(false);

		SoundManager.instance.PlayRobotOffSound(true);
		if (flareParticles)
		{
			flareParticles.SetActive(false);
		}

		SoundManager.instance.PlayRobotOffSound(false);

		yield return new WaitForSeconds(1);

		gpUiManager.ShowLevelFailDialogue();


	}

	/// <summary>
	/// The shared GameConstants.isShowingWarning flag stops repeat calls from stacking beeps. The
	/// coroutines are started by name so CancelWarning can stop them by name.
	/// </summary>
	void ShowWarning()
	{
        
        if(!GameConstants.isShowingWarning)
        {
            GameConstants.isShowingWarning=true;
            SoundManager.instance.PlayWarningBeepSound(true);
            StartCoroutine("DisplayWarning");
            StartCoroutine("OffBeepSound");
        }
	}

	/// <summary>
	/// Clears the flag, silences the beep, stops both named coroutines and reapplies the robot
	/// textures through SetTexture.
	/// </summary>
	void CancelWarning()
	{
		GameConstants.isShowingWarning=false;

        SoundManager.instance.PlayWarningBeepSound(false);
		StopCoroutine("DisplayWarning");
		StopCoroutine("OffBeepSound");
		SetTexture();
	}

   /// <summary>
   /// While the flag stays set, it waits 1.5 seconds in total and starts a fresh copy of itself.
   /// The first run after the flag clears ends at once.
   /// </summary>
   IEnumerator DisplayWarning()
   {
       if(GameConstants.isShowingWarning)
       {
           yield return new WaitForSeconds(0.75f);
           yield return new WaitForSeconds(0.75f);
           StartCoroutine("DisplayWarning");
       }
   }

    /// <summary>
    /// Silences the beep after 10 seconds even if the warning flag is still set. CancelWarning can
    /// silence it sooner.
    /// </summary>
    IEnumerator OffBeepSound()
    {
        yield return new WaitForSeconds(10);

        SoundManager.instance.PlayWarningBeepSound(false);
    }
	/// <summary>
	/// Writes to the shared hat and body materials, so every renderer using them changes. For
	/// example, currentRobot 2 applies the third entry of each texture array.
	/// </summary>
	void SetTexture()
	{
		robotHat.mainTexture = robotHatTexture[GameConstants.currentRobot];
		robotBody.mainTexture = robotBodyTexture[GameConstants.currentRobot];
	}

	void SetCarMaterial()
	{
		_flyingCarMesh.material = flyingCarBodyTexture[GameConstants.currentRobot];
		_flyingDummyCarMesh.material = flyingCarBodyTexture[GameConstants.currentRobot];
		_groundCarMesh.material = flyingCarBodyTexture[GameConstants.currentRobot];
		foreach (var item in _transformationCarMesh)
		{
			item.material = flyingCarBodyTexture[GameConstants.currentRobot];
		}
		foreach (var item in _flyingCarWingsMesh)
		{
			item.material = flyingCarWingsTexture[GameConstants.currentRobot];
		}
		foreach (var item in _flyingDummyCarWingsMesh)
		{
			item.material = flyingCarWingsTexture[GameConstants.currentRobot];
		}
	}
	#endregion

	/// <summary>
	/// PlayerState is read before the toggle to choose start or stop, and read again afterwards so
	/// the UI reflects the state the controller actually reached.
	/// </summary>
	void OnFlyPressed()
	{
		if (!playerController.PlayerState())
		{
			playerController.StartFlying();
			SetFlying(playerController.PlayerState());
		}
		else
		{
			playerController.StopFlying();
			SetFlying(playerController.PlayerState());

		}
	}

	/// <summary>
	/// Flips doFly after 0.1 seconds and then pushes the resulting state to the UI.
	/// </summary>
	IEnumerator flyHandler()
	{
		yield return new WaitForSeconds(0.1f);
		playerController.doFly = !playerController.doFly;
		SetFlying(playerController.PlayerState());
	}


	/// <summary>
	/// Called from the minigun script to replace the camera's vertical angle limits.
	/// </summary>
	void SetYAxis(int minY, int maxY)
	{
		playerCamera.minAngleY = minY;
		playerCamera.maxAngleY = maxY;
	}
	/// <summary>
	/// Both robot miniguns always receive the same pressed state.
	/// </summary>
	void OnFirePressed(bool check)
	{
		miniGunFireHandler.fireButton_State(check);
		miniGunFireHandler2.fireButton_State(check);
	}
	void OnFirePressedTiger(bool check)
	{
		tigerMiniGunFireHandler.fireButton_State(check);
		tigerMiniGunFireHandler2.fireButton_State(check);
	}
	void OnFirePressedCar(bool check)
	{
		carMiniGunFireHandler.fireButton_State(check);
		carMiniGunFireHandler2.fireButton_State(check);
	}

	/// <summary>
	/// WaitForSeconds(0) delays the press by at least a frame. If OnFireUpTiger runs first, it
	/// stops the coroutine and the true state is never sent.
	/// </summary>
	public void OnFireDownTiger()
	{
		fireCoTiger = StartCoroutine(FireCoroutineTiger());
	}
	IEnumerator FireCoroutineTiger()
	{
		yield return new WaitForSeconds(0f);
		OnFirePressedTiger(true);
	}

	public void OnFireUpTiger()
	{
		if (fireCoTiger != null)
		{
			StopCoroutine(fireCoTiger);
		}
		OnFirePressedTiger(false);
	}

	public void OnFireDownCar()
	{
		fireCoCar = StartCoroutine(FireCoroutineCar());
	}
	IEnumerator FireCoroutineCar()
	{
		yield return new WaitForSeconds(0f);
		OnFirePressedCar(true);
	}

	public void OnFireUpCar()
	{
		if (fireCoCar != null)
		{
			StopCoroutine(fireCoCar);
		}
		OnFirePressedCar(false);
	}


	
	public void OnFireDown()
	{
		fireCo = StartCoroutine(FireCoroutine());
	}

	/// <summary>
	/// Opens both gun animations at five times speed and starts firing only after 0.7 seconds. A
	/// release before then stops the coroutine, so firing never begins.
	/// </summary>
	IEnumerator FireCoroutine()
	{
		Gun["gun_open"].speed = 5;
		Gun.Play("gun_open");

		Gun1["gun_open"].speed = 5;
		Gun1.Play("gun_open");

		yield return new WaitForSeconds(0.7f);
		OnFirePressed(true);
	}

	/// <summary>
	/// Sends false and plays the close animation even if firing never started, so a short tap still
	/// plays the close animation.
	/// </summary>
	public void OnFireUp()
	{
		if (fireCo != null)
		{
			StopCoroutine(fireCo);
		}
		OnFirePressed(false);
		Gun["gun_close"].speed = 5;
		Gun.Play("gun_close");

		Gun1["gun_close"].speed = 5;
		Gun1.Play("gun_close");
	}

	void OnPickUpPressed()
	{
		playerController.PickUpPerson();
	}



	/// <summary>
	/// Sets doCombat to the opposite value and equipWeaponHandler restores it 0.1 seconds later.
	/// The net effect is a brief pulse, not a lasting change.
	/// </summary>
	void OnEquipWeaponPressed()
	{
		playerController.doCombat = !playerController.doCombat;
		StartCoroutine("equipWeaponHandler");
	}
	IEnumerator equipWeaponHandler()
	{
		yield return new WaitForSeconds(0.1f);
		playerController.doCombat = !playerController.doCombat;
	}



	void OnRocketFirePressed()
	{
		rocketLauncherHandler.rocketLauncher_Clicked();
	}


	void OnRocketFirePressedTiger()
	{
		tigerRocketLauncherHandler.rocketLauncher_Clicked();
	}

	void SetRocketButton(bool check)
	{
		gpUiManager.setRocketLauncherButton(check);
	}

	#region NPC Combat & Damages
	void ConsumePlayerHealth(float damage)
	{
		playerControllerExtension.ApplyDamage(damage);
	}



	void NormalizedHealthLeft(float healthLeft)
	{
		gpUiManager.UpdateHealthBar(healthLeft);
	}



	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so each hit deals 3 to 7 damage. The
	/// enemy must have a CharacterDamage component.
	/// </summary>
	void GunBulletsFired(GameObject enemy)
	{
        enemy.GetComponent<CharacterDamage>().ApplyDamage(Random.Range(3, 8), Vector3.zero, Vector3.zero, myPlayer.transform, true, false, null, 0);
	}

	/// <summary>
	/// Destroys the missile object first, then applies 2000 damage to the enemy, attributed to the
	/// player's transform.
	/// </summary>
	void RocketFired(GameObject enemy, HomingMissile_Launcher referenceObject)
	{
		referenceObject.DestroyGameobject();
        enemy.GetComponent<CharacterDamage>().ApplyDamage(2000, Vector3.zero, Vector3.zero, myPlayer.transform, true, false, null, 0);
	}
	#endregion

	#region Level Type Functions
	/// <summary>
	/// Stored for EnemyKilled, where level type 3 never completes the level on kill count.
	/// </summary>
	void SetLevelType(int type)
	{
		currentLevelType = type;
		gpUiManager.SetLevelType(type);
	}

	void SetLevelObjectiveText(string objectiveText)
	{
		gpUiManager.ShowObjectiveDialogue(objectiveText);
	}

	void ShowControls(GameObject dialogueReference)
	{
		gpUiManager.ShowControls(dialogueReference);
	}

	void ShowWeaponary()
	{
		playerControllerExtension.ShowWeaponary();
	}

	void SetStartPosition(Transform startPosition)
	{
		myPlayer.transform.position = startPosition.position;
		myPlayer.transform.rotation = startPosition.rotation;
	}
	/// <summary>
	/// Only stored here. OnPickingPosition reads it, so this must run before any pick-up event.
	/// </summary>
	void SetPickUpPosition(Transform pickingPosition)
	{
		pickingUpPosition = pickingPosition;

	}

	/// <summary>
	/// Moves the player to the stored pick-up pose and resyncs the flying UI.
	/// </summary>
	void OnPickingPosition()
	{
		gpUiManager.ManagePickUp();

		myPlayer.transform.position = pickingUpPosition.position;
		myPlayer.transform.rotation = pickingUpPosition.rotation;

		SetFlying(playerController.PlayerState());
	}

	void OnDropingPosition()
	{
	}

	void HasPickedUpPerson()
	{
		gpUiManager.HasPickedUp();
	}

	/// <summary>
	/// Zeroes the controller's h and v inputs.
	/// </summary>
	void DisableJoyStick()
	{
		playerController.h = 0;
		playerController.v = 0;
	}
	void ShowLevelObjective()
	{
		levelHandler.SetObjectiveText();
	}


	/// <summary>
	/// Progress is only raised, never lowered. With CLevel 4 and currentLevel 4, CLevel becomes 5
	/// and "level5" is set to 1. Replaying level 2 leaves CLevel unchanged.
	/// </summary>
	void LevelCompleteHandler()
	{
		gpUiManager.ShowLevelCompleteDialogue();
		if (PlayerPrefs.GetInt("CLevel", 0) <= GameConstants.currentLevel)
		{
			PlayerPrefs.SetInt("CLevel", GameConstants.currentLevel + 1);
			PlayerPrefs.SetInt("level" + (GameConstants.currentLevel + 1), 1);


		}
	}

	void TutorialEnd()
	{

	}

	#endregion


	#region Endless Level
	/// <summary>
	/// Replaces the target count without resetting enemiesKilledSoFar. The bar is refreshed through
	/// a zero-delay coroutine.
	/// </summary>
	void SetEnemiesToKill(int enemyCount)
	{
		totalEnemiesToKill = enemyCount;

		StartCoroutine(UpdateEnemyBar(0));

	}

	/// <summary>
	/// Levels up to TotalLevels count toward a single target. The exact equality check means kills
	/// past the total never complete the level a second time. Beyond TotalLevels the count works in
	/// waves: with a total of 5, the fifth kill resets the counter to 0 and adds 10 health, plus
	/// another 10 unless currentLevel is 17. That branch does not refresh the bar.
	/// </summary>
	public void EnemyKilled()
	{
		enemiesKilledSoFar++;

		if (GameConstants.currentLevel <= GameConstants.TotalLevels)
		{
			StartCoroutine(UpdateEnemyBar(0));


			if (enemiesKilledSoFar == totalEnemiesToKill && currentLevelType != 3)
			{
				// Invoked by name after 1.5 seconds, so renaming LevelCompleteHandler breaks this
				// call silently.
				Invoke("LevelCompleteHandler", 1.5f);
			}
		}
		else
		{
			if (enemiesKilledSoFar == totalEnemiesToKill)
			{
				enemiesKilledSoFar = 0;
				playerControllerExtension.AddHealth(10);
				if (GameConstants.currentLevel != 17)
				{
					playerControllerExtension.AddHealth(10);
				}


			}
		}





	}

	/// <summary>
	/// Reads both counters only after the wait. For example, 3 kills of 10 shows "3/10".
	/// </summary>
	IEnumerator UpdateEnemyBar(float wait)
	{
		yield return new WaitForSeconds(wait);
		gpUiManager.UpdateEnemyBar(enemiesKilledSoFar.ToString() + "/" + totalEnemiesToKill.ToString());
	}



	#endregion

	#region Next & Restart Functions
	/// <summary>
	/// Next and restart both show the loading screen and reload the same "GamePlay" scene
	/// asynchronously.
	/// </summary>
	void OnNextPressed()
	{
		gpUiManager.ShowLoading();

		SceneManager.LoadSceneAsync("GamePlay");
	}

	void OnRestartPressed()
	{
		gpUiManager.ShowLoading();

		SceneManager.LoadSceneAsync("GamePlay");
	}

	#endregion
	void StopRobotFlying()
	{
		playerController.StopFlying();
	}

	void SetFlying(bool value)
	{
		gpUiManager.SetFlying(value);
	}
	void SetGamePaused(bool value)
	{
		gpUiManager.SetGamePaused(value);
	}

	/// <summary>
	/// Raised by HeroCtrl when flying ends, so the UI is resynced from PlayerState.
	/// </summary>
	void RobotFlyingStopped()
	{
		SetFlying(playerController.PlayerState());
	}




    /// <summary>
    /// Shows the dust particles, shakes the camera at intensity 0.2, and hides the dust again 0.5
    /// seconds later through HideParticles.
    /// </summary>
    void OnLandingEffect()
    {
        Debug.Log("ShakingCam");
        dustParticles.SetActive(true);
        camObj.shakeIntensity = 0.2f;
        camObj.DoShake();
        StartCoroutine(HideParticles());
    }


    IEnumerator HideParticles()
    {
        yield return new WaitForSeconds(.5f);
        dustParticles.SetActive(false);
    }

	/// <summary>
	/// Static entry point so scripts without a reference can record a kill through the singleton.
	/// </summary>
	public static void EnemyDied()
	{
		instance.EnemyKilled();
	}
	/// <summary>
	/// Each call removes 0.2 from the fill while the jet's DamageManager HP is above zero, so five
	/// calls empty a full bar. Image clamps fillAmount to the range 0 to 1.
	/// </summary>
	public void JethealthBar()
	{
		if(jet.GetComponent<DamageManager>().HP > 0)
		{
			healthBarFiller.fillAmount-=.2f;
		}
		



	}

	/// <summary>
	/// Poses transferRobo at the car, plays its "converttorobot" clip and hides the car hierarchy
	/// before ActivateRobot swaps in the real robot.
	/// </summary>
	public void ConverToRobot()
    {
        robotButton.SetActive(false);
        gpUiManager.RccControlsHide();
        transferRobo.transform.position = groundCar.transform.position;
        transferRobo.transform.localRotation = groundCar.transform.localRotation;
        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("converttorobot");
        robotConversionSound.Play();
        groundcarParent.SetActive(false);
        StartCoroutine(ActivateRobot());


    }

    /// <summary>
    /// Copies transferRobo's local pose to the player, so the two line up only when they share a
    /// parent frame. The car button returns 2 seconds later, which blocks an immediate switch back.
    /// </summary>
    IEnumerator ActivateRobot()
    {
        yield return new WaitForSeconds(0f);
		Debug.Log("pos "+transferRobo.transform.localPosition);
		myPlayer.transform.localPosition = transferRobo.transform.localPosition;
		myPlayer.transform.localRotation = transferRobo.transform.localRotation;
        transferRobo.SetActive(false);
        playerCam.SetActive(true);
        myPlayer.SetActive(true);
        
        rccCamera.SetActive(false);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target=myPlayer;
        }
        else
        {
            
            bl_MiniMaphandler2.m_Target=myPlayer;
        }
        gpUiManager.RobotControlsActive();
        gpUiManager.EnableCriminalCount(true);

        yield return new WaitForSeconds(2f);
        carButton.SetActive(true);
		ZeeAnimatorHandler.instance.isTigerPunched=false;
       
       
        
        
    }


    /// <summary>
    /// Zeroes the jet's FlightSystem speed and hides the robot and its camera while transferRobo
    /// plays "converttocar".
    /// </summary>
    public void ConvertToGroundcar()
    {
        carButton.SetActive(false);
        transferRobo.transform.position = myPlayer.transform.position;
        transferRobo.transform.rotation = myPlayer.transform.rotation;
        gpUiManager.RobotControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0;
        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("converttocar");
        robotConversionSound.Play();
        playerCam.SetActive(false);
        myPlayer.SetActive(false);
        StartCoroutine(Activategroundedcar());


    }

    /// <summary>
    /// After the zero-second wait, it places the car at transferRobo's pose, restores the car
    /// camera and controls, and re-enables the robot button 2 seconds later.
    /// </summary>
    IEnumerator Activategroundedcar()
    {
        yield return new WaitForSeconds(0f);
        groundCar.transform.position = transferRobo.transform.position;
        groundCar.transform.localRotation = transferRobo.transform.localRotation;
        groundcarParent.SetActive(true);
        transferRobo.SetActive(false);
        groundCar.SetActive(true);
        rccCamera.SetActive(true);
		
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target=groundCar;
        }
        else
        {
            bl_MiniMaphandler2.m_Target=groundCar;
        }
        gpUiManager.RccControlsActive();
        yield return new WaitForSeconds(2f);
        robotButton.SetActive(true);
    }

    /// <summary>
    /// Starts the car-to-jet switch: convertedcar takes the ground car's local pose and plays
    /// "startfly" while the car is hidden.
    /// </summary>
    public void FlyingCarActive()
    {
        flyingcarActiveButton.SetActive(false);
        convertedcar.transform.localPosition = groundCar.transform.localPosition;
        convertedcar.transform.localEulerAngles = groundCar.transform.localEulerAngles;
        gpUiManager.RccControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0;
        boostSound.Play();
        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("startfly");
        groundCar.SetActive(false);
        StartCoroutine(ActivateFlyingcar());
    }

    IEnumerator ActivateFlyingcar()
    {
        yield return new WaitForSeconds(timeToTransform);
        jet.transform.localEulerAngles = convertedcar.transform.localEulerAngles;
        // The jet appears at a fixed local offset from convertedcar. A convertedcar at (0, 0, 0)
        // puts the jet at (50, 237.12, -170).
        jet.transform.localPosition = new Vector3(convertedcar.transform.localPosition.x + 50, convertedcar.transform.localPosition.y + 237.12f, convertedcar.transform.localPosition.z - 170);
        jetParent.SetActive(true);
        jetcam.SetActive(true);
        rccCamera.SetActive(false);
        jet.SetActive(true);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target=jet;
        }
        else
        {
            bl_MiniMaphandler2.m_Target=jet;
        }

        convertedcar.SetActive(false);
        gpUiManager.JetControlsActive();
        gpUiManager.EnableCriminalCount(true);
        yield return new WaitForSeconds(2f);
        // The button to land again is offered only 2 seconds after the jet becomes active.
        flyingcarDeActiveButton.SetActive(true);
    }

    /// <summary>
    /// Stops the jet and hides jet controls, then passes the jet's local pose to convertedcar so
    /// the landing animation starts where the jet is.
    /// </summary>
    public void GroundCarActive()
    {
        flyingcarDeActiveButton.SetActive(false);
        gpUiManager.JetControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0;
        flyingcarDeActiveButton.SetActive(false);
        robotConversionSound.Play();
        convertedcar.transform.localPosition = jet.transform.localPosition;
        convertedcar.transform.localRotation = jet.transform.localRotation;
        StartCoroutine(groundcarpos());
    }

    /// <summary>
    /// Everything before the first yield runs in the calling frame. The car becomes active after
    /// timeToTransform, its controls return 1 second later, and the fly button 1 second after that,
    /// timeToTransform + 2 seconds in total.
    /// </summary>
    IEnumerator groundcarpos()
    {
        groundCar.transform.localPosition = convertedcar.transform.localPosition;
        groundCar.transform.localRotation = convertedcar.transform.localRotation;
        jet.SetActive(false);
        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("endfly");
        jetcam.SetActive(false);
        yield return new WaitForSeconds(timeToTransform);
        convertedcar.SetActive(false);
        rccCamera.SetActive(true);
        groundCar.SetActive(true);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target=groundCar;
        }
        else
        {
            bl_MiniMaphandler2.m_Target=groundCar;
        }
       
        yield return new WaitForSeconds(1f);
        gpUiManager.RccControlsActive();
        yield return new WaitForSeconds(1f);
        flyingcarActiveButton.SetActive(true);
    }

    /// <summary>
    /// Sets the jet's speed to 500 and turns on chromatic aberration in the jet camera's
    /// post-processing profile.
    /// </summary>
    public void BoostActive()
    {
        isBoostPressed=true;
        jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
        boostParticles.SetActive(true);
        boostSound.Play();
        jet.GetComponent<FlightSystem>().Speed = 500;
    }

    /// <summary>
    /// Always drops the speed to 20, whatever the speed was before the boost.
    /// </summary>
    public void BoostDeActive()
    {
        isBoostPressed=false;
        boostParticles.SetActive(false);
        jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = false;
        jet.GetComponent<FlightSystem>().Speed = 20;
    }

    /// <summary>
    /// Enables the jet's child at index 9 and hides the jet camera and controls, then slows time to
    /// 0.6. WaitForSeconds counts scaled time, so normal speed returns after about 3.3 real
    /// seconds.
    /// </summary>
    IEnumerator JetEndCamActive()
    {
        jet.transform.GetChild(9).gameObject.SetActive(true);
        jetcam.SetActive(false);
        gpUiManager.JetControlsHide();
        yield return new WaitForSeconds(.2f);
        Time.timeScale = 0.6f;

        yield return new WaitForSeconds(2f);
        Time.timeScale = 1f;
    }
	
	
	/// <summary>
	/// Places the tiger at the robot's pose and swaps objects, cameras, the minimap target and the
	/// control sets.
	/// </summary>
	public void ZeeConvertToTiger()
	{
		myTiger.transform.position=myPlayer.transform.position;
		myTiger.transform.localRotation=myPlayer.transform.localRotation;
		myPlayer.SetActive(false);
		myTiger.SetActive(true);
		playerCam.SetActive(false);
		myTigerCam.SetActive(true);
		if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = myTiger;
        }
        else
        {
            
            bl_MiniMaphandler2.m_Target=myTiger;
        }
		gpUiManager.TigerControlsActive();
		gpUiManager.RobotControlsHide();

	}


	
	/// <summary>
	/// Reverses ZeeConvertToTiger using the tiger's pose and clears ZeeAnimatorHandler's
	/// isTigerPunched flag, as ActivateRobot does.
	/// </summary>
	public void ZeeConvertToRobot()
	{
		myPlayer.transform.position=myTiger.transform.position;
		myPlayer.transform.localRotation=myTiger.transform.localRotation;
		myTiger.SetActive(false);
		myTigerCam.SetActive(false);
		myPlayer.SetActive(true);
		playerCam.SetActive(true);
		
		if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = myPlayer;
        }
        else
        {
            
            bl_MiniMaphandler2.m_Target=myPlayer;
        }
		
		gpUiManager.TigerControlsHide();
		gpUiManager.RobotControlsActive();
		ZeeAnimatorHandler.instance.isTigerPunched=false;
		
	}
	
}
