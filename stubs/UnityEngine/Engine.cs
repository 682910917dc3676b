// Stand-in for the Unity engine's player loop: the frame loop, coroutines, end-of-frame destroys,
// scene loading, quit and pause, and a reset between tests. The player (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame lasts this fixed time, scaled by Time.timeScale, unlike Unity's frames, whose
		/// length varies with the machine.
		/// </summary>
		internal const float frameTime = 0.05f;
		public static readonly List<string> log = new List<string>();
		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;
		public static string loadedScene = "";

		public static void Write(string line) { log.Add(line); }
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// An answer from outside the game (a store, say) that arrives on the next frame.
		internal static void Later(Action answer) { later.Add(answer); }
		static readonly List<Action> later = new List<Action>();

		internal static void Register(GameObject go) { objects.Add(go); }
		public static List<GameObject> Objects() { objects.RemoveAll(o => o.destroyed); return new List<GameObject>(objects); }
		public static GameObject Find(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in Objects())
				if (go.name == name)
				{
					// An inactive match is returned when no active object has the name, unlike
					// Unity's GameObject.Find, which returns only active objects.
					if (go.activeInHierarchy) return go;
					inactive = inactive ?? go;
				}
			return inactive;
		}


		// Calls a message such as "Start" on a behaviour, private or public, as Unity does.
		internal static void Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			// As in Unity, a message's parameter may be left out.
			if (m == null && args.Length > 0) m = FindMethod(b.GetType(), message, 0);
			if (m == null) return;
			object result = Invoke(m, b, m.GetParameters().Length == 0 ? null : args);
			if (result is IEnumerator routine && b.gameObject.activeInHierarchy) b.StartCoroutine(routine);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
			catch (ArgumentException e) { Report(e); return null; }
		}
		internal static void Report(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The method of that name and parameter count, searched up through the base classes (private ones too).
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[(type, name, parameters)] = found;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || c.destroyed) continue;
				if (nowActive) Wake(b);
				else
				{
					foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
					if (b.isEnabled && b.awoken) Call(b, "OnDisable");
				}
				if (go.activeInHierarchy != nowActive) return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b && b.isEnabled && !b.destroyed) list.Add(b);
			return list;
		}

		static void Each(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (!b.destroyed && b.isActiveAndEnabled) Call(b, message);
		}

		internal static void Step()
		{
			Input.NextFrame();
			List<Action> due = new List<Action>(later);
			later.Clear();
			foreach (Action answer in due)
				try { answer(); }
				catch (Exception e) { Report(e); }
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			list.RemoveAll(b => !b.started);
			// FixedUpdate runs exactly once each frame, just before Update, unlike Unity, which
			// runs it on its own fixed timestep, zero or more times a frame.
			Each(list, "FixedUpdate");
			Each(list, "Update");
			foreach (Coroutine co in coroutines.ToArray()) co.Tick();
			coroutines.RemoveAll(co => co.done);
			Each(list, "LateUpdate");
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += frameTime) Step();
		}

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		internal static void QueueDestroy(Object obj) { if ((object)obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.isActiveAndEnabled && b.awoken) Call(b, "OnDisable");
					if (b.awoken) Call(b, "OnDestroy");
					foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy) { go.SetActive(false); }
			DestroyTree(go);
			go.transform.SetParent(null);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		internal static void RequestLoad(string scene) { pendingScene = scene; }

		// Unloads every object but those kept by DontDestroyOnLoad, then builds the scene.
		public static void LoadScene(string scene)
		{
			if (!scenes.ContainsKey(scene))
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			loadedScene = scene;
			scenes[scene]();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", paused);
		}

		public static void Reset()
		{
			foreach (GameObject go in Objects()) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			later.Clear();
			log.Clear();
			pendingScene = null;
			loadedScene = "";
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			PlayerPrefs.path = null;
			Random.rng = new System.Random(1);
			Input.Clear();
			Advertisements.Advertisement.initialized = false;
			EasyTouch.Reset();
			Prime31.ChartboostAndroid.Reset();
			GoogleBillingManager.Reset();
			com.amazon.device.iap.cpt.AmazonIapV2Impl.Reset();
			Screen.width = 1280;
			Screen.height = 720;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		float resumeAt;
		object waitOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Advance()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (!more) { done = true; return; }
			// Only WaitForSeconds makes the routine wait here; any other yielded value, a
			// Coroutine or an AsyncOperation included, lets it go on at its next Tick, whereas
			// Unity waits for a yielded Coroutine or AsyncOperation to finish.
			waitOn = routine.Current;
			if (waitOn is WaitForSeconds w) resumeAt = Time.time + w.seconds;
		}

		internal void Tick()
		{
			if (done) return;
			if (waitOn is WaitForSeconds && Time.time < resumeAt - 0.0001f) return;
			Advance();
		}
	}

	/// <summary>
	/// Carries no isDone or progress, unlike Unity's AsyncOperation; the requested scene still
	/// loads at the end of the current frame.
	/// </summary>
	public class AsyncOperation : YieldInstruction { }

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message + ""); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Only logs the address in this stub; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestLoad(name);
			return new AsyncOperation();
		}
	}

	// Kept in memory; the player loads and saves them from a text file (one "type<TAB>key<TAB>value" a line).
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string path;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		internal static void DeleteAll() { values.Clear(); }

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!System.IO.File.Exists(file)) return;
			foreach (string line in System.IO.File.ReadAllLines(file))
			{
				string[] part = line.Split('\t');
				if (part.Length < 3) continue;
				if (part[0] == "int") values[part[1]] = int.Parse(part[2]);
				else if (part[0] == "float") values[part[1]] = float.Parse(part[2], System.Globalization.CultureInfo.InvariantCulture);
				else values[part[1]] = part[2];
			}
		}

		public static void Save()
		{
			// Nothing is written until Load has set a path, unlike Unity's PlayerPrefs, which
			// always save to their own storage.
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				lines.Add(type + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
			}
			System.IO.File.WriteAllLines(path, lines);
		}
	}
}
