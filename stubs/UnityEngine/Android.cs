// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject). The phone's Android activity
// (ads, revive, unlock, level video, purchases) is not here: this records each call and never calls back
// into the game.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Every Call made, oldest first, e.g. "ShowWin()" or "LevelVideo(3)".
		public static List<string> Calls = new List<string>();

		static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", true);

		readonly string className;

		internal AndroidJavaObject(string className, bool unused)
		{
			this.className = className;
		}

		// Logs "Android <method>(<args>)" and records "<method>(<args>)" in Calls.
		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			Console.WriteLine("Android " + call);
			Calls.Add(call);
		}

		// Only UnityPlayer.currentActivity exists; any other field reads as null.
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && activity is T)
			{
				return (T)(object)activity;
			}
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}
}
