/*
 * Scenario tests of the GamePlay scene, each starting from GameTest's reset state and playing
 * through command strings. They check which objects are active, UI texts and bar fills,
 * PlayerPrefs keys, GameConstants and the logged Android calls. Several tests call methods such as
 * FuHuoCallBack, startWatchVideoLevel and VideoCompleted directly, in place of the reply that a
 * logged call would otherwise receive. Each test sets the PlayerPrefs it needs itself, and tests
 * must not run in parallel because they all share this static state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LaunchOpensMainMenuThenLevelSelectionThenEachMissionsLevel()
	{
		Assert.True(Active("UI/MainMenu"));
		Assert.False(Active("LevelSelection"));
		// With TakeToSs set, reloading the scene opens the level selection where a fresh start
		// shows the main menu.
		GameConstants.TakeToSs = true;
		Engine.LoadScene("GamePlay");
		Assert.True(Active("LevelSelection"));
		Assert.False(Active("UI/MainMenu"));

		// Playing mission 2 and then mission 1 checks that each one enables only its own
		// environment and level handler, even when switched without going home.
		Play(2, 0);
		Assert.True(Active("Environment2") && Active("LevelHandler2"));
		Assert.False(Active("Environment") || Active("LevelHandler1"));
		Play(1, 0);
		Assert.True(Active("Environment") && Active("LevelHandler1"));
		Assert.False(Active("Environment2") || Active("LevelHandler2"));
	}

	[Fact]
	public void LevelSelectionUnlocksIconsAndLeadsThroughTheRobotChoice()
	{
		// With these two keys set, the assertions below expect cards 2 and 4 to have no lock while
		// card 3 keeps its lock.
		PlayerPrefs.SetInt("CLevel", 2);
		PlayerPrefs.SetInt("level5", 1);
		Do("call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked 2");
		Assert.Equal(2, PlayerPrefs.GetInt("missionClicked"));
		Assert.True(Active("LevelSelection/Levels/LevelSelection2"));
		string cards = "LevelSelection/Levels/LevelSelection2/Cards/Level";
		Assert.False(Active(cards + "2/Lock") || Active(cards + "4/Lock"));
		Assert.True(Active(cards + "3/Lock"));

		// LevelsUnlocked2 is still unset here, so clicking card 3 stays on the level list; once
		// the key is set to 3, the same click opens the robot choice.
		Do("call LevelSelection/Levels LevelCardClicked 3");
		Assert.True(Active("LevelSelection/Levels"));
		Assert.False(Active("LevelSelection/RobotSelection"));

		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, 3);
		Do("call LevelSelection/Levels LevelCardClicked 3");
		Assert.True(Active("LevelSelection/RobotSelection"));
		Do("call LevelSelection/RobotSelection RobotSelected 2", "wait 0.1");
		Assert.Equal(3, GameConstants.currentLevel);
		// Choosing robot 2 is expected to put the texture named "RobotBody2" on the robot body.
		Assert.Equal("RobotBody2", Get<GamePlayManager>("GamePlay/GamePlayManager").robotBody.mainTexture.name);
		Assert.True(Active("Environment2"));

		// Mission 1 skips the robot choice: clicking card 4 goes straight into the level after the
		// short wait.
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked1, 4);
		Do("call UI/GamePlayUI/Pause/Home HomeClicked", "call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked 1");
		Assert.True(Active("LevelSelection/Levels/LevelSelection1"));
		Do("call LevelSelection/Levels LevelCardClicked 4", "wait 0.1");
		Assert.Equal(4, GameConstants.currentLevel);
		Assert.True(Active("Environment") && Active("LevelHandler1/Level4"));
	}

	[Fact]
	public void LevelStartShowsTheObjectiveThenStartsTheTimer()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, 3);
		Do("call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked 2", "call LevelSelection/Levels LevelCardClicked 3", "call LevelSelection/RobotSelection RobotSelected 0", "wait 0.1");
		Assert.True(Active("UI/GamePlayUI/ObjectiveDialogue"));
		Assert.Equal("Level 3: kill 2 criminals", Get<Text>("UI/GamePlayUI/ObjectiveDialogue/Text").text);
		// A second spent with the objective open leaves the timer bar full, so the timer only
		// starts once OK is pressed.
		Do("wait 1");
		Assert.Equal(1f, Get<Image>("UI/GamePlayUI/TimerBar").fillAmount);
		Do("call UI/GamePlayUI/ObjectiveDialogue OkPressed", "wait 1");
		Assert.False(Active("UI/GamePlayUI/ObjectiveDialogue"));
		Assert.True(Get<Image>("UI/GamePlayUI/TimerBar").fillAmount < 1f);
		Do("wait 1");
		// Level 3 needs 2 kills, so the counter starts at "0/2".
		Assert.Equal("0/2", Count);
		// Assert.Equal goes through Vector3.Equals, which compares each component exactly instead
		// of using the 1e-5 tolerance of ==.
		Assert.Equal(new Vector3(30, 0, 0), Obj("Character/Hero").transform.position);
		Assert.True(Active("Character/Hero/MiniGun") && Active("Character/Hero/MiniGun2") && Active("Character/Hero/RocketLauncher"));
	}

	[Fact]
	public void WinningByKillsCompletesTheLevelAndStoresProgress()
	{
		// Worked case: the 2 kills that level 3 needs, followed by a 1.5 s wait, raise
		// LevelsUnlocked2 and CLevel from 3 to 4, set level4 to 1, and bring coins from 0 to 50.
		Play(2, 3);
		Shoot("Enemy1");
		Assert.Equal("1/2", Count);
		Shoot("Enemy2");
		Assert.Equal("2/2", Count);
		Do("wait 1.5");
		Assert.True(Active("UI/GamePlayUI/LevelComplete"));
		Assert.Equal(4, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2));
		Assert.Equal(4, PlayerPrefs.GetInt("CLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("level4"));
		Assert.Equal(50, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
		Assert.Equal("50", Get<Text>("UI/GamePlayUI/LevelComplete/CoinText").text);
		Assert.Contains("ShowWin()", AndroidJavaObject.Calls);
	}

	[Fact]
	public void TimeRunningOutFailsTheLevel()
	{
		Play(2, 0);
		// With jetmap set to none and timeDecreaseAmount at 1, time runs out within 1.1 s.
		// ShowLose is logged at once, but the fail panel only appears a second later and its
		// TimeUp part a second after that.
		Do("set UI/GamePlayUI jetmap none", "set UI/GamePlayUI timeDecreaseAmount 1", "wait 1.1");
		Assert.Contains("ShowLose()", AndroidJavaObject.Calls);
		Assert.False(Active("UI/GamePlayUI/LevelFail"));
		Do("wait 1");
		Assert.True(Active("UI/GamePlayUI/LevelFail"));
		Assert.False(Active("UI/GamePlayUI/LevelFail/TimeUp"));
		Do("wait 1");
		Assert.True(Active("UI/GamePlayUI/LevelFail/TimeUp"));
		Assert.Equal(0, GameConstants.reasonOfFailure);
		// Clearing jetmap must not cause any exception while the level fails.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DeathOffersReviveThenFailsForHealth()
	{
		Play(2, 0);
		Hurt(100);
		Assert.True(Active("UI/GamePlayUI/Revive"));
		Assert.Contains("ChaPing()", AndroidJavaObject.Calls);
		// FuhuoOk only logs FuHuo() and leaves the revive panel open; the direct FuHuoCallBack
		// call is what closes the panel and restores health to 100.
		Do("call GamePlay/GamePlayManager FuhuoOk");
		Assert.Contains("FuHuo()", AndroidJavaObject.Calls);
		Assert.True(Active("UI/GamePlayUI/Revive"));
		Get<GamePlayManager>("GamePlay/GamePlayManager").FuHuoCallBack();
		Assert.False(Active("UI/GamePlayUI/Revive"));
		Assert.Equal(100, Health);

		Hurt(100);
		// Declining the second revive replaces the hero with the death scene; the fail panel
		// follows 4.1 s later, and its HealthLost part 1 s after that.
		Do("call GamePlay/GamePlayManager NoTnanks", "wait 1");
		Assert.False(Active("Character/Hero"));
		Assert.True(Active("Character/RobotDeathScene"));
		Do("wait 4.1");
		Assert.True(Active("UI/GamePlayUI/LevelFail"));
		Do("wait 1");
		Assert.True(Active("UI/GamePlayUI/LevelFail/HealthLost"));
	}

	[Fact]
	public void LowHealthGlowsAndBeepsUntilHealed()
	{
		Play(2, 0);
		// 85 damage from 100 is low enough to start the glow and the warning beep; entering the
		// health pack turns both off.
		Hurt(85);
		Assert.True(Active("UI/GamePlayUI/Glow"));
		Assert.True(SoundManager.instance.warningBeepSound.isPlaying);
		Do("enter Character/Hero Environment2/HealthPack");
		Assert.False(Active("UI/GamePlayUI/Glow"));
		Assert.False(SoundManager.instance.warningBeepSound.isPlaying);
	}

	[Fact]
	public void PauseResumeRestartAndHome()
	{
		Play(2, 0);
		Do("set UI/GamePlayUI jetmap none", "call UI/GamePlayUI ShowPauseDialogue");
		Assert.True(Active("UI/GamePlayUI/Pause"));
		// Pausing sets the time scale to 0.00001, not 0, and the exact float compare below expects
		// the timer bar not to move at all during the paused second.
		Assert.Equal(0.00001f, Time.timeScale);
		float timer = Get<Image>("UI/GamePlayUI/TimerBar").fillAmount;
		Do("wait 1");
		Assert.Equal(timer, Get<Image>("UI/GamePlayUI/TimerBar").fillAmount);
		Do("call UI/GamePlayUI/Pause ResumePressed", "wait 1");
		Assert.False(Active("UI/GamePlayUI/Pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<Image>("UI/GamePlayUI/TimerBar").fillAmount < timer);

		// Restart keeps the time scale at 1 and shows the objective again; Home then returns to
		// the main menu and hides the gameplay UI.
		Do("call UI/GamePlayUI ShowPauseDialogue", "call UI/GamePlayUI/Pause RestartPressed", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("UI/GamePlayUI/ObjectiveDialogue"));
		Assert.False(Active("UI/MainMenu"));
		Do("call UI/GamePlayUI ShowPauseDialogue", "call UI/GamePlayUI/Pause/Home HomeClicked", "wait 0.1");
		Assert.True(Active("UI/MainMenu"));
		Assert.False(Active("UI/GamePlayUI"));
	}

	[Fact]
	public void NextLevelAndVideoLevels()
	{
		Play(2, 0);
		Shoot("Enemy1", "Enemy2");
		// Next after winning level 0 sets currentLevel to 1 and returns to the level selection.
		Do("wait 1.5", "call UI/GamePlayUI/LevelComplete NextClicked", "wait 0.1");
		Assert.Equal(1, GameConstants.currentLevel);
		Assert.True(Active("LevelSelection"));

		// A video level only logs LevelVideo(3); the robot choice waits for startWatchVideoLevel,
		// which is called directly here.
		Do("call LevelSelection/Levels watchVideoToPlay 3");
		Assert.Contains("LevelVideo(3)", AndroidJavaObject.Calls);
		Assert.False(Active("LevelSelection/RobotSelection"));
		Get<LevelSelectionScript>("LevelSelection/Levels").startWatchVideoLevel();
		Do("call LevelSelection/RobotSelection RobotSelected 0", "wait 2.5", "call UI/GamePlayUI/ObjectiveDialogue OkPressed");
		Assert.Equal(3, GameConstants.currentLevel);
		Shoot("Enemy1", "Enemy2");
		// After winning this level, Next is expected to lead to the main menu instead of the level
		// selection.
		Do("wait 1.5", "call UI/GamePlayUI/LevelComplete NextClicked", "wait 0.1");
		Assert.True(Active("UI/MainMenu"));

		Play(2, 2);
		// Watching the video after failing level 2 sets unlockNextLevel, but the unlock stays at 2
		// until VideoCompleted raises it to 3 and moves currentLevel to 3.
		Do("set UI/GamePlayUI timeDecreaseAmount 1", "wait 2", "call UI/GamePlayUI/LevelFail WatchVideoClicked");
		Assert.True(GameConstants.unlockNextLevel);
		Assert.Equal(2, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2));
		Get<LevelEndHandler>("UI/GamePlayUI/LevelFail").VideoCompleted();
		Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2));
		Assert.Equal(3, GameConstants.currentLevel);
	}

	[Fact]
	public void RescueShowsThePickUpButtonAndTheFinalSpotCompletes()
	{
		Play(2, 2);
		// Entering the picking spot is expected to place the hero at (20, 0, 50) and to swap the
		// joystick, counter and fly button for the pick-up button.
		Do("enter LevelHandler2/Level2/PickingSpot Character/Hero");
		Assert.True(Active("UI/GamePlayUI/PickUpButton"));
		Assert.False(Active("UI/GamePlayUI/Joystick") || Active("UI/GamePlayUI/CriminalCount") || Active("UI/GamePlayUI/FlyButton"));
		Assert.Equal(new Vector3(20, 0, 50), Obj("Character/Hero").transform.position);
		Do("call UI/GamePlayUI pickUpButtonPressed");
		Assert.False(Active("UI/GamePlayUI/PickUpButton"));
		Assert.True(Get<HeroCtrl>("Character/Hero").pickingUp);
		// The controls only come back once HasPickedUp runs after the pick-up; after that,
		// reaching the final spot completes the level.
		Do("call Character/Hero HasPickedUp");
		Assert.True(Active("UI/GamePlayUI/Joystick") && Active("UI/GamePlayUI/CriminalCount") && Active("UI/GamePlayUI/FlyButton"));
		Do("enter LevelHandler2/Level2/FinalSpot Character/Hero");
		Assert.True(Active("UI/GamePlayUI/LevelComplete"));
		Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked2));
	}

	[Fact]
	public void FlyingDrainsStaminaAndLandsWhenItRunsOut()
	{
		Play(2, 0);
		// Worked case: two seconds of flight take the stamina bar from 1 to about 0.8, so about
		// 0.1 per second at the default rate.
		Do("call UI/GamePlayUI flyButtonPressed", "wait 2");
		Assert.True(Get<HeroCtrl>("Character/Hero").PlayerState());
		Assert.InRange(Get<Image>("UI/GamePlayUI/StaminaBar").fillAmount, 0.79f, 0.81f);
		// At a rate of 1 the remaining 0.8 runs out within 0.9 s and the hero lands; two seconds
		// on the ground then refill the bar to about 0.1.
		Do("set UI/GamePlayUI staminaDecreaseAmount 1", "wait 0.9");
		Assert.False(Get<HeroCtrl>("Character/Hero").PlayerState());
		Assert.InRange(Get<Image>("UI/GamePlayUI/StaminaBar").fillAmount, 0f, 0.01f);
		Do("wait 2");
		Assert.InRange(Get<Image>("UI/GamePlayUI/StaminaBar").fillAmount, 0.09f, 0.11f);
	}

	[Fact]
	public void ConversionsSwitchFormsAndTheMinimapFollows()
	{
		Play(2, 0);
		bl_MiniMap map = Get<bl_MiniMap>("UI/GamePlayUI/Map2");
		// Map keeps following the hero, while the checks below expect Map2 to follow whichever
		// form is active: car, jet, hero or tiger.
		Assert.Same(Obj("Character/Hero"), Get<bl_MiniMap>("UI/GamePlayUI/Map").m_Target);
		Assert.Same(Obj("Character/Hero"), map.m_Target);
		Do("call UI/GamePlayUI SwitchJetModePressed", "wait 0.1");
		Assert.False(Active("Character/Hero"));
		Assert.True(Active("Character/GroundCarParent/GroundCar"));
		Assert.Same(Obj("Character/GroundCarParent/GroundCar"), map.m_Target);
		Do("wait 2");
		Assert.True(Active("UI/GamePlayUI/RccControls/RobotButton"));
		Do("call UI/GamePlayUI FlyingCarPressed", "wait 1.1");
		Assert.True(Active("Character/JetParent/Jet"));
		Assert.Same(Obj("Character/JetParent/Jet"), map.m_Target);
		Do("call UI/GamePlayUI JetBoostPressed");
		// Boost sets the jet speed to 500 and turns on chromatic aberration on JetCam;
		// JetBoostDactive sets it back to 20.
		Assert.Equal(500, Get<FlightSystem>("Character/JetParent/Jet").Speed);
		Assert.True(Get<UnityEngine.PostProcessing.PostProcessingBehaviour>("Cameras/JetCam").profile.chromaticAberration.enabled);
		Do("call UI/GamePlayUI JetBoostDactive");
		Assert.Equal(20, Get<FlightSystem>("Character/JetParent/Jet").Speed);
		Do("call UI/GamePlayUI GroundCarActivePressed", "wait 1.1");
		Assert.False(Active("Character/JetParent/Jet"));
		Assert.True(Active("Character/GroundCarParent/GroundCar"));
		Assert.Same(Obj("Character/GroundCarParent/GroundCar"), map.m_Target);
		Do("call UI/GamePlayUI SwitchRobotModePressed", "wait 0.1");
		Assert.True(Active("Character/Hero"));
		Assert.Same(Obj("Character/Hero"), map.m_Target);
		Do("call GamePlay/GamePlayManager ZeeConvertToTiger");
		Assert.True(Active("Character/Tiger") && Active("UI/GamePlayUI/TigerControls"));
		Assert.Same(Obj("Character/Tiger"), map.m_Target);
		Do("call GamePlay/GamePlayManager ZeeConvertToRobot");
		Assert.True(Active("Character/Hero"));
		Assert.Same(Obj("Character/Hero"), map.m_Target);
	}

	[Fact]
	public void WeaponsFireAfterTheGunsOpenAndTheRocketKills()
	{
		Play(2, 0);
		Do("enter Character/Hero/MiniGun NPCManager/Enemies/Enemy1", "call GamePlay/GamePlayManager OnFireDown", "wait 0.6");
		// While the gun opens, with its animation speed at 5, Enemy1 takes no damage and stays at
		// 20 hit points for 0.6 s; damage only lands in the 0.2 s that follow.
		Assert.Equal(5f, Get<Animation>("Character/Hero/MiniGun")["gun_open"].speed);
		Assert.Equal(20f, Get<CharacterDamage>("NPCManager/Enemies/Enemy1").hitPoints);
		Do("wait 0.2", "call GamePlay/GamePlayManager OnFireUp");
		Assert.True(Get<CharacterDamage>("NPCManager/Enemies/Enemy1").hitPoints < 20f);

		Do("call UI/GamePlayUI rocketFireButtonPressed", "wait 0.1");
		// The fired rocket disables the button, and the rocket is gone once it hits and kills
		// Enemy2.
		Assert.False(Get<Button>("UI/GamePlayUI/RocketButton").interactable);
		Assert.True(SoundManager.instance.rocketFiredSound.isPlaying);
		Do("enter Rocket(Clone) NPCManager/Enemies/Enemy2");
		Assert.True(Get<CharacterDamage>("NPCManager/Enemies/Enemy2").dead);
		Assert.Null(Obj("Rocket(Clone)"));
		Do("wait 3");
		// Three seconds into the cooldown the overlay fill lies between 0.05 and 0.35, and after
		// 10 s in all the button works again.
		Assert.InRange(Get<Image>("UI/GamePlayUI/RocketButton/Overlay").fillAmount, 0.05f, 0.35f);
		Do("wait 7");
		Assert.True(Get<Button>("UI/GamePlayUI/RocketButton").interactable);
		Assert.False(SoundManager.instance.playRocketSoundOnce);
	}

	[Fact]
	public void EndlessLevelTargetComesFromRobotBattleAndRestarts()
	{
		// Level 17 lies above the 16 TotalLevels set in GameTest and is expected to need 3 kills.
		Play(2, 17);
		Assert.Equal("0/3", Count);
		Hurt(50);
		Shoot("Enemy1", "Enemy2", "Enemy3");
		// The expected health is 60, not the 50 left by the hit, and three kills are expected to
		// bring no completion panel.
		Assert.Equal(60, Health);
		Assert.False(Active("UI/GamePlayUI/LevelComplete"));
	}
}
