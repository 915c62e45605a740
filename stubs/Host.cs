// Stand-in for the Unity player's own part: the object lists, scene loading, the frame loop,
// Time, Input, Application, Screen, PlayerPrefs and Debug. Host is the one static entry for the
// start program and the tests: register scene builders, load a scene, run frames, set input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
		static readonly List<MonoBehaviour> unawoken = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int deferring, pendingLoad = -1;
		static float fixedTime;
		internal static readonly HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static List<string> Drawn = new List<string>();
		internal static Vector2? click;

		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); doomed.Clear(); unawoken.Clear();
			deferring = 0; pendingLoad = -1; fixedTime = 0;
			ClearInput(); mousePosition = Vector3.zero; Drawn = new List<string>(); click = null;
			Time.Reset(); PlayerPrefs.prefs.Clear(); Random.seed = 0;
			Application.loadedLevel = 0; Application.quit = false;
			Screen.lockCursor = false; Screen.showCursor = true;
			SoundManager.Reset(); OVRManager.Reset(); Physics.touching.Clear(); AudioSource.playedAtPoint.Clear();
		}

		// The components of type T on the active objects of the scene, for the host to read.
		public static T[] Components<T>() =>
			objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

		public static void Register(int scene, Action build) => scenes[scene] = build;
		internal static bool Has(int scene) => scenes.ContainsKey(scene);
		internal static void LoadAtEndOfFrame(int scene) => pendingLoad = scene;

		public static void Load(int scene)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keep) DestroyNow(go);
			doomed.RemoveAll(d => d.o.destroyed);
			Application.loadedLevel = scene;
			SoundManager.LevelLoaded();
			Defer(() => scenes[scene]());
		}

		// Awake waits until the whole batch exists, as in a scene load or an Instantiate.
		static void Defer(Action build)
		{
			deferring++;
			try { build(); }
			finally { deferring--; }
			if (deferring == 0)
			{
				MonoBehaviour[] batch = unawoken.ToArray();
				unawoken.Clear();
				foreach (MonoBehaviour b in batch) if (!b.destroyed && b.gameObject.activeInHierarchy && !b.transform.root.gameObject.prefab) Wake(b);
			}
		}

		// A prefab: kept out of the scene (not found, not updated, kept across loads) and woken
		// only in its copies.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.Tree()) objects.Remove(t.gameObject);
			go.prefab = true;
			return go;
		}

		internal static void Added(Component c)
		{
			if (c is not MonoBehaviour b || c.transform.root.gameObject.prefab) return;
			if (deferring > 0) unawoken.Add(b);
			else if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.on && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.Tree().ToArray())
			{
				if (t != go.transform && !t.gameObject.selfActive) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (c is not MonoBehaviour b || unawoken.Contains(b)) continue;
					// Switching the object off stops its coroutines; Invoke goes on.
					if (!nowActive) b.routines.RemoveAll(r => r.invoke == null);
					if (nowActive && !b.awoken) Wake(b);
					else if (b.awoken && b.on) Call(b, nowActive ? "OnEnable" : "OnDisable", null);
				}
			}
		}

		internal static Type TypeNamed(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		// Calls a message on one behaviour, passing the value where the method takes one; a method
		// that returns IEnumerator starts as a coroutine.
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			if (value != null && m.GetParameters().Length == 0)
			{
				MethodInfo one = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { value.GetType() }, null);
				if (one != null) m = one;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
		}

		internal static void ScheduleDestroy(Object o, float at) => doomed.Add((o, at));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.Tree().Reverse().ToArray())
				{
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour b && b.awoken) { if (b.on && t.gameObject.activeInHierarchy) Call(b, "OnDisable", null); Call(b, "OnDestroy", null); }
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.awoken) { if (b.on) Call(b, "OnDisable", null); Call(b, "OnDestroy", null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// Instantiate: copies the object with its children and components, pointing references
		// inside the copied tree at the copies.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			Defer(() =>
			{
				copy = CloneTree(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component from && from is not Transform) CopyFields(from, (Component)pair.Value, map);
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			return copy;
		}

		static GameObject CloneTree(GameObject from, Transform parent, Dictionary<object, object> map)
		{
			var to = new GameObject(from.name) { tag = from.tag, layer = from.layer, selfActive = from.selfActive };
			map[from] = to;
			map[from.transform] = to.transform;
			if (parent != null) to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components.Skip(1)) map[c] = to.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in from.transform.children.ToArray()) CloneTree(child.gameObject, to.transform, map);
			foreach (Component c in to.components) Added(c);
			return to;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "routines" && !(t == typeof(Behaviour) && f.Name != "on")) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (v is Array a && !a.GetType().GetElementType().IsValueType)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(CopyValue(c.GetValue(i), map), i);
				return c;
			}
			if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v is not string && v is not Array && !v.GetType().Namespace?.StartsWith("System") == true)
				return v.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			return v;
		}

		static IEnumerable<MonoBehaviour> Live(bool enabledOnly = true) =>
			objects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy)
				.SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
				.Where(b => !b.destroyed && b.awoken && (b.on || !enabledOnly));

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live()) if (!b.destroyed && b.on && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		static void Starts()
		{
			foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start", null); }
		}

		public static void Frame(float dt = 0.02f)
		{
			float scaled = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
			Time.realtimeSinceStartup += dt;
			Starts();
			fixedTime += scaled;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.time += scaled;
			Time.deltaTime = scaled;
			Starts();
			Each("Update");
			foreach (MonoBehaviour b in Live(false))
				foreach (MonoBehaviour.Routine r in b.routines.ToArray())
					if (b.routines.Contains(r) && r.Ready && !r.Step()) b.routines.Remove(r);
			Each("LateUpdate");
			GUI.Begin();
			Each("OnGUI");
			Drawn = GUI.drawn;
			click = null;
			foreach (var d in doomed.ToArray()) if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.o); }
			wasHeld.Clear(); wasHeld.UnionWith(held);
			Input.mouseWas = (bool[])Input.mouse.Clone();
			if (pendingLoad >= 0) { int n = pendingLoad; pendingLoad = -1; Load(n); }
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-5f; t += dt) Frame(dt);
		}

		public static void Hold(string name, bool down = true) { if (down) held.Add(name); else held.Remove(name); }
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void Mouse(int button, bool down = true) => Input.mouse[button] = down;
		public static void Click(Vector2 guiPoint) => click = guiPoint;
		public static void Seed(int seed) => Random.seed = seed;

		public static void ClearInput()
		{
			held.Clear(); wasHeld.Clear(); axes.Clear();
			Input.mouse = new bool[3]; Input.mouseWas = new bool[3];
		}
	}

	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f, maximumDeltaTime = 1 / 3f, timeScale = 1;
		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f; maximumDeltaTime = 1 / 3f; timeScale = 1;
		}
	}

	public static class Input
	{
		internal static bool[] mouse = new bool[3], mouseWas = new bool[3];
		public static Vector3 mousePosition => Host.mousePosition;
		public static bool GetButton(string name) => Host.held.Contains(name);
		public static bool GetButtonDown(string name) => Host.held.Contains(name) && !Host.wasHeld.Contains(name);
		public static bool GetButtonUp(string name) => !Host.held.Contains(name) && Host.wasHeld.Contains(name);
		/// <summary>
		/// Keys and buttons read the same held set, so a key is named however Host.Hold named it;
		/// Unity's GetKey takes key names and GetButton takes the Input Manager's virtual buttons.
		/// </summary>
		public static bool GetKey(string name) => GetButton(name);
		public static bool GetKeyDown(string name) => GetButtonDown(name);
		public static bool GetKeyUp(string name) => GetButtonUp(name);
		/// <summary>
		/// Returns the value given to Host.SetAxis at once, with no smoothing toward it as Unity
		/// applies for keyboard axes, so GetAxisRaw below gives the same number.
		/// </summary>
		public static float GetAxis(string name) => Host.axes.TryGetValue(name, out float v) ? v : 0;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static bool GetMouseButtonDown(int button) => mouse[button] && !mouseWas[button];
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static int loadedLevel;
		public static bool quit;
		public static ThreadPriority backgroundLoadingPriority;
		public static void LoadLevel(int index) => Host.LoadAtEndOfFrame(index);
		public static bool CanStreamedLevelBeLoaded(int index) => Host.Has(index);
		public static float GetStreamProgressForLevel(int index) => Host.Has(index) ? 1 : 0;
		/// <summary>
		/// Only raises the flag for the host to read; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() => quit = true;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed numbers that nothing here changes, where Unity reports the size of the actual
		/// window.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool lockCursor, showCursor = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in memory and emptied by Host.Reset, while Unity's PlayerPrefs are written to
		/// disk and survive a restart.
		/// </summary>
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key, int fallback = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : fallback;
		public static float GetFloat(string key, float fallback = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : fallback;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
	}

	public static class Debug
	{
		/// <summary>
		/// Goes to System.Diagnostics.Debug, whose calls are dropped when this code is built
		/// without DEBUG, while Unity always writes the message to its log.
		/// </summary>
		public static void Log(object message) => System.Diagnostics.Debug.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
		/// <summary>
		/// Draws nothing; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type type) { m_Type0 = type; }
		public RequireComponent(Type type, Type type2) { m_Type0 = type; m_Type1 = type2; }
	}
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
}
