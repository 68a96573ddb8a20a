// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which no registry serves: only the
// members the game's scripts call, written from those calls, and Engine, the stand-in's own entry
// that the start and the tests use to register scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static float time;
		internal static int frame;

		/// <summary>
		/// Set by Application.Quit; the start stops reading commands.
		/// </summary>
		public static bool Quit;

		public static IEnumerable<GameObject> Objects { get { return scene; } }

		public static IEnumerable<MonoBehaviour> Scripts { get { return behaviours; } }

		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values; } }

		public static void Register(string sceneName, Action build)
		{
			builders[sceneName] = build;
		}

		/// <summary>
		/// The first component of that type in the loaded scene, or null.
		/// </summary>
		public static Component Find(Type type)
		{
			return scene.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Holds the key down for the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		public static void Frame(float step)
		{
			frame++;
			AsyncOperation[] loading = loads.ToArray();
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour || !behaviour.gameObject.activeInHierarchy)
					continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
				behaviour.Send("Update");
			}
			foreach (Pending pending in invokes.ToArray())
			{
				if (pending.due <= time && pending.frame < frame && invokes.Remove(pending))
					pending.target.Send(pending.method);
			}
			foreach (AsyncOperation operation in loading)
				operation.Step();
			time += step * Time.timeScale;
			keys.Clear();
		}

		/// <summary>
		/// A new run of the game: no scene, no saved prefs, time at its start.
		/// </summary>
		public static void Reset()
		{
			Clear();
			loads.Clear();
			keys.Clear();
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = null;
			Time.timeScale = 1f;
			time = 0;
			Quit = false;
		}

		internal static void Clear()
		{
			foreach (GameObject go in scene)
				go.destroyed = true;
			scene.Clear();
			behaviours.Clear();
			invokes.Clear();
		}

		/// <summary>
		/// Runs a script's code; what it throws is printed and the frame goes on, as in Unity.
		/// </summary>
		public static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public int frame;
		}
	}

	public class Object
	{
		public string name;

		internal virtual bool alive { get { return true; } }

		public static implicit operator bool(Object obj)
		{
			return obj != null && obj.alive;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity copies the original with all its components and children; this stub makes an
			// empty object named with "(Clone)", sets only its position and ignores the rotation.
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool self = true;

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		internal override bool alive { get { return !destroyed; } }

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (activeInHierarchy != was)
				Notify(value);
		}

		/// <summary>
		/// Sends OnEnable (and Awake the first time) or OnDisable to this object and its active children.
		/// </summary>
		void Notify(bool enabled)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				if (enabled)
					behaviour.Enable();
				else
					behaviour.Send("OnDisable");
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.self)
					child.gameObject.Notify(enabled);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				Engine.behaviours.Add(behaviour);
				if (activeInHierarchy)
					behaviour.Enable();
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool alive { get { return gameObject.alive; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This stub also searches inactive children, while Unity's form without arguments skips
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				found = found ?? child.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
			}
		}

		/// <summary>
		/// Angles simply add up here, with no wrap at 360, while Unity rotates in local space and
		/// reports eulerAngles within 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		bool awoken;
		internal bool started;

		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		/// <summary>
		/// Calls the script's method of that name, whatever its access, as Unity's messages do.
		/// </summary>
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				Engine.Run(() => method.Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.time + time, frame = Engine.frame });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(pending => pending.target == this && pending.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			// The first Camera on any object is taken here; Unity takes the first enabled camera
			// tagged MainCamera.
			get { return Engine.scene.Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null); }
		}
	}

	public class Animation : Component
	{
		/// <summary>
		/// The clip that plays, null when none does.
		/// </summary>
		public string clip;

		public void Play(string animation)
		{
			Set(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Set(animation);
		}

		public void Stop()
		{
			Set(null);
		}

		void Set(string animation)
		{
			clip = animation;
			Console.WriteLine("Animation on " + gameObject.name + ": " + (clip ?? "none"));
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string sceneName;
		int steps;

		internal void Step()
		{
			// A load always takes ten frames here, with progress rising by 0.1 each, while in
			// Unity its length depends on the scene being loaded.
			progress = ++steps / 10f;
			if (steps < 10)
				return;
			Engine.loads.Remove(this);
			Application.LoadLevel(sceneName);
			isDone = true;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			Action build;
			if (!Engine.builders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the build settings");
				return;
			}
			// The new scene is built at once, inside this call; Unity's LoadLevel replaces the
			// scene only when the current frame ends.
			Engine.Clear();
			loadedLevelName = name;
			build();
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation { sceneName = name };
			Engine.loads.Add(operation);
			return operation;
		}

		public static void Quit()
		{
			Engine.Quit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Screen
	{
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

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			// An unknown key name gives false here, while Unity throws an ArgumentException.
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		/// <summary>
		/// Empty here: prefs live only in memory and vanish with the process, where Unity writes
		/// them to storage.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("Sound " + clip.name + " at volume " + volume);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		float fill = 1f;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Max(0f, Math.Min(1f, value)); }
		}
	}
}
