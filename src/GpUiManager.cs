using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Central in-game UI hub. Button handlers raise the static events below, and other scripts
/// subscribe to them. It also drives the timer and stamina bars from Update, and runs the win, fail
/// and pause screens.
/// </summary>
public class GpUiManager : MonoBehaviour
{
	//All Delegates signatures
	public delegate void FlyPressed();

	//These Delegates are for Robot mode whose method signatures are defined in GamePlayManager
	public delegate void RobotJump();

	public delegate void RobotAnimStates(string animState);

	public delegate void EquipWeaponPressed();

	public delegate void JoyStickManager();

	public delegate void FirePressed(bool check);

	public delegate void RocketFirePressed();

	public delegate void PickUpPressed();

	public delegate void RobotDied();

	public delegate void StopFlying();

	public delegate void LowHealthWarning();

	public delegate void HealthMaintained();

	public delegate void OnTigerAnimPressed(string animState);

	//Tiger buttons delegates
	public delegate void FirePressedTiger(bool check);

	public delegate void RocketFirePressedTiger();

	//Mode switching delegates
	public delegate void SwitchToRobotMode();

	public delegate void SwitchTojetMode();

	public delegate void FlyingCarMode();

	public delegate void GroundCarMode();

	public delegate void JetBoost();

	public delegate void JetBoostDeactive();

	//Delegate for Event Subscription
	public static event FlyPressed OnFlyPressed;

	public static event RobotJump OnRobotJumpPressed;

	public static event RobotAnimStates OnRobotAnimPressed;

	public static event OnTigerAnimPressed OntigerAnimPressed;

	public static event RobotDied OnRobotDied;

	public static event FirePressed OnFirePressed;

	public static event FirePressedTiger OnTigerFirePressed;

	public static event EquipWeaponPressed OnEquipWeaponPressed;

	public static event RocketFirePressed OnRocketFirePressed;

	public static event RocketFirePressedTiger OnRocketFirePressedTiger;

	public static event PickUpPressed OnPickUpPressed;

	public static event JoyStickManager DisableJoyStick;

	public static event StopFlying StopRobotFlying;

	public static event LowHealthWarning ShowWarning;

	public static event HealthMaintained CancelWarning;

	public static event SwitchToRobotMode OnSwitchToRobotMode;

	public static event SwitchTojetMode OnSwitchTojetMode;

	public static event FlyingCarMode OnFlyingCarMode;

	public static event GroundCarMode OnGroundCarMode;

	public static event JetBoost OnBoost;

	public static event JetBoostDeactive OnBoostDeactive;

	private bool isShootingLevel;
	private bool isRescueLevel;
	private bool isDualLevel;

	private bool inPickingPosition;

	//General UI Variables

	public Button rocketLauncherButton;

	//All the control bunches in GamePlay
	public GameObject[] commonControls;

	public GameObject[] shootingControls;

	public GameObject[] rescueControls;

	public GameObject map;

	//Rating Bars -- Health, Timer, Stamina and Enemy
	public Image healthBarFiller;

	public Image timerFiller;

	public Image staminaFiller;

	public Text criminalCount;

	//Dialogue prefabs
	public GameObject objectiveDialogue;

	public GameObject levelCompleteDialogue;

	public GameObject pauseDialogue;

	public GameObject levelFailDialogue;

	public GameObject realLoading;

	public GameObject dummyLoading;

	public GameObject tutorialEndDialogue;

	public GameObject watchVideoToUnlock;

	//Joystick Element position and base
	public RectTransform joyStickPosition;

	public RectTransform joystickBase;

	//JetMode Map referrence
	public GameObject jetmap;
	// Only in Jet Mode we call once
	private bool isFlying;

	//Coin Field
	public GameObject coinField;
	public GameObject coinField2;
	public Text coinText;
	public Text coinText2;

	public float timeDecreaseAmount;
	public float staminaIncreaseAmount;
	public float staminaDecreaseAmount;

	bool once;
	public GameObject GlowImage;

