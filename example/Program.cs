// The start: does the engine's part for the game's scripts. It registers the GamePlay scene, loads it, then
// reads one command a line from standard input (see README.md) and runs frames as it goes.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		SceneBuilder.Register();
		Engine.LoadScene("GamePlay");
		Engine.Step(0.02f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Commands.Execute(line);
		}
	}
}
