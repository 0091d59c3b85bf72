/*
 * Base class for the xUnit scene tests. Its constructor resets the engine, PlayerPrefs, the public
 * fields of GameConstants and the recorded Android calls, redirects the console into output, then
 * loads the GamePlay scene and advances it by one 0.02 s step. Tests then drive the game only
 * through command strings passed to Do, and read the scene through Obj, Get and Active, which look
 * objects up by hierarchy path. Play, Shoot and Hurt bundle the command sequences that several
 * tests repeat. Dispose puts the console back.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's GamePlay scene from empty PlayerPrefs and reset GameConstants, then drives it
// with the host's own commands.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Kept so that Dispose can restore the real console after the constructor has pointed
	/// Console.Out at output.
	/// </summary>
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		// Each public field of GameConstants goes back to its type's default (0, false or null),
		// so values left by one test can't reach the next; the assignments that follow restore the
		// few values the start needs.
		foreach (FieldInfo f in typeof(GameConstants).GetFields())
		{
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		GameConstants.TotalLevels = 16;
		GameConstants.splash = true;
		GameConstants.isIdleAnim = true;
		GamePlayManager.isBoostPressed = false;
		AndroidJavaObject.Calls.Clear();
		// The console is redirected before the scene loads, so lines written while it loads and
		// runs end up in output.
		Console.SetOut(output);
		SceneBuilder.Register();
		Engine.LoadScene("GamePlay");
		Engine.Step(0.02f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.Execute(command);
		}
	}

	protected static GameObject Obj(string path)
	{
		// Pending loads are flushed first, so a lookup made right after a command that loads a
		// scene finds the new objects.
		Engine.LoadPending();
		return Engine.Find(path);
	}

	protected static T Get<T>(string path)
	{
		return Obj(path).GetComponent<T>();
	}

	protected static bool Active(string path)
	{
		return Obj(path).activeInHierarchy;
	}

	protected static string Count
	{
		get { return Get<UnityEngine.UI.Text>("UI/GamePlayUI/CriminalCount").text; }
	}

	protected static float Health
	{
		get { return Get<HeroControllerExtension>("Character/Hero").healthLeft; }
	}

	// Opens the level selection and plays the level as a player does, up to OK on its objective.
	protected static void Play(int mission, int level, int robot = 0)
	{
		string unlocked = mission == 1 ? MyPlayerPrefs.LevelsUnlocked1 : MyPlayerPrefs.LevelsUnlocked2;
		// The unlock key is only ever raised to level, never lowered: with 4 stored and level 2 it
		// stays 4, and with 0 stored it becomes 2.
		PlayerPrefs.SetInt(unlocked, System.Math.Max(level, PlayerPrefs.GetInt(unlocked)));
		Do("call LevelSelection SetActive true", "call LevelSelection/Levels MissionClicked " + mission, "call LevelSelection/Levels LevelCardClicked " + level);
		// Only mission 2 goes through the robot choice.
		if (mission == 2)
		{
			Do("call LevelSelection/RobotSelection RobotSelected " + robot);
		}
		Do("wait 2.5", "call UI/GamePlayUI/ObjectiveDialogue OkPressed");
	}

	protected static void Shoot(params string[] enemies)
	{
		foreach (string enemy in enemies)
		{
			// Every listed enemy enters the triggers of both guns before firing starts, so the
			// single fire-down, 2 s wait and fire-up below hit all of them.
			Do("enter Character/Hero/MiniGun NPCManager/Enemies/" + enemy, "enter Character/Hero/MiniGun2 NPCManager/Enemies/" + enemy);
		}
		Do("call GamePlay/GamePlayManager OnFireDown", "wait 2", "call GamePlay/GamePlayManager OnFireUp");
	}

	protected static void Hurt(float damage)
	{
		Do("set NPCManager/Enemies/Enemy1 damage " + damage, "call NPCManager/Enemies/Enemy1 Attack");
	}
}
