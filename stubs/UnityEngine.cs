// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the game scripts call,
// plus Engine, the small frame loop through which the host (example/) and the tests run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		// Puts a copy of the prefab (its name and tag; the prefabs here are blank) into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = (GameObject)original;
			// Only the name and tag are copied, unlike Unity, which also clones the original's
			// components and children.
			var copy = new GameObject(o.name + "(Clone)") { tag = o.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// A component passed here throws an InvalidCastException, unlike Unity, which destroys
		/// just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf = true;
		internal readonly List<Component> components = new();

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (parent == null) Engine.roots.Add(this);
			else (transform.parent = parent.transform).children.Add(transform);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		public static GameObject Find(string name) => Engine.Active().Find(g => g.name == name);

		public static GameObject FindWithTag(string tag) => Engine.Active().Find(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1, 1, 1), localPosition, position;
		public Quaternion rotation;
		public Transform parent;
		public readonly List<Transform> children = new();

		// Finds inactive children too.
		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
		/// <summary>
		/// Both match only a direct child's exact name, unlike Unity, which reads a name containing
		/// slashes as a path.
		/// </summary>
		public Transform FindChild(string name) => Find(name);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			Engine.Step(c);
			return c;
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Animator : Behaviour { }

	public class Sprite : Object { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float at;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion { }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts exactly 1/60 of a second times timeScale, unlike Unity, where
		/// deltaTime is the measured frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) => Engine.next = index;
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.over = true;
		}
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	// The host's entry: scene builders, loading, frames at 60 a second, collisions and keys.
	public static class Engine
	{
		public static readonly Dictionary<int, Action> scenes = new();
		public static List<GameObject> roots = new();
		public static bool over;
		internal static readonly List<Coroutine> routines = new();
		internal static readonly List<(GameObject obj, float at)> destroys = new();
		internal static readonly HashSet<KeyCode> keys = new();
		internal static float now;
		internal static int next = -1;
		static bool loaded;

		public static void Reset()
		{
			PlayerPrefs.prefs.Clear();
			over = false;
			next = -1;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		// Drops the old scene, builds scene n and wakes what is active in it.
		public static void Load(int n)
		{
			roots = new();
			routines.Clear();
			destroys.Clear();
			loaded = false;
			scenes[n]();
			Application.loadedLevel = n;
			loaded = true;
			foreach (var g in roots.ToArray()) Wake(g);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void Frame()
		{
			now += Time.deltaTime;
			var scripts = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			// Start is sent even to a disabled script, unlike Unity, which calls it only once the
			// script is enabled.
			foreach (var m in scripts)
				if (!m.started) { m.started = true; Send(m, "Start"); }
			foreach (var m in scripts)
				if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "Update");
			foreach (var c in routines.ToArray())
				if (!c.owner.gameObject.activeInHierarchy) routines.Remove(c);
				else if (now >= c.at) Step(c);
			foreach (var d in destroys.ToArray())
				if (now >= d.at) { destroys.Remove(d); Remove(d.obj); }
			keys.Clear();
			if (next < 0) return;
			int n = next;
			next = -1;
			Load(n);
		}

		// Calls OnCollisionEnter on the scripts of both objects, each with the other.
		public static void Collide(GameObject a, GameObject b)
		{
			foreach (var c in a.components.ToArray()) if (c is MonoBehaviour m) Send(m, "OnCollisionEnter", new Collision { gameObject = b });
			foreach (var c in b.components.ToArray()) if (c is MonoBehaviour m) Send(m, "OnCollisionEnter", new Collision { gameObject = a });
		}

		// The key is down for one frame.
		public static void Press(KeyCode key)
		{
			keys.Add(key);
			Frame();
		}

		public static List<GameObject> Active()
		{
			var all = new List<GameObject>();
			void Walk(GameObject g)
			{
				if (!g.activeSelf || g.destroyed) return;
				all.Add(g);
				foreach (var c in g.transform.children) Walk(c.gameObject);
			}
			foreach (var g in roots) Walk(g);
			return all;
		}

		// Awake runs once, when an object is first active in a loaded scene.
		internal static void Wake(GameObject g)
		{
			if (!loaded || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.awake) { m.awake = true; Send(m, "Awake"); }
			foreach (var c in g.transform.children.ToArray()) Wake(c.gameObject);
		}

		internal static void Step(Coroutine c)
		{
			if (c.routine.MoveNext()) c.at = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			else routines.Remove(c);
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			if (g.transform.parent == null) roots.Remove(g);
			else g.transform.parent.children.Remove(g.transform);
		}

		static void Send(MonoBehaviour m, string message, params object[] args) =>
			m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
