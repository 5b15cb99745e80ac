// Stand-in for the Unity engine: objects, behaviours, frames, coroutines, scenes and PlayerPrefs.
// It draws nothing; what a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes, launches, frames and a player's input.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Stopwatch clock = Stopwatch.StartNew ();
		static string pendingLevel;
		internal static List<Object> destroyAtFrameEnd = new List<Object> ();
		internal static event Action launching;

		internal static double realTime { get { return clock.Elapsed.TotalSeconds; } }

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		/// <summary>
		/// Starts the game as a new launch: nothing of the last one is left but the saved PlayerPrefs.
		/// </summary>
		public static void Launch (string firstScene)
		{
			foreach (GameObject o in objects)
				o.gone ();
			objects.Clear ();
			behaviours.Clear ();
			routines.Clear ();
			destroyAtFrameEnd.Clear ();
			clock.Restart ();
			Time.time = 0;
			Time.frameCount = 0;
			PlayerPrefs.Load ();
			if (launching != null)
				launching ();
			scenes [firstScene] ();
		}

		internal static void LoadLevel (string name)
		{
			pendingLevel = name;
		}

		/// <summary>
		/// Runs one frame, about a sixtieth of a second after the last one.
		/// </summary>
		public static void Frame ()
		{
			double next = (Time.frameCount + 1) / 60.0;
			while (realTime < next)
				System.Threading.Thread.Sleep (1);
			Time.time = (float)realTime;
			Time.frameCount++;
			each (b => {
				if (!b.started) {
					b.started = true;
					b.Call ("Start", null);
				}
			});
			each (b => b.Call ("Update", null));
			foreach (Animator a in objects.SelectMany (o => o.components).OfType<Animator> ().ToArray ())
				a.Tick ();
			each (b => b.RunInvokes ());
			foreach (Routine r in routines.ToArray ()) {
				if ((r.owner is null || r.owner.gameObject.activeSelf) && r.wakeAt <= Time.time)
					Step (r);
			}
			each (b => b.Call ("OnGUI", null));
			Input.Clear ();
			foreach (Object o in destroyAtFrameEnd.ToArray ())
				Object.DestroyNow (o);
			destroyAtFrameEnd.Clear ();
			if (pendingLevel != null) {
				foreach (GameObject o in objects.Where (o => !o.kept).ToArray ())
					Object.DestroyNow (o);
				string level = pendingLevel;
				pendingLevel = null;
				scenes [level] ();
			}
		}

		public static void Run (float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end)
				Frame ();
		}

		/// <summary>
		/// Quits as the engine does: every object is destroyed, its OnDestroy runs, and PlayerPrefs are saved.
		/// </summary>
		public static void Quit ()
		{
			foreach (GameObject o in objects.ToArray ())
				Object.DestroyNow (o);
			PlayerPrefs.Save ();
		}

		public static GameObject Find (string name)
		{
			return objects.FirstOrDefault (o => o.name == name);
		}

		/// <summary>
		/// What a UI button does: calls that public method on the scene's scripts.
		/// </summary>
		public static void Click (string methodName)
		{
			each (b => {
				if (b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public) != null)
					b.Call (methodName, null);
			});
		}

		/// <summary>
		/// Runs a coroutine up to its first yield; owner is null for a plug-in's own work.
		/// </summary>
		internal static void StartRoutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, steps = routine };
			routines.Add (r);
			Step (r);
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wakeAt;
		}

		static void Step (Routine routine)
		{
			bool more;
			try {
				more = routine.steps.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			}
			if (!more) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			// A step never runs twice in one frame: yield return null resumes on the next one.
			routine.wakeAt = Time.time + (wait != null ? wait.seconds : 0) + 1e-4f;
		}

		/// <summary>
		/// Runs on each behaviour in the order they were added, while it is enabled and active.
		/// </summary>
		static void each (Action<MonoBehaviour> run)
		{
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (b.enabled && b.gameObject.activeSelf && !b.gameObject.destroyed)
					run (b);
			}
		}

		internal static void Print (string line)
		{
			Console.WriteLine (Time.time.ToString ("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + line);
		}

		internal static void Forget (GameObject o)
		{
			objects.Remove (o);
			behaviours.RemoveAll (b => b.gameObject == o);
			routines.RemoveAll (r => r.owner is object && r.owner.gameObject == o);
		}
	}

	public class Object
	{
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		/// <summary>
		/// As in the engine, the object is destroyed at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (!(obj is null))
				Engine.destroyAtFrameEnd.Add (obj);
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject o = obj as GameObject;
			if (o is object) {
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ())
					b.Call ("OnDestroy", null);
				Engine.Forget (o);
				o.gone ();
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		internal void gone ()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value)
		{
			if (value != active)
				Engine.Print (name + (value ? " shown" : " hidden"));
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Engine.behaviours.Add (b);
				b.Call ("Awake", null);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeSelf);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// Objects here have no children, so this looks on the object itself.
		/// </summary>
		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// Calls the method of that name, private or public, on each behaviour of the object, with
		/// the value or with none, as the method takes it.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value != isEnabled && !(this is MonoBehaviour))
					Engine.Print (name + " " + GetType ().Name + (value ? " enabled" : " disabled"));
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		List<Repeat> invokes = new List<Repeat> ();

		class Repeat
		{
			public string method;
			public float next, rate;
		}

		internal void Call (string methodName, object value)
		{
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
			return null;
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Repeat { method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			invokes.Clear ();
		}

		internal void RunInvokes ()
		{
			foreach (Repeat r in invokes.ToArray ()) {
				if (r.next <= Time.time) {
					r.next += r.rate;
					Call (r.method, null);
				}
			}
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel (string name)
		{
			Engine.LoadLevel (name);
		}

		public static void OpenURL (string url)
		{
			Engine.Print ("opens " + url);
		}
	}

	public static class WWW
	{
		public static string EscapeURL (string s)
		{
			return System.Net.WebUtility.UrlEncode (s);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Print ("log: " + message);
		}

		public static void LogException (Exception e)
		{
			Engine.Print ("exception: " + e);
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to the file that PLAYERPREFS_FILE names, read back at launch.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		static string path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		internal static void Load ()
		{
			values.Clear ();
			if (!File.Exists (path))
				return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] f = line.Split ('\t');
				values [f [0]] = f [1] == "int" ? (object)int.Parse (f [2]) : float.Parse (f [2], System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public static void Save ()
		{
			File.WriteAllLines (path, values.Select (v => v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString (v.Value, System.Globalization.CultureInfo.InvariantCulture)));
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			object v;
			return values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}
	}
}
