// Stand-in for the Unity engine's core (UnityEngine): objects, components and transforms, the frame loop that a
// host drives, coroutines and invokes, scene loading, PlayerPrefs, keyboard input and logging. Not the engine:
// there is no physics and no rendering; the host sends trigger callbacks and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
			{
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives the bare name, whereas Unity's ToString adds the type in parentheses after the
		/// name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject)
			{
				return (T)(Object)Engine.Clone((GameObject)(Object)original);
			}
			if (original is Component)
			{
				Component c = (Component)(Object)original;
				GameObject copy = Engine.Clone(c.gameObject);
				return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
			}
			T clone = (T)original.MemberwiseClone();
			clone.name = original.name + "(Clone)";
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here and no OnDestroy is ever sent, whereas Unity waits
		/// until the end of the current frame and then calls OnDestroy. Destroying a Transform only
		/// flags it as destroyed here, while Unity refuses and logs an error.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!Alive(o))
			{
				return;
			}
			if (o is GameObject)
			{
				Engine.DestroyObject((GameObject)o);
			}
			else if (o is Component && !(o is Transform))
			{
				Component c = (Component)o;
				Engine.SetState(c, false);
				c.gameObject.components.Remove(c);
				Engine.Forget(c);
				c.destroyed = true;
			}
			else
			{
				o.destroyed = true;
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.components.OfType<T>());
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		Transform _transform;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.owner = this;
			components.Add(_transform);
			Engine.roots.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				Engine.SetState(c, true);
			}
			return c;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public bool CompareTag(string value)
		{
			return owner.CompareTag(value);
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform value)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (_parent != null)
			{
				_parent.children.Remove(this);
			}
			else
			{
				Engine.roots.Remove(gameObject);
			}
			_parent = value;
			if (value != null)
			{
				value.children.Add(this);
			}
			else
			{
				Engine.roots.Add(gameObject);
			}
			position = p;
			rotation = r;
			Engine.Refresh(gameObject);
		}

		internal void Attach(Transform value)
		{
			_parent = value;
			value.children.Add(this);
		}

		/// <summary>
		/// Parent scale is ignored. World position is the parent's position plus its rotation
		/// applied to localPosition, whereas Unity also scales by the parents' localScale. For
		/// example, with a parent at (1,0,0), unrotated and scaled 2, a localPosition of (1,0,0)
		/// gives (2,0,0) here and (3,0,0) in Unity.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * Quaternion.Euler(eulers);
			}
			else
			{
				rotation = Quaternion.Euler(eulers) * rotation;
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Engine.SetState(this, gameObject.activeInHierarchy);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(c => c == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(c => c.owner == this && c.method == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public static class Time
	{
		internal static double clock;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount;

		public static float time
		{
			get { return (float)clock; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	/// <summary>
	/// Holds only the four arrow keys, numbered from zero, unlike Unity's KeyCode, which lists
	/// every key with other values.
	/// </summary>
	public enum KeyCode
	{
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();

		internal static string KeyName(string name)
		{
			name = name.ToLowerInvariant();
			return name.EndsWith("arrow") ? name.Substring(0, name.Length - 5) : name;
		}

		/// <summary>
		/// A name that matches no held key reads as false, whereas Unity throws an
		/// ArgumentException for a key name it does not know. Names are lowercased and a trailing
		/// "arrow" is dropped, so "UpArrow" and "up" both match the key held as "up".
		/// </summary>
		public static bool GetKey(string name)
		{
			return held.Contains(KeyName(name));
		}

		public static bool GetKey(KeyCode key)
		{
			return GetKey(key.ToString());
		}
	}

	// Kept in memory; when UNITY_PREFS_FILE names a file, loaded from it and saved to it on each change.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int values are stored. This stub has no float or string prefs, HasKey or DeleteKey,
		/// all of which Unity's PlayerPrefs has.
		/// </summary>
		internal static SortedDictionary<string, int> values = Load();

		static SortedDictionary<string, int> Load()
		{
			SortedDictionary<string, int> loaded = new SortedDictionary<string, int>(StringComparer.Ordinal);
			string file = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");
			if (!string.IsNullOrEmpty(file) && File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0)
					{
						loaded[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				}
			}
			return loaded;
		}

		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");
			if (!string.IsNullOrEmpty(file))
			{
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	// The host's side of the engine: scene builders, the frame loop, trigger callbacks and held keys.
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal int frame;
			internal float repeat;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static double fixedClock;
		public static List<Exception> Exceptions = new List<Exception>();

		public static IDictionary<string, int> Prefs
		{
			get { return PlayerPrefs.values; }
		}

		public static IEnumerable<GameObject> Roots
		{
			get { return roots.ToList(); }
		}

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		public static void LoadPending()
		{
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static void DestroyScene()
		{
			foreach (GameObject go in roots.ToList())
			{
				DestroyObject(go);
			}
		}

		/// <summary>
		/// An unregistered name throws KeyNotFoundException here, whereas Unity logs an error.
		/// Every root is destroyed, since there is no DontDestroyOnLoad.
		/// </summary>
		public static void LoadScene(string name)
		{
			DestroyScene();
			scenes[name]();
		}

		public static void Reset()
		{
			pendingScene = null;
			DestroyScene();
			coroutines.Clear();
			invokes.Clear();
			Input.held.Clear();
			Exceptions.Clear();
			Time.clock = fixedClock = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1f;
		}

		public static void HoldKey(string name, bool down)
		{
			if (down)
			{
				Input.held.Add(Input.KeyName(name));
			}
			else
			{
				Input.held.Remove(Input.KeyName(name));
			}
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in roots.ToList())
			{
				if (root.name == parts[0])
				{
					Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
					if (t != null)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static void SendTrigger(GameObject target, string message, Collider other)
		{
			if (!target.activeInHierarchy || !other.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(b, message, other);
			}
		}

		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6; t += 0.02)
			{
				Step(0.02f);
			}
		}

		/// <summary>
		/// Sends Start, FixedUpdate and Update, but never LateUpdate, which Unity calls after every
		/// Update. Trigger messages arrive only through SendTrigger.
		/// </summary>
		public static void Step(float realSeconds)
		{
			LoadPending();
			Time.frameCount++;
			Time.deltaTime = realSeconds * Time.timeScale;
			Time.clock += Time.deltaTime;
			foreach (MonoBehaviour b in live.ToList())
			{
				if (b.live && !b.started)
				{
					b.started = true;
					object result = Send(b, "Start", null);
					if (result is IEnumerator)
					{
						StartCoroutine(b, (IEnumerator)result, null);
					}
				}
			}
			while (fixedClock + Time.fixedDeltaTime <= Time.clock + 1e-7)
			{
				fixedClock += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in live.ToList())
				{
					if (b.live)
					{
						Send(b, "FixedUpdate", null);
					}
				}
			}
			foreach (MonoBehaviour b in live.ToList())
			{
				if (b.live)
				{
					Send(b, "Update", null);
				}
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.done && Time.frameCount >= c.resumeFrame && Time.clock >= c.resumeTime - 1e-6)
				{
					Advance(c);
				}
			}
			foreach (Invocation i in invokes.ToList())
			{
				if (invokes.Contains(i) && Time.frameCount > i.frame && Time.clock >= i.due - 1e-6)
				{
					if (i.repeat < 0)
					{
						invokes.Remove(i);
					}
					else
					{
						i.due += Math.Max(i.repeat, 1e-4);
					}
					Call(Method(i.owner.GetType(), i.method, 0), i.owner, null);
				}
			}
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			Stack<Transform> stack = new Stack<Transform>();
			for (int r = roots.Count - 1; r >= 0; r--)
			{
				stack.Push(roots[r].transform);
			}
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int c = t.children.Count - 1; c >= 0; c--)
				{
					stack.Push(t.children[c]);
				}
			}
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				}
				methods[key] = found;
			}
			return found;
		}

		static object Send(MonoBehaviour b, string message, Collider other)
		{
			if (b.destroyed)
			{
				return null;
			}
			MethodInfo m = Method(b.GetType(), message, other == null ? 0 : 1);
			return m == null ? null : Call(m, b, other == null ? null : new object[] { other });
		}

		internal static object Call(MethodInfo m, object target, object[] args)
		{
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Console.WriteLine("Exception in " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException);
				return null;
			}
		}

		// Brings one component's Awake, OnEnable and OnDisable in line with whether it should now be live.
		internal static void SetState(Component c, bool activeInHierarchy)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed)
			{
				return;
			}
			if (activeInHierarchy && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", null);
				activeInHierarchy = b.gameObject.activeInHierarchy;
			}
			bool shouldLive = activeInHierarchy && b.enabled;
			if (shouldLive && !b.live)
			{
				b.live = true;
				live.Add(b);
				Send(b, "OnEnable", null);
			}
			else if (!shouldLive && b.live)
			{
				b.live = false;
				live.Remove(b);
				Send(b, "OnDisable", null);
			}
			if (!activeInHierarchy)
			{
				StopCoroutines(co => co.owner == b);
			}
		}

		internal static void Refresh(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToList())
			{
				if (go.activeInHierarchy != active)
				{
					return;
				}
				SetState(c, active);
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (go.activeInHierarchy != active)
				{
					return;
				}
				Refresh(child.gameObject);
			}
		}

		internal static void Forget(Component c)
		{
			StopCoroutines(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			go.SetActive(false);
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components)
				{
					Forget(c);
					c.destroyed = true;
				}
				g.destroyed = true;
			}
			Transform parent = go.transform.parent;
			if (parent != null)
			{
				parent.children.Remove(go.transform);
			}
			roots.Remove(go);
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children)
			{
				Collect(child, into);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.method = method;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Exceptions.Add(e);
				Console.WriteLine("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object current = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			// Only WaitForSeconds delays a routine beyond the next frame. Any other yielded value,
			// a Coroutine included, resumes one frame later, whereas Unity makes a routine that
			// yields a Coroutine wait until that one finishes.
			c.resumeTime = current is WaitForSeconds ? Time.clock + ((WaitForSeconds)current).seconds : 0;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.FindAll(match))
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			Invocation i = new Invocation();
			i.owner = owner;
			i.method = method;
			i.due = Time.clock + time;
			i.frame = Time.frameCount;
			i.repeat = repeat;
			invokes.Add(i);
		}

		// Instantiate: a copy of the object, its children and its components' public fields; references
		// into the copied tree point at the copies, as in Unity.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.active = original.active;
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = parent == null ? false : original.active;
			if (parent != null)
			{
				roots.Remove(copy);
				copy.transform.Attach(parent);
			}
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					cc.owner = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (Transform child in original.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies only public instance fields, so private serialized fields keep their defaults,
		/// unlike Unity, which copies those too. Lists and other non-Object references are shared
		/// with the original rather than deep-copied as Unity's serializer does. Only Object
		/// references and Object arrays are remapped into the copy.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.DeclaringType == typeof(Object))
				{
					continue;
				}
				object value = f.GetValue(from);
				if (value is Object && map.ContainsKey((Object)value))
				{
					value = map[(Object)value];
				}
				else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
				{
					Array items = (Array)((Array)value).Clone();
					for (int k = 0; k < items.Length; k++)
					{
						Object item = items.GetValue(k) as Object;
						if (!ReferenceEquals(item, null) && map.ContainsKey(item))
						{
							items.SetValue(map[item], k);
						}
					}
					value = items;
				}
				f.SetValue(to, value);
			}
			if (to is Behaviour)
			{
				((Behaviour)to)._enabled = ((Behaviour)from)._enabled;
			}
		}
	}
}

namespace UnityEngine.Serialization
{
	// Names the field's earlier name, under which a saved scene may still hold its value.
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public class AsyncOperation
	{
		/// <summary>
		/// Reports done at once, although the scene loads only at the next Step, whereas Unity's
		/// operation reads false until loading finishes.
		/// </summary>
		public bool isDone = true;
	}

	// Loading destroys every object of the scene, then calls the builder that the host registered under
	// that name, at the start of the next frame.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.RequestScene(sceneName);
			return new AsyncOperation();
		}
	}
}
