/*
 * World behaviour checks for the store, unlock buttons, bought upgrades, pickups, a scripted
 * cutscene, traffic, the submarine, jet zones, first person controls, terrain sampling, timed
 * effects and the cross promotion banner. Each fact drives the scene with Do command strings
 * (call, set, wait, enter, stay, exit, key) and then reads component fields, active flags and the
 * logged output. Reflection reaches private members to get an exact product id or to reset a
 * static sprite cache. The promotion fact points the web root at a folder through an environment
 * variable and always clears it again in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TorteTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void StoreHidesBoughtItemsAndPurchasedButtons()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleTime, 1);
		Do("call Store SetActive true");
		// Owning double time hides only that card when the store opens, and the other three cards
		// stay visible.
		Assert.False(Active("Store/DoubleTime"));
		Assert.True(Active("Store/DoubleHealth") && Active("Store/DoubleStamina") && Active("Store/RemoveAds"));
		StoreHandler store = Get<StoreHandler>("Store");
		// Clicking a product does not hide its card; the card only changes once PurchaseSuccessful
		// reports an id, and an unknown id changes nothing.
		Do("call Store InAppClicked double_health");
		Assert.True(Active("Store/DoubleHealth"));
		store.PurchaseSuccessful("unknown.product");
		Assert.True(Active("Store/DoubleHealth") && Active("Store/DoubleStamina") && Active("Store/RemoveAds"));
		// The fail panel's DoubleHealth button is switched on first so the test can see the
		// successful purchase switch it off too.
		Obj("UI/GamePlayUI/LevelFail/DoubleHealth").SetActive(true);
		// The private doubleHealth field holds the product id, and it is read by reflection so the
		// test passes exactly the id the store compares against.
		store.PurchaseSuccessful((string)typeof(StoreHandler).GetField("doubleHealth", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(store));
		Assert.False(Active("Store/DoubleHealth"));
		Assert.False(Obj("UI/GamePlayUI/LevelFail/DoubleHealth").activeSelf);
	}

	[Fact]
	public void UnlockButtonsHideOnlyThroughTheActivitysCallBack()
	{
		Play(2, 0);
		// jiesuo records Unlock2() in AndroidJavaObject.Calls. UnlockCallBack sent as a Do command
		// and an unknown object path both log errors and change nothing.
		Do("call UI/GamePlayUI jiesuo 2", "call UI/GamePlayUI UnlockCallBack 2", "call No/Such Thing");
		Assert.Contains("Unlock2()", AndroidJavaObject.Calls);
		Assert.Contains("error: UnlockCallBack is called back", output.ToString());
		Assert.Contains("error: no object No/Such", output.ToString());
		Assert.True(Active("UI/GamePlayUI/Unlocks/Btn2"));
		// Only the direct callback hides Btn2, Btn1 stays visible, and Btn2 is still hidden after
		// a restart.
		Get<GpUiManager>("UI/GamePlayUI").UnlockCallBack("2");
		Assert.False(Active("UI/GamePlayUI/Unlocks/Btn2"));
		Assert.True(Active("UI/GamePlayUI/Unlocks/Btn1"));
		Do("call UI/GamePlayUI/Pause RestartPressed", "wait 0.1");
		Assert.False(Active("UI/GamePlayUI/Unlocks/Btn2"));
	}

	[Fact]
	public void BoughtDoublesHalveTheDrainsAndDoubleHealth()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleTime, 1);
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleStamina, 1);
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleHealth, 1);
		Play(2, 0);
		// With all three doubles bought, level 0 starts with a time drain of 0.005, a stamina
		// drain of 0.05 and health 200. Level 14's time drain of 0.0025 is half of level 0's.
		Assert.Equal(0.005f, Get<GpUiManager>("UI/GamePlayUI").timeDecreaseAmount);
		Assert.Equal(0.05f, Get<GpUiManager>("UI/GamePlayUI").staminaDecreaseAmount);
		Assert.Equal(200, Health);
		// Switching to jet and back to robot brings the Hero back without resetting the doubled
		// health of 200.
		Do("call UI/GamePlayUI SwitchJetModePressed", "wait 2.1", "call UI/GamePlayUI SwitchRobotModePressed", "wait 0.1");
		Assert.True(Active("Character/Hero"));
		Assert.Equal(200, Health);
		Play(2, 14);
		Assert.Equal(0.0025f, Get<GpUiManager>("UI/GamePlayUI").timeDecreaseAmount);
	}

	[Fact]
	public void HealthPackHealsOnceAndDamageStopsAtTheLevelsEnd()
	{
		Play(2, 0);
		Hurt(50);
		// After 50 damage the pack raises health to 70 and is hidden, so entering it a second time
		// adds nothing.
		Do("enter Character/Hero Environment2/HealthPack");
		Assert.Equal(70, Health);
		Assert.False(Active("Environment2/HealthPack"));
		Do("enter Character/Hero Environment2/HealthPack");
		Assert.Equal(70, Health);
		// Once the time drain is forced to 1 and 1.1 seconds pass, damage leaves both the hero at
		// 70 and the submarine at 200.
		Do("set UI/GamePlayUI timeDecreaseAmount 1", "wait 1.1");
		Hurt(10);
		Assert.Equal(70, Health);
		Do("call Environment2/Submarine ApplyDamage 30");
		Assert.Equal(200, Get<SubmarineController>("Environment2/Submarine").healthLeft);
	}

	[Fact]
	public void PoliceStationCutsceneThenObjectiveAndTheSecondPickingPosition()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked2, 5);
		Do("call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked 2", "call LevelSelection/Levels LevelCardClicked 5", "call LevelSelection/RobotSelection RobotSelected 0", "wait 0.1");
		string station = "LevelHandler2/Level5/PoliceStation/";
		Assert.True(Active(station + "CutSceneCam"));
		// Timeline after OK: at 2.6 s the dummy civilian plays GotShot; at 3.6 s Criminal1 is
		// moving along its spline and the dialogue is hidden; at 5.1 s the cutscene camera is off,
		// and PickingPosition1, the real civilian and the dialogue are showing.
		Do("call UI/GamePlayUI/ObjectiveDialogue OkPressed", "wait 2.6");
		Assert.True(Get<Animation>(station + "DummyCivilians/Civilian").IsPlaying("GotShot"));
		Assert.True(Active(station + "DummyCivilians/Civilian"));
		Do("wait 1");
		Assert.True(Get<SWS.splineMove>(station + "DummyCriminals/Criminal1").moving);
		Assert.False(Active("UI/GamePlayUI/ObjectiveDialogue"));
		Do("wait 1.5");
		Assert.False(Active(station + "CutSceneCam"));
		Assert.True(Active(station + "PickingPosition1") && Active(station + "RealCivilian"));
		Assert.True(Active("UI/GamePlayUI/ObjectiveDialogue"));

		// ShowCriminals reveals the real criminals and fades Black to above 0.9 alpha within 1.2
		// s. The picking spot then places the hero at (5, 0, 80), and Black is hidden two seconds
		// later.
		Do("call LevelHandler2/Level5/PoliceStation ShowCriminals", "wait 1.2");
		Assert.True(Active(station + "RealCriminals"));
		Assert.True(Get<Image>(station + "Black").color.a > 0.9f);
		Do("enter LevelHandler2/Level5/PickingSpot Character/Hero");
		Assert.Equal(new Vector3(5, 0, 80), Obj("Character/Hero").transform.position);
		Do("wait 2");
		Assert.False(Active(station + "Black"));
	}

	[Fact]
	public void TrafficCarsPauseForPlayersAndEnemiesAndHideByLevel()
	{
		Play(2, 0);
		Transform car = Obj("Environment2/Traffic/Car0").transform;
		float z = car.position.z;
		// Car0 moves forward in z on its own. A hero entering its trigger stops it until the hero
		// exits, and an enemy staying in the trigger stops both the car and its wheel animation.
		Do("wait 1");
		Assert.True(car.position.z > z);
		Do("enter Environment2/Traffic/Car0/Trigger Character/Hero");
		z = car.position.z;
		Do("wait 1");
		Assert.Equal(z, car.position.z);
		Do("exit Environment2/Traffic/Car0/Trigger Character/Hero", "wait 1");
		Assert.True(car.position.z > z);
		Assert.True(Get<Animation>("Environment2/Traffic/Car0/Wheels").isPlaying);
		Do("stay Environment2/Traffic/Car0/Trigger NPCManager/Enemies/Enemy1");
		z = car.position.z;
		Do("wait 1");
		Assert.Equal(z, car.position.z);
		Assert.False(Get<Animation>("Environment2/Traffic/Car0/Wheels").isPlaying);
		Assert.True(Active("Environment2/Traffic/Car1"));
		// On this level Car1 is shown while Car2 and Car4 are hidden.
		Assert.False(Active("Environment2/Traffic/Car2") || Active("Environment2/Traffic/Car4"));
	}

	[Fact]
	public void SubmarineMovesOnlyUnderWaterAndBoostDrivesIt()
	{
		Play(2, 0);
		string joystick = "UI/GamePlayUI/SubmarineJoystick";
		Transform movable = Obj("Environment2/Submarine/Movable").transform;
		// Full forward stick does nothing while underWater is false, and the body stays non
		// kinematic. Once underwater, one second moves it about 10 units in z.
		Do("set " + joystick + " verticalJoyStick_Movement 1", "wait 1");
		Assert.Equal(Vector3.zero, movable.position);
		Assert.False(Get<Rigidbody>("Environment2/Submarine/Movable").isKinematic);
		Do("set Environment2/Submarine underWater true", "wait 1");
		Assert.InRange(movable.position.z, 9.5f, 10.5f);
		Do("set " + joystick + " verticalJoyStick_Movement 0", "set " + joystick + " horizontalJoyStick_Movement 1", "wait 1");
		// Full right stick turns it about 90 degrees in one second. A partial stick of 0.3 makes
		// the body kinematic, and Boost then carries it about 10 units along x.
		Assert.InRange(movable.eulerAngles.y, 85f, 95f);
		Do("set " + joystick + " horizontalJoyStick_Movement 0.3", "wait 0.1");
		Assert.True(Get<Rigidbody>("Environment2/Submarine/Movable").isKinematic);
		Do("call Environment2/Submarine Boost true", "wait 1");
		Assert.InRange(movable.position.x, 9.5f, 10.5f);
		Do("call Environment2/Submarine ApplyDamage 30");
		// Here the 30 damage does land, taking health from 200 to 170.
		Assert.Equal(170, Get<SubmarineController>("Environment2/Submarine").healthLeft);
	}

	[Fact]
	public void JetConversionZonesWorkOnlyOnTheirLevels()
	{
		Play(2, 4);
		string jet = "Character/JetParent/Jet";
		Assert.True(Active(jet) && Active("UI/GamePlayUI/JetControls"));
		// Staying in the zone slows the jet to 5 and shows Land, and leaving it restores 20 and
		// hides Land.
		Do("stay " + jet + " Environment2/ConversionZone");
		Assert.Equal(5, Get<FlightSystem>(jet).Speed);
		Assert.True(Active("UI/GamePlayUI/JetControls/LandButton"));
		Do("exit " + jet + " Environment2/ConversionZone");
		Assert.Equal(20, Get<FlightSystem>(jet).Speed);
		Assert.False(Obj("UI/GamePlayUI/JetControls/LandButton").activeSelf);

		Play(2, 0);
		// On level 0, a jet reached through the flying car button reads speed 0 in the zone, and
		// Land stays hidden.
		Do("call UI/GamePlayUI SwitchJetModePressed", "wait 0.1", "call UI/GamePlayUI FlyingCarPressed", "wait 1.1", "stay " + jet + " Environment2/ConversionZone");
		Assert.Equal(0, Get<FlightSystem>(jet).Speed);
		Assert.False(Obj("UI/GamePlayUI/JetControls/LandButton").activeSelf);
	}

	[Fact]
	public void LadderLeanColliderAndGrenadeFuse()
	{
		// Touching the ladder while crouched starts climbing and cancels the crouch. Leaving the
		// ladder clears climbing and the held jump, and sets landStartTime a quarter second ahead
		// of now.
		Do("set FirstPerson/FPSPlayer crouchHold true", "set FirstPerson/FPSPlayer crouchState true", "stay FirstPerson/Ladder FirstPerson/FPSPlayer");
		FPSRigidBodyWalker walker = Get<FPSRigidBodyWalker>("FirstPerson/FPSPlayer");
		Assert.True(walker.climbing);
		Assert.False(walker.crouchState);
		Do("set FirstPerson/FPSPlayer jumpBtn true", "exit FirstPerson/Ladder FirstPerson/FPSPlayer");
		Assert.False(walker.climbing || walker.jumpBtn);
		Assert.Equal(Time.time + 0.25f, walker.landStartTime);
		// Damage to the lean collider is applied to the player, leaving 90 hit points.
		Do("call FirstPerson/LeanCollider ApplyDamage 10");
		Assert.Equal(90, Get<FPSPlayer>("FirstPerson/FPSPlayer").hitPoints);
		// The grenade explodes between 2.9 and 3.1 seconds after it is activated.
		Do("call FirstPerson/Grenade SetActive true", "wait 2.9");
		Assert.False(Get<ExplosiveObject>("FirstPerson/Grenade").exploded);
		Do("wait 0.2");
		Assert.True(Get<ExplosiveObject>("FirstPerson/Grenade").exploded);
	}

	[Fact]
	public void TerrainSurfaceReadsTheMixAndMainTexture()
	{
		// At (10, 0, 10) the mix is 0.75 and 0.25. At (90, 0, 10) the main texture index printed
		// is 1. With the terrain inactive, the mix is null and the main index falls back to 0.
		Assert.Equal(new[] { 0.75f, 0.25f }, TerrainSurface.GetTextureMix(new Vector3(10, 0, 10)));
		Do("call Terrain GetMainTexture 90,0,10");
		Assert.EndsWith("1" + Environment.NewLine, output.ToString());
		Do("call Terrain SetActive false");
		Assert.Null(TerrainSurface.GetTextureMix(new Vector3(90, 0, 10)));
		Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(90, 0, 10)));
	}

	[Fact]
	public void SmallEffectsRunTheirCourse()
	{
		Do("wait 1.5");
		Assert.True(Get<Image>("UI/Loading").color.a <= 0f);
		// Holding w for a second and then left for a second moves the free camera to about z 200
		// and turns it to about yaw 320.
		Do("call Cameras/FreeCam SetActive true", "key w down", "wait 1", "key w up", "key left down", "wait 1", "key left up");
		Assert.InRange(Obj("Cameras/FreeCam").transform.position.z, 199f, 201f);
		Assert.InRange(Obj("Cameras/FreeCam").transform.eulerAngles.y, 319f, 321f);
		// DeactivateTimer hides the explosion between 1.9 and 2.1 seconds later.
		Do("call Effects/Explosion DeactivateTimer", "wait 1.9");
		Assert.True(Active("Effects/Explosion"));
		Do("wait 0.2");
		Assert.False(Active("Effects/Explosion"));
		// TigerLock shows on level 1 but not on level 3, and level 1 sets the jet trail time
		// between 0.04 and 0.16.
		Play(2, 1);
		Assert.True(Active("UI/GamePlayUI/TigerLock"));
		Assert.InRange(Get<TrailRenderer>("Character/JetParent/Jet/Trail").time, 0.04f, 0.16f);
		Play(2, 3);
		Assert.False(Active("UI/GamePlayUI/TigerLock"));
	}

	[Fact]
	public void CrossPromotionCyclesIconsAndCountsEachImpressionOnce()
	{
		string root = AppContext.BaseDirectory;
		// Walks up parent directories until one holds Game.sln, so the promo folder is found from
		// the solution root.
		while (!File.Exists(Path.Combine(root, "Game.sln")))
		{
			root = Path.GetDirectoryName(root);
		}
		FieldInfo sprites = typeof(CustomCrossPromo).GetField("promotionalSprites", BindingFlags.Static | BindingFlags.NonPublic);
		try
		{
			Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", Path.Combine(root, "stubs", "promo"));
			// Clearing the static sprite cache makes each scene load fetch the icons again.
			sprites.SetValue(null, null);
			Engine.LoadScene("GamePlay");
			Do("wait 3.2");
			Image icon = Get<Image>("UI/MainMenu/CrossPromo");
			Sprite first = icon.sprite;
			// The first icon is 8 pixels wide. It changes 3 s later and returns after 6 more, so
			// three icons cycle, and each package logs exactly one impression.
			Assert.Equal(8, first.texture.width);
			Do("wait 3");
			Assert.NotSame(first, icon.sprite);
			Do("wait 6");
			Assert.Same(first, icon.sprite);
			string log = output.ToString();
			foreach (string package in new[] { "one", "two", "three" })
			{
				Assert.Single(log.Split('\n'), l => l.Contains("package_id=com.example.promo." + package + "&click=0&impression=1"));
			}
			// A click while the first icon is showing opens package one's store page.
			Do("call UI/MainMenu/CrossPromo onClick");
			Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.promo.one", output.ToString());

			// Without the web root, the banner still has no sprite after 7 s.
			Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", null);
			sprites.SetValue(null, null);
			Engine.LoadScene("GamePlay");
			Do("wait 7");
			Assert.Null(Get<Image>("UI/MainMenu/CrossPromo").sprite);
		}
		finally
		{
			// Cleared here as well, so a failing assert does not leave the web root set for later
			// facts.
			Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", null);
		}
	}

	[Fact]
	public void TestingButtonPlaysTheClickSound()
	{
		// The button's handler starts the shared click sound.
		Do("call UI/MainMenu/TestButton ButtonClicked");
		Assert.True(SoundManager.instance.buttonClickSound.isPlaying);
	}
}