	//Button on Dialogue screens to let player buy time  and help from inapp
	public GameObject doubleHealthButton;
	public GameObject doubleTimeButton;

	private bool isGamePaused = true;

	public GameObject[] reasonsOfLevelFail;

	private int levelNumber;


	//jet UI
	public GameObject jetCanvas;
	public GameObject robotCanvas;
	public GameObject rccCanvas;
	public GameObject tigerCanvas;

	private void OnEnable()
	{
		// Cached for the timer check in Update and for unlocking when the level is won.
		levelNumber = GameConstants.currentLevel;
		//half time if level is more 14
		if (levelNumber >= 14)
		{
			// The halvings stack. At level 14 or above with double time bought, a drain of 0.02
			// per second becomes 0.005, so the bar lasts 200 s instead of 50 s.
			timeDecreaseAmount /= 2.0f;
		}


		//half time if from inapp
		if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 1)
		{
			timeDecreaseAmount /= 2.0f;
		}

		//half stamina drain if from inapp
		if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleStamina, 0) == 1)
		{
			staminaDecreaseAmount /= 2.0f;
		}

		GameConstants.levelFailed = false;

		GameConstants.levelComplete = false;
		// "Btn" is a first-run flag. Btn1 to Btn3 are reset to 0 only while it is still 0, so
		// later enables keep any unlocks.
		if (PlayerPrefs.GetInt("Btn", 0) == 0)
		{
			PlayerPrefs.SetInt("Btn", 1);
			PlayerPrefs.SetInt("Btn1", 0);
			PlayerPrefs.SetInt("Btn2", 0);
			PlayerPrefs.SetInt("Btn3", 0);
		}

		// Hides the buttons already unlocked as soon as the screen comes up.
		shuxin();
	}

	public GameObject Btn1;
	public GameObject Btn2;
	public GameObject Btn3;

	/// <summary>
	/// Only ever hides a button. A key back at 0 does not show it again here.
	/// </summary>
	public void shuxin()
	{
		if (PlayerPrefs.GetInt("Btn1", 0) == 1) { Btn1.SetActive(false); }
		if (PlayerPrefs.GetInt("Btn2", 0) == 1) { Btn2.SetActive(false); }
		if (PlayerPrefs.GetInt("Btn3", 0) == 1) { Btn3.SetActive(false); }
	}
	public void jiesuo(int a)
	{
		// Asks the current Android activity to run "Unlock" plus the number, e.g. 2 calls
		// "Unlock2".
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Unlock" + a.ToString());
			}
		}
	}
	/// <summary>
	/// The suffix becomes the key name, e.g. "2" sets "Btn2". Only "1" to "3" are read by shuxin.
	/// </summary>
	public void UnlockCallBack(string a)
	{
		PlayerPrefs.SetInt("Btn" + a, 1);
		shuxin();
	}




	IEnumerator ShowRealLoading()
	{
		realLoading.SetActive(true);
		yield return new WaitForSeconds(7.0f);
		realLoading.SetActive(false);
	}

	void Update()
	{
		if (isGamePaused == false)
		{
			// The countdown only runs for level numbers up to TotalLevels.
			if (levelNumber <= GameConstants.TotalLevels)
			{
				// fillAmount runs from 1 to 0. With timeDecreaseAmount 0.01, a full bar empties
				// after 100 s of unpaused play.
				timerFiller.fillAmount -= timeDecreaseAmount * Time.deltaTime;
				if (timerFiller.fillAmount <= 0.0f)
				{
					timerFiller.fillAmount = 0.0f;
					// Pausing first stops this branch from reaching the fail screen again on the
					// next frame.
					isGamePaused = true;
					// Reason 0 is running out of time. It picks the entry in reasonsOfLevelFail
					// that gets shown.
					GameConstants.reasonOfFailure = 0;
					ShowLevelFailDialogue();
				}
			}
		}

		if (isFlying == false && isGamePaused == false)
		{
			// Snaps to full once it is within 1%, so the bar settles at exactly 1.
			if (staminaFiller.fillAmount >= 0.99f)
			{
				staminaFiller.fillAmount = 1.0f;
			}
			else
			{
				staminaFiller.fillAmount += staminaIncreaseAmount * Time.deltaTime;
			}
		}

		if (isFlying == true && isGamePaused == false)
		{
			staminaFiller.fillAmount -= staminaDecreaseAmount * Time.deltaTime;

			if (staminaFiller.fillAmount <= 0.0f)
			{
				staminaFiller.fillAmount = 0.0f;
				// Clearing isFlying here ends the drain and sends StopRobotFlying only once, even
				// if SetFlying is never called.
				isFlying = false;

				if (StopRobotFlying != null)
				{
					StopRobotFlying();
				}
			}
		}
	}

	/// <summary>
	/// Enable the Criminals count at the top
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	public void EnableCriminalCount(bool status)
	{
		// Index 1 of commonControls is the criminal counter.
		commonControls[1].SetActive(status);
	}

	public void setRocketLauncherButton(bool check)
	{
		// True only when the requested state differs from the current one. The overlay is then
		// reset to empty and refilled over time.
		if (rocketLauncherButton.interactable.Equals(!check))
		{
			StartCoroutine("fillNow");
			rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
		}
		else
		{
			rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			StopCoroutine("fillNow");
		}

		rocketLauncherButton.interactable = check;

		// On weapon change or pickup allow rocket sound to be played again at the time of first fire
		if (check == true)
		{
			SoundManager.instance.playRocketSoundOnce = false;
		}
	}

	/// <summary>
	/// Fly the Robot Character - works only in RobotMode.
	/// </summary>
	public void flyButtonPressed()
	{
		if (OnFlyPressed != null)
		{
			OnFlyPressed();
		}
	}
	
	public void RobotAnimStatePressed(string animState)
	{
		if (OnRobotAnimPressed != null)
		{
			OnRobotAnimPressed(animState);
		}
	}
	
	public void TigerAnimStatePressed(string animState)
	{
		if (OntigerAnimPressed != null)
		{
			OntigerAnimPressed(animState);
		}
	}

	public void JumpButtonPressed()
	{
		if (OnRobotJumpPressed != null)
		{
			OnRobotJumpPressed();
		}
	}

	/// <summary>
	/// Robot Mode Fire Button Pressed
	/// </summary>
	/// <param name="check">If set to <c>true</c> check.</param>
	public void fireButtonPressed(bool check)
	{
		if (OnFirePressed != null)
		{
			OnFirePressed(check);
		}
	}

	/// <summary>
	/// Called from ActionButtons of Tiger -- To do tiger shooting
	/// </summary>
	/// <param name="check">If set to <c>true</c> check is button pressed Down ? true : false.</param>
	public void fireButtonPressedTiger(bool check)
	{
		if (OnTigerFirePressed != null)
		{
			OnTigerFirePressed(check);
		}
	}

	/// <summary>
	/// Robot Mode Gun Equip Button.
	/// </summary>
	public void equipWeaponButtonPressed()
	{
		if (OnEquipWeaponPressed != null)
		{
			OnEquipWeaponPressed();
		}
	}

	/// <summary>
	/// Robot Mode Rocket Fire Button
	/// </summary>
	public void rocketFireButtonPressed()
	{
		if (OnRocketFirePressed != null)
		{
			OnRocketFirePressed();
		}
	}

	public void rocketFireButtonPressedTiger()
	{
		if (OnRocketFirePressedTiger != null)
		{
			OnRocketFirePressedTiger();
		}
	}

	/// <summary>
	/// Robot Mode PickUp Button.
	/// </summary>
	public void pickUpButtonPressed()
	{
		if (OnPickUpPressed != null)
		{
			OnPickUpPressed();
		}

		// The pick-up prompt is hidden whether or not anyone handles the event.
		rescueControls[0].SetActive(false);
	}

	/// <summary>
	/// Sets the type of the level, from GamePlayManager -- Triggers Controls(UI) Management
	/// </summary>
	/// <param name="type">1 - ShootOut, 2 - Rescue, 3 - Both.</param>
	public void SetLevelType(int type)
	{
		// Flags are only ever set, never cleared. Types other than 1 to 3 are ignored.
		if (type == 1)
		{
			isShootingLevel = true;
		}
		else if (type == 2)
		{
			isRescueLevel = true;
		}
		else if (type == 3)
		{
			isDualLevel = true;
		}
	}

	public void ShowControls(GameObject dialogueReference)
	{
		SoundManager.instance.SetGp(true);
		dialogueReference.SetActive(false);
		// Unpausing restarts the timer and stamina updates in Update.
		isGamePaused = false;
	}

	public void HideControls()
	{
		isGamePaused = true;

		SoundManager.instance.SetGp(false);
	}

	public void ShowObjectiveDialogue(string objectiveText)
	{
		objectiveDialogue.SetActive(true);
		objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().SetObjectiveText(objectiveText);
	}

	public void ManagePickUp()
	{
		inPickingPosition = true;
		commonControls[0].SetActive(false);
		commonControls[1].SetActive(false);
		commonControls[2].SetActive(false);
		rescueControls[0].SetActive(true);
	}

	/// <summary>
	/// JetMode -- Switch to RobotMode
	/// </summary>
	public void SwitchRobotModePressed()
	{
		if (OnSwitchToRobotMode != null)
		{
			OnSwitchToRobotMode();
		}
	}

	/// <summary>
	/// RobotMode -- Switch to JetMode
	/// </summary>
	public void SwitchJetModePressed()
	{
		if (OnSwitchTojetMode != null)
		{
			OnSwitchTojetMode();
		}
	}

	/// <summary>
	/// GroundCar -- take off as the flying car.
	/// </summary>
	public void FlyingCarPressed()
	{
		if (OnFlyingCarMode != null)
		{
			OnFlyingCarMode();
		}
	}

	/// <summary>
	/// FlyingCar -- land as the ground car.
	/// </summary>
	public void GroundCarActivePressed()
	{
		if (OnGroundCarMode != null)
		{
			OnGroundCarMode();
		}
	}

	/// <summary>
	/// Active when boost effect is started.
	/// </summary>
	public void JetBoostPressed()
	{
		if (OnBoost != null)
		{
			OnBoost();
		}
	}

	/// <summary>
	/// Active when boost effect is stopped.
	/// </summary>
	public void JetBoostDactive()
	{
		if (OnBoostDeactive != null)
		{
			OnBoostDeactive();
		}
	}

	/// <summary>
	/// Enable the common controls again, used When you have picked up a prisoner in Rescue Level.
	/// </summary>
	public void HasPickedUp()
	{

		inPickingPosition = false;
		// Indices 0 to 2 must exist in commonControls.
		commonControls[0].SetActive(true);
		commonControls[1].SetActive(true);
		commonControls[2].SetActive(true);
	}

	public void ShowLevelCompleteDialogue()
	{
		// The platform is told about the win before the guard, so it hears every call, even
		// repeated ones.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShowWin");
			}
		}

		// Win and fail shut each other out. Both flags are reset only in OnEnable, so this block
		// runs at most once per level.
		if (!GameConstants.levelFailed && !GameConstants.levelComplete)
		{

			if (GameConstants.currentLevel == 9 && PlayerPrefs.GetInt("missionClicked", 0) == 1)
			{

				levelCompleteDialogue.transform.GetChild(1).gameObject.SetActive(true);

			}


			SoundManager.instance.PlayWarningBeepSound(false);
			GameConstants.isShowingWarning = false;

			GameConstants.levelComplete = true;

			//unlock the next Level

			levelNumber = GameConstants.currentLevel;
			// missionClicked picks which of two progress tracks is advanced.
			if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
			{
				// Advances only when the finished level is the highest unlocked one. With 5
				// unlocked, winning 5 unlocks 6, and replaying 3 leaves 5. Progress never goes
				// past TotalLevels.
				if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked1, 0) == levelNumber)
				{
					if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked1, 0) < GameConstants.TotalLevels)
					{
						PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked1, levelNumber + 1);
					}
				}

			}
			else
			{
				if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2, 0) == levelNumber)
				{
					if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2, 0) < GameConstants.TotalLevels)
					{
						PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, levelNumber + 1);
					}
				}

			}

			// Each win adds 50 coins, e.g. 120 becomes 170. The label reads the saved value back.
			PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 50);
			coinText.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();

			SoundManager.instance.levelCompleted = true;
			HideControls();
			ManagePickUp();
			rescueControls[0].SetActive(false);
			SoundManager.instance.PlayLevelCompleteSound();

			levelCompleteDialogue.SetActive(true);

			if (jetmap)
			{
				jetmap.SetActive(false);
			}
			StartCoroutine(ShowCoins(true));
			StartCoroutine(CallAd(2));

		}
	}

	IEnumerator ShowCoins(bool val)
	{
		// The coin field appears 2 s after the dialogue, and the coin sound plays 0.3 s later.
		yield return new WaitForSeconds(2f);
		if (val)
		{
			coinField.SetActive(val);
		}
		else {
			coinField2.SetActive(true);
		}
		yield return new WaitForSeconds(0.3f);
		SoundManager.instance.PlaycoinSound();
	}

	IEnumerator CallAd(int adNumber)
	{
		yield return new WaitForSeconds(2f);
	}

	public void UpdateEnemyBar(String enemiesKilledSoFar)
	{
		criminalCount.text = enemiesKilledSoFar;
	}

	public void UpdateHealthBar(float healthLeft)
	{
		// A death is handled only while unpaused, so a hit landing after a win or fail does not
		// raise OnRobotDied again.
		if (healthLeft <= 0.0f && isGamePaused == false)
		{
			healthLeft = 0;
			SoundManager.instance.PlayRobotDeathSound();
			// Reason 1 is health loss.
			GameConstants.reasonOfFailure = 1;
			// Only raises OnRobotDied. The fail screen is not opened here.
			zhunbeifuhuo();
		}
		else if (healthLeft <= 0.2f)
		{
			GlowImage.SetActive(true);
			if (ShowWarning != null)
			{
				ShowWarning();
			}
		}
		else if (healthLeft > 0.2f)
		{
			GlowImage.SetActive(false);
			if (CancelWarning != null)
			{
				CancelWarning();
			}
		}

		// Set after the branches, so a health of zero or less shows as an empty bar.
		healthBarFiller.fillAmount = healthLeft;
	}

	//Show when player presses Home or Restart Button
	public void ShowLoading()
	{
		SoundManager.instance.SetGp(false);
		dummyLoading.SetActive(true);
	}

	public void HealthLost()
	{

		SoundManager.instance.PlayWarningBeepSound(false);
		GameConstants.isShowingWarning = false;

		SoundManager.instance.playerDied = true;

		HideControls();
		ManagePickUp();

		rescueControls[0].SetActive(false);
	}

	public void zhunbeifuhuo()
	{
		if (OnRobotDied != null)
		{
			OnRobotDied();
		}
	}


	public void ShowLevelFailDialogue()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The platform hears "ShowLose" on every call. The steps below run once, under the
				// same guard as the win screen.
				jo.Call("ShowLose");
			}
		}
		print("失败");
		if (!GameConstants.levelFailed && !GameConstants.levelComplete)
		{
			SoundManager.instance.PlayWarningBeepSound(false);
			GameConstants.isShowingWarning = false;

			GameConstants.levelFailed = true;

			SoundManager.instance.playerDied = true;
			SoundManager.instance.levelCompleted = true;

			HideControls();
			ManagePickUp();

			rescueControls[0].SetActive(false);

			SoundManager.instance.PlayLevelFailSound();

			// Counted once per failed level, since the guard blocks repeats.
			GameConstants.levelFailCount++;

			StartCoroutine(LevelfailDialogeActive());
			StartCoroutine(ShowReason());
			StartCoroutine(CallAd(2));

		}
	}

	IEnumerator LevelfailDialogeActive()
	{
		// The fail dialogue appears at 1 s, the reason stamp at 2 s and its sound at 2.3 s, all
		// timed from the fail.
		yield return new WaitForSeconds(1f);
		levelFailDialogue.SetActive(true);
		if (jetmap)
		{
			jetmap.SetActive(false);
		}

	}
	IEnumerator ShowReason()
	{
		yield return new WaitForSeconds(1.5f);
		yield return new WaitForSeconds(0.5f);
		// reasonOfFailure must be a valid index into reasonsOfLevelFail.
		reasonsOfLevelFail[GameConstants.reasonOfFailure].SetActive(true);
		yield return new WaitForSeconds(0.3f);
		SoundManager.instance.PlayStampSound();
	}

	//Decide whether from Health or Time to show in app purchase button.
	void ShowInApp()
	{
		// Reason 0 (time) offers double time, and any other reason offers double health, each only
		// if not already bought.
		if (GameConstants.reasonOfFailure == 0)
		{
			if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 0)
			{
				doubleTimeButton.SetActive(true);
			}
		}
		else
		{
			if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 0)
			{
				doubleHealthButton.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Sets the game paused mode -- true for stop updating level
	/// called from GamePlayManager to START and STOP the Game in time of LevelFailure Level completion to avoid further updating of game
	/// </summary>
	/// <param name="check">If set to <c>true</c> check.</param>
	public void SetGamePaused(bool check)
	{
		isGamePaused = check;
	}

	/// <summary>
	/// Sets the flying mode -- true drains stamina, false refills it
	/// called from GamePlayManager; update stamina while flying
	/// </summary>
	/// <param name="check">If set to <c>true</c> check.</param>
	public void SetFlying(bool check)
	{
		isFlying = check;
	}

	public void ShowPauseDialogue()
	{

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShowPause");
			}
		}
		SoundManager.instance.PlayWarningBeepSound(false);

		if (jetmap)
		{
			jetmap.SetActive(false);
		}

		GameConstants.isShowingWarning = false;

		// At this scale, one real second moves game time by 0.00001 s, so deltaTime-based drains
		// and scaled waits almost stop. isGamePaused also stops the timer and stamina updates
		// outright.
		Time.timeScale = 0.00001f;
		isGamePaused = true;

		pauseDialogue.SetActive(true);
	}

	/// <summary>
	/// Waits 1 s before the overlay starts refilling.
	/// </summary>
	IEnumerator fillNow()
	{
		yield return new WaitForSeconds(1f);
		if (rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)
		{
			StopCoroutine("startFilling");
		}

		StartCoroutine("startFilling", 0.1f);
	}

	/// <summary>
	/// Each step waits 1 s and adds val. Starting from 0 with 0.1, the overlay is full after about
	/// ten steps and is then hidden.
	/// </summary>
	IEnumerator startFilling(float val)
	{
		yield return new WaitForSeconds(1f);
		// Filling stops as soon as the button is interactable again.
		if (!rocketLauncherButton.interactable)
		{
			if (rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount == 1f)
			{
				rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
				rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				StopCoroutine("startFilling");
			}
			else
			{
				rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount += val;
				StartCoroutine("startFilling", 0.1f);
			}
		}
		else
		{
			StopCoroutine("startFilling");
		}
	}
	public void JetControlsHide()
	{
		jetCanvas.SetActive(false);
	}
	public void JetControlsActive()
	{
		jetCanvas.SetActive(true);
	}
	public void RobotControlsHide()
	{
		robotCanvas.SetActive(false);
	}
	public void RobotControlsActive()
	{
		robotCanvas.SetActive(true);
	}
	public void RccControlsActive()
	{
		rccCanvas.SetActive(true);
	}
	public void RccControlsHide()
	{
		rccCanvas.SetActive(false);
	}
	public void TigerControlsActive()
	{
		tigerCanvas.SetActive(true);
	}
	public void TigerControlsHide()
	{
		tigerCanvas.SetActive(false);
	}

}
