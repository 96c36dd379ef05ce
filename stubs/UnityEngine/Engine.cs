// Stand-in for the engine's player loop: scenes, frames, lifecycle calls, coroutines, Instantiate,
// Destroy, trigger boxes, and the static services the scripts call (Time, Input, Screen,
// Application, PlayerPrefs, Debug, QualitySettings). The example drives it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool building;
		internal static string pendingLevel;

		/// <summary>Gives the builder of a scene by name, or null for an unknown scene.</summary>
		public static Func<string, Action> FindScene = name => null;
		/// <summary>The page address when the game runs as a web player page; null for the standalone player.</summary>
		public static string WebPage;
		/// <summary>Every line the game printed.</summary>
		public static readonly List<string> Log = new List<string>();

		public static void Print(string line) { Log.Add(line); Console.WriteLine(line); }

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);
		/// <summary>Every object of the scene in creation order, inactive ones too.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Takes a built object and its children out of the scene, as a template to instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform c in go.transform.children) MakePrefab(c.gameObject);
			return go;
		}

		/// <summary>Clears the scene, prefs, time, input and GUI state, as at a fresh start.</summary>
		public static void Reset()
		{
			foreach (var go in objects) MarkDestroyed(go);
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); touching.Clear(); Log.Clear();
			pendingLevel = null; WebPage = null;
			PlayerPrefs.values.Clear();
			Time.time = Time.levelStart = Time.deltaTime = 0; Time.timeScale = 1;
			Input.held.Clear(); Input.prev.Clear(); Input.mousePosition = Vector3.zero;
			GUI.Clear();
			QualitySettings.currentLevel = QualityLevel.Good;
			WWW.NewSession();
		}

		/// <summary>Loads a scene now, as at the start or between frames.</summary>
		public static void LoadNow(string name) { pendingLevel = name; ApplyLoad(); }

		static void ApplyLoad()
		{
			string name = pendingLevel;
			pendingLevel = null;
			if (name == null) return;
			Action build = FindScene(name);
			if (build == null) { Print("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (var go in objects.Where(g => !Kept(g))) MarkDestroyed(go);
			objects.RemoveAll(g => g.destroyed);
			Application.loadedLevelName = name;
			Time.levelStart = Time.time;
			int first = objects.Count;
			building = true;
			try { build(); } finally { building = false; }
			foreach (var go in objects.Skip(first).Where(g => g.activeInHierarchy).ToList())
				foreach (var c in go.components.ToList()) Awake(c);
		}

		static bool Kept(GameObject g) => g.keep || (g.transform.parent != null && Kept(g.transform.parent.gameObject));

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var ch in go.transform.children) MarkDestroyed(ch.gameObject);
		}

		internal static void Awake(Component c) { if (c is MonoBehaviour mb && !c.destroyed) Call(mb, "Awake"); }

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = mb.GetType().GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m != null) Call(mb, m, args);
		}

		/// <summary>Calls the method; an IEnumerator result starts as a coroutine, and an exception is logged and play goes on.</summary>
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args.Length == 0 ? null : args) is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { var e = ex.GetBaseException(); Print(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + m.Name + ")"); }
		}

		/// <summary>Runs one frame: Start, Update, coroutines, triggers, LateUpdate, OnGUI, then the
		/// destroys and the level load queued during it.</summary>
		public static void Frame()
		{
			// The frame step is fixed, so deltaTime is always 0.02 times timeScale here, unlike
			// Unity, where it follows the real time each frame took.
			Time.deltaTime = Time.Step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			bool Runs(MonoBehaviour mb) => mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
			foreach (var mb in scripts) if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (var mb in scripts) if (Runs(mb) && mb.started) Call(mb, "Update");
			foreach (var co in coroutines.ToList()) if (Ready(co)) Step(co);
			coroutines.RemoveAll(co => co.done);
			// Trigger checks run after Update and the coroutines in this stub, unlike Unity, where
			// physics and its trigger messages come before Update.
			Triggers();
			foreach (var mb in scripts) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			GUI.BeginPass();
			// OnGUI runs once a frame here as a single repaint pass, unlike Unity, which calls it
			// several times a frame for layout and each input event.
			foreach (var mb in scripts) if (Runs(mb) && mb.started) { GUI.tooltip = ""; Call(mb, "OnGUI"); }
			GUI.EndPass();
			Input.EndFrame();
			foreach (var o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			objects.RemoveAll(g => g.destroyed);
			ApplyLoad();
		}

		static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				MarkDestroyed(go);
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			// A coroutine ends only when its owner is destroyed here, unlike Unity, which also
			// stops it when the owner's object is deactivated.
			if (co.owner == null) { co.done = true; return false; }
			switch (co.waitFor)
			{
				case float until: return Time.time >= until - 1e-5f;
				case Coroutine inner: return inner.done;
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception ex) { Print(ex.GetType().Name + ": " + ex.Message + " (coroutine of " + co.owner.GetType().Name + ")"); co.done = true; return; }
			object cur = co.routine.Current;
			co.waitFor = cur is WaitForSeconds w ? Time.time + w.seconds : cur;
		}

		/// <summary>Each collider is an axis-aligned box around its object; a pair that starts to overlap
		/// sends OnTriggerEnter(other) to both objects.</summary>
		static void Triggers()
		{
			var cols = Live().SelectMany(g => g.components.OfType<Collider>()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (var (x, y) in new[] { (a, b), (b, a) })
						if (x.gameObject.activeInHierarchy)
							foreach (var mb in x.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(mb, "OnTriggerEnter", y);
				}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			// The boxes ignore rotation: only position, lossy scale and size count, unlike Unity's
			// colliders, which turn with their transform.
			Vector3 sa = Vector3.Scale(a.transform.lossyScale, a.size) / 2, sb = Vector3.Scale(b.transform.lossyScale, b.size) / 2;
			return Math.Abs(pa.x - pb.x) <= Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(pa.y - pb.y) <= Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(pa.z - pb.z) <= Math.Abs(sa.z) + Math.Abs(sb.z);
		}

		/// <summary>Clones an object with its children and components; references inside the clone
		/// point at the clone. Given a component, returns the clone's matching component.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(src, map);
			clone.name = src.name + "(Clone)";
			clone.transform.position = position ?? src.transform.position;
			clone.transform.rotation = rotation ?? src.transform.rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						if (t != typeof(MonoBehaviour)) // its started flag stays fresh
							foreach (var f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
								f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			if (!building && clone.activeInHierarchy)
				foreach (var pair in map.ToList()) if (pair.Value is MonoBehaviour mb) Awake(mb);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				n.name = go.name;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.children.Where(t => !t.destroyed).ToList())
			{
				var cc = CloneTree(ch.gameObject, map);
				cc.transform.parentT = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out var m)) return m;
			if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return v;
		}
	}

	public static class Time
	{
		/// <summary>The fixed frame step, in seconds before scaling.</summary>
		public const float Step = 0.02f;
		public static float timeScale = 1;
		public static float time, deltaTime;
		internal static float levelStart;
		public static float timeSinceLevelLoad => time - levelStart;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> held = new Dictionary<string, float>(), prev = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		/// <summary>Holds an axis or button at a value; 0 releases it.</summary>
		public static void SetAxis(string name, float value) => held[name] = value;
		public static float GetAxis(string name) => held.TryGetValue(name, out var v) ? v : 0;
		/// <summary>
		/// Neither axis call smooths here: both give the held value at once, unlike Unity, where
		/// GetAxis eases toward the input and only GetAxisRaw is immediate.
		/// </summary>
		public static float GetAxisRaw(string name) => GetAxis(name);
		static float Prev(string name) => prev.TryGetValue(name, out var v) ? v : 0;
		public static bool GetButtonDown(string name) => GetAxis(name) != 0 && Prev(name) == 0;
		public static bool GetButtonUp(string name) => GetAxis(name) == 0 && Prev(name) != 0;
		public static bool anyKey => held.Values.Any(v => v != 0);
		internal static void EndFrame() { prev.Clear(); foreach (var p in held) prev[p.Key] = p.Value; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that the example may set, unlike Unity, where width and height
		/// are read-only and report the real window size.
		/// </summary>
		public static int width = 600, height = 450;
	}

	public enum RuntimePlatform { WindowsPlayer, OSXWebPlayer, WindowsWebPlayer }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static RuntimePlatform platform => Engine.WebPage != null ? RuntimePlatform.WindowsWebPlayer : RuntimePlatform.WindowsPlayer;
		public static string absoluteURL => Engine.WebPage ?? "";
		/// <summary>Switches at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>
		/// This only logs the address, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);
		public static void ExternalEval(string script) => Engine.Print("ExternalEval: " + script);
		/// <summary>
		/// ExternalEval and ExternalCall only log here, unlike Unity's web player, which runs the
		/// script or function in the page.
		/// </summary>
		public static void ExternalCall(string function, params object[] args) => Engine.Print("ExternalCall: " + function + "(" + string.Join(", ", args) + ")");
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The prefs live in memory only and Engine.Reset clears them, unlike Unity, which saves
		/// them between runs.
		/// </summary>
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static IEnumerable<KeyValuePair<string, object>> All => values;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public enum QualityLevel { Fastest, Good, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
}
