// Stand-in for Unity's player loop, physics, input, time, prefs and levels: only what ShootEm's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static string[] scenes;
		public static Action<string> build;
		/// <summary>
		/// Time.time and realtimeSinceStartup advance by this fixed step each frame, unlike Unity,
		/// which measures elapsed real time.
		/// </summary>
		public static float frameTime = 1 / 30f;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static int frameCount;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		// One frame: level load, Start, physics, Update, coroutines, LateUpdate, OnGUI, then the destroyed objects go.
		public static void Frame()
		{
			frameCount++;
			Time.time += frameTime * Time.timeScale;
			Time.realtimeSinceStartup += frameTime;
			if (Application.pending != null) {
				Load(Application.pending);
			}
			foreach (MonoBehaviour m in Behaviours()) {
				if (!m.started) {
					m.started = true;
					GameObject.Call(m, "Start", null);
				}
			}
			Physics.Step(frameTime * Time.timeScale);
			Call("Update");
			foreach (Routine r in routines.ToArray()) {
				if (frameCount >= r.frame && Time.time >= r.until) {
					routines.Remove(r);
					Resume(r);
				}
			}
			Call("LateUpdate");
			GUI.Clear();
			Call("OnGUI");
			objects.RemoveAll(doomed.Contains);
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			doomed.Clear();
			Input.mouseDown = Input.mouseUp = Input.escape = Input.escapeUp = false;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components) {
					if (c is MonoBehaviour m) {
						all.Add(m);
					}
				}
			}
			return all;
		}

		static void Call(string methodName)
		{
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.started) {
					GameObject.Call(m, methodName, null);
				}
			}
		}

		// Runs the coroutine to its next yield and books when it goes on.
		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext()) {
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.until = wait != null ? Time.time + wait.seconds : 0;
			routines.Add(r);
		}

		static void Load(string scene)
		{
			Application.pending = null;
			objects.Clear();
			routines.Clear();
			Physics.contacts.Clear();
			Application.loadedLevelName = scene;
			build(scene);
			foreach (GameObject o in objects.ToArray()) {
				o.SendMessage("Awake");
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		// Bodies move by their velocity; a body that comes to overlap a collider without a body gets OnTriggerEnter on both sides.
		internal static void Step(float dt)
		{
			List<Collider> bodies = new List<Collider>();
			List<Collider> triggers = new List<Collider>();
			foreach (GameObject o in Engine.objects.ToArray()) {
				Collider c = o.GetComponent<Collider>();
				if (o.rigidbody != null) {
					o.transform.position = o.transform.position + o.rigidbody.velocity * dt;
				}
				if (c != null) {
					(o.rigidbody != null ? bodies : triggers).Add(c);
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in bodies) {
				foreach (Collider trigger in triggers) {
					Vector3 d = body.transform.position - trigger.transform.position;
					Vector3 h = body.halfSize + trigger.halfSize;
					// A collider counts as a trigger just by lacking a rigidbody, and overlaps
					// never stop movement, unlike Unity, which needs isTrigger and pushes solid
					// colliders apart.
					if (Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z && now.Add((body, trigger)) && !contacts.Contains((body, trigger))) {
						trigger.SendMessage("OnTriggerEnter", body);
						body.SendMessage("OnTriggerEnter", trigger);
					}
				}
			}
			contacts = now;
		}

		// The nearest collider whose box the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = distance;
			foreach (GameObject o in Engine.objects.ToArray()) {
				Collider c = o.GetComponent<Collider>();
				if (c == null) {
					continue;
				}
				float enter = 0, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					float origin = ray.origin[axis] - c.transform.position[axis], direction = ray.direction[axis], half = c.halfSize[axis];
					if (direction == 0) {
						if (Math.Abs(origin) > half) {
							exit = -1;
						}
						continue;
					}
					float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				// Distance is counted in multiples of the direction's length, and a ray that
				// starts inside a box hits it at 0, unlike Unity, which measures in world units
				// and skips colliders the ray starts in.
				if (enter <= exit && enter < nearest) {
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode
	{
		Escape
	}

	// The example host sets the mouse and Escape for a frame; Engine.Frame clears them after it.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp, escape, escapeUp;

		public static bool GetButtonDown(string button)
		{
			// Any button name gives the mouse state, unlike Unity, which reads the named input
			// button.
			return mouseDown;
		}

		public static bool GetButtonUp(string button)
		{
			return mouseUp;
		}

		public static bool GetKey(KeyCode key)
		{
			return escape;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return escapeUp;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool quit;
		internal static string pending;

		public static void LoadLevel(int index)
		{
			pending = Engine.scenes[index];
		}

		public static void LoadLevel(string name)
		{
			pending = Array.Find(Engine.scenes, s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
		}

		public static void Quit()
		{
			// Only prints and sets a flag for the host, unlike Unity, which closes the player.
			Console.WriteLine("quit");
			quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and lost when the process ends, unlike Unity, which saves prefs
		/// between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}
}
