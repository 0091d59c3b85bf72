// The host's typed input: button presses and animation events (call), touch and inspector values (set),
// held keys, trigger callbacks and waits, plus show and prefs to read the scene.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns one text command into direct calls on the scene, finding methods, fields and properties by
/// reflection so any script can be driven without knowing its types in advance.
/// </summary>
public static class Commands
{
	// Only the phone's activity calls these back, after an ad or a purchase: they are not buttons.
	static readonly string[] CallBacks = { "UnlockCallBack", "BuyAll_CallBack", "LevelVideo_CallBack", "LevelVideo_CallBack2", "FuHuoCallBack", "VideoCompleted", "PurchaseSuccessful" };

	/// <summary>
	/// Words are split on spaces with empty runs dropped, so "call  A  B" and "call A B" are the
	/// same. Blank lines and lines starting with # return before Engine.LoadPending is reached. Any
	/// exception prints as an "error:" line and does not end the input loop. Reflection's Invoke
	/// wraps a thrown exception in TargetInvocationException, so the inner message is shown
	/// instead.
	/// </summary>
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		Engine.LoadPending();
		try
		{
			Run(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException.Message : e.Message));
		}
	}

	/// <summary>
	/// wait, key and prefs take no object, so they are handled before words[1] is looked up. A
	/// command missing a word, such as a bare "wait", throws IndexOutOfRangeException, which
	/// Execute prints.
	/// </summary>
	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				// Invariant culture makes "0.5" parse the same whatever the machine's locale.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "key":
				// Only the exact word "down" presses; any other third word releases.
				Engine.HoldKey(words[1], words[2] == "down");
				return;
			case "prefs":
				foreach (var pair in Engine.Prefs)
				{
					Console.WriteLine(pair.Key + " = " + pair.Value);
				}
				return;
		}
		GameObject target = Engine.Find(words[1]);
		if (target == null)
		{
			Console.WriteLine("error: no object " + words[1]);
			return;
		}
		switch (words[0])
		{
			case "call":
				// Every word after the method name is rejoined with single spaces into one
				// argument, so "call Hud Say hi there" passes "hi there". With no extra words,
				// only a method with no parameters can match.
				Call(target, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "set":
				// A set with no value passes an empty string to Convert.
				Set(target, words[2], string.Join(" ", words.Skip(3)));
				break;
			case "enter":
			case "stay":
			case "exit":
				GameObject other = Engine.Find(words[2]);
				if (other == null)
				{
					Console.WriteLine("error: no object " + words[2]);
					return;
				}
				// A Collider is added if the other object has none, so the trigger method receives
				// a real collider; the added one stays on the object.
				Collider collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
				Engine.SendTrigger(target, words[0] == "enter" ? "OnTriggerEnter" : words[0] == "stay" ? "OnTriggerStay" : "OnTriggerExit", collider);
				break;
			case "show":
				Show(target);
				break;
			default:
				Console.WriteLine("error: unknown command " + words[0]);
				break;
		}
	}

	/// <summary>
	/// The GameObject itself is searched first, then each component in GetComponents order. The
	/// first public method with that name and a parameter count of 0 or 1, matching the argument,
	/// is the only one run.
	/// </summary>
	static void Call(GameObject target, string method, string argument)
	{
		if (CallBacks.Contains(method))
		{
			Console.WriteLine("error: " + method + " is called back by the phone's activity, not pressed");
			return;
		}
		int count = argument == null ? 0 : 1;
		foreach (object owner in new object[] { target }.Concat(target.GetComponents<Component>()))
		{
			MethodInfo m = owner.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
			if (m == null)
			{
				continue;
			}
			object[] args = count == 0 ? null : new[] { Convert(argument, m.GetParameters()[0].ParameterType) };
			object result = m.Invoke(m.IsStatic ? null : owner, args);
			// A returned IEnumerator is started as a coroutine on the owner, the way a button
			// handler would start it.
			if (result is IEnumerator)
			{
				((MonoBehaviour)owner).StartCoroutine((IEnumerator)result);
			}
			else if (m.ReturnType != typeof(void))
			{
				// Only non-void results are printed; a void method prints nothing.
				Console.WriteLine(Format(result));
			}
			return;
		}
		Console.WriteLine("error: " + target.name + " has no method " + method);
	}

	/// <summary>
	/// On each component, a public field is tried before a property. A read-only property is passed
	/// over, and the search moves on to the next component.
	/// </summary>
	static void Set(GameObject target, string name, string value)
	{
		foreach (Component c in target.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(name);
			PropertyInfo p = c.GetType().GetProperty(name);
			if (f != null)
			{
				f.SetValue(c, Convert(value, f.FieldType));
				return;
			}
			if (p != null && p.CanWrite)
			{
				p.SetValue(c, Convert(value, p.PropertyType));
				return;
			}
		}
		Console.WriteLine("error: " + target.name + " has no field " + name);
	}

	/// <summary>
	/// A Vector3 is written "x,y,z", e.g. "1,2.5,0". A GameObject is looked up by name. An enum is
	/// parsed by member name. Anything else goes through ChangeType with invariant culture.
	/// </summary>
	static object Convert(string text, Type type)
	{
		if (type == typeof(Vector3))
		{
			float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (type == typeof(GameObject))
		{
			return Engine.Find(text);
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, text);
		}
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject target)
	{
		Console.WriteLine(target.name + ": active " + target.activeSelf + ", in hierarchy " + target.activeInHierarchy);
		foreach (Component c in target.GetComponents<Component>())
		{
			if (c is Transform)
			{
				Console.WriteLine("  Transform: position " + c.transform.position + ", rotation " + c.transform.eulerAngles);
				continue;
			}
			// DeclaredOnly keeps inherited properties out, and indexers are skipped because they
			// cannot be read without an index.
			var values = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " = " + Format(f.GetValue(c)))
				.Concat(c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + " = " + Format(p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	/// <summary>
	/// A destroyed Unity object converts to false and prints "null", as a real null does. Arrays
	/// recurse element by element, e.g. an int array {1, 2} prints "[1, 2]".
	/// </summary>
	static string Format(object value)
	{
		if (value is UnityEngine.Object || value == null)
		{
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		}
		if (value is Array)
		{
			return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Format)) + "]";
		}
		return System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
