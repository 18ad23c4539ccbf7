// Stand-in for the Unity engine's frame loop, physics, input, settings and application, with the host's side
// of them (Engine): the host builds the scenes, registers them for LoadLevel, sets the input and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject> ();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static List<string> log = new List<string> ();
		// What the last OnGUI pass drew: texts, buttons in brackets, and the fade's alpha.
		public static List<string> screen = new List<string> ();
		public static bool quit;
		internal static List<GameObject> destroying = new List<GameObject> ();
		internal static string levelToLoad;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void Log (string line) { log.Add (line); }

		// Takes an object and its children out of the running scene, to be instantiated later.
		public static Transform Prefab (GameObject prefab)
		{
			scene.Remove (prefab);
			foreach (Transform child in prefab.transform.children) Prefab (child.gameObject);
			return prefab.transform;
		}

		// Replaces the scene with the level registered under that name, an empty scene when none.
		public static void Load (string level)
		{
			scene.Clear ();
			touching.Clear ();
			if (levels.ContainsKey (level)) levels [level] ();
			Log ("Loaded " + level + ": " + string.Join (", ", scene.Where (g => g.transform.parent == null).Select (g => g.name)));
		}

		public static void Reset ()
		{
			scene.Clear (); log.Clear (); screen.Clear (); destroying.Clear (); touching.Clear ();
			Input.held.Clear (); PlayerPrefs.ints.Clear ();
			quit = false; levelToLoad = null; GUI.click = null; Time.timeScale = 1;
		}

		// One frame of 0.02 unscaled seconds: Start for new behaviours, Update, physics, OnGUI, then the destroys.
		public static void Frame ()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			foreach (MonoBehaviour b in Active<MonoBehaviour> ()) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in Active<MonoBehaviour> ()) if (b.gameObject.activeInHierarchy) Call (b, "Update");
			Step ();
			GUI.BeginPass ();
			foreach (MonoBehaviour b in Active<MonoBehaviour> ()) if (b.gameObject.activeInHierarchy) Call (b, "OnGUI");
			GUI.EndPass ();
			while (destroying.Count > 0) {
				GameObject go = destroying [0];
				destroying.RemoveAt (0);
				if (go.destroyed) continue;
				Log ("Destroy " + go.name + " at " + go.transform.position);
				Remove (go);
			}
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load (level);
			}
		}

		static void Remove (GameObject go)
		{
			go.destroyed = true;
			scene.Remove (go);
			foreach (Component c in go.components) if (c is MonoBehaviour) Call (c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray ()) if (!child.gameObject.destroyed) Remove (child.gameObject);
		}

		// Moves each body by its velocity; colliders that begin to overlap get OnCollisionEnter.
		static void Step ()
		{
			foreach (Rigidbody body in Active<Rigidbody> ()) body.transform.position += body.velocity * Time.deltaTime;
			List<SphereCollider> colliders = Active<SphereCollider> ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					SphereCollider a = colliders [i], b = colliders [j];
					float reach = a.radius + b.radius;
					if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					a.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			touching = now;
		}

		internal static List<T> Active<T> () where T : Component
		{
			return scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToList ();
		}

		// Calls the method if the behaviour has it; an exception is logged and the frame goes on, as in Unity.
		internal static void Call (Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				Log ("Exception in " + c.GetType ().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Physics
	{
		// True when the ray meets a collider within the distance, leaving out colliders that hold its origin.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (SphereCollider c in Engine.Active<SphereCollider> ()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				if (toCentre.sqrMagnitude < c.radius * c.radius) continue;
				float along = Vector3.Dot (toCentre, ray.direction);
				float miss = toCentre.sqrMagnitude - along * along;
				if (along < 0 || miss > c.radius * c.radius) continue;
				float at = along - (float)Math.Sqrt (c.radius * c.radius - miss);
				if (at <= distance && at < hit.distance) hit = new RaycastHit { distance = at, collider = c };
			}
			return hit.collider != null;
		}
	}

	public enum KeyCode { Escape }

	// The host holds a button, key (KeyCode name) or touch (Mouse0) in held.
	public static class Input
	{
		public static HashSet<string> held = new HashSet<string> ();
		public static Vector3 mousePosition;

		public static bool GetButton (string name) { return held.Contains (name); }
		public static bool GetKey (KeyCode key) { return held.Contains (key.ToString ()); }
		public static bool GetMouseButton (int button) { return held.Contains ("Mouse" + button); }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out int value) ? value : 0; }

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
			Engine.Log ("PlayerPrefs " + key + " = " + value);
		}
	}

	public enum SystemLanguage { Chinese, English, French, German, Italian, Portuguese, Russian, Spanish }

	public static class Application
	{
		// From the LANG environment variable's language, English otherwise.
		public static SystemLanguage systemLanguage {
			get {
				string lang = (Environment.GetEnvironmentVariable ("LANG") ?? "") + "__";
				switch (lang.Substring (0, 2)) {
				case "zh": return SystemLanguage.Chinese;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "it": return SystemLanguage.Italian;
				case "pt": return SystemLanguage.Portuguese;
				case "ru": return SystemLanguage.Russian;
				case "es": return SystemLanguage.Spanish;
				default: return SystemLanguage.English;
				}
			}
		}

		// The scene is replaced at the end of the frame.
		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
			Engine.Log ("LoadLevel " + name);
		}

		public static void Quit ()
		{
			if (!Engine.quit) Engine.Log ("Quit");
			Engine.quit = true;
		}
	}
}
