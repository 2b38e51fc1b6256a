// Stand-in for the Unity engine: a plain scene of GameObjects and components, run frame by frame
// by Engine (the host's part), with only the members that the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	#region Object

	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			Engine._objects.Remove(go);
			foreach (var child in go.transform._children)
			{
				Destroy(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.LiveComponents().OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			_components.Add(transform);
			Engine._objects.Add(this);
		}

		/// <summary>
		/// Joins the component and runs its Awake at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			_components.Add(component);
			Engine.Call(component, "Awake", null);
			return component;
		}

		public T GetComponent<T>()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine._objects.FirstOrDefault(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The object itself first, then its children.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in transform._children)
			{
				if (found != null)
					break;
				found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();

		private Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				_parent._children.Add(this);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }

		public void Play()
		{
			isPaused = false;
		}

		public void Pause()
		{
			isPaused = true;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	#endregion

	#region engine services

	public static class Application
	{
		public static bool runInBackground;

		public static int targetFrameRate;

		public static bool quitRequested;

		public static string loadedLevelName;

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Engine.Send("OnLevelWasLoaded", 0);
		}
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
		private static readonly HashSet<KeyCode> _released = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode key)
		{
			return _released.Contains(key);
		}

		/// <summary>
		/// For the host: the key reads as released during the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key)
		{
			_released.Add(key);
		}

		internal static void ClearReleased()
		{
			_released.Clear();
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
			Console.Error.WriteLine(message);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem = Environment.OSVersion.ToString();
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return _ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_ints[key] = value;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/path.json beside the program; null when there is no such file.
		/// </summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
				return null;
			return new T { name = path, text = File.ReadAllText(file) };
		}
	}

	#endregion

	#region host

	/// <summary>
	/// The host's part: runs frames and sends messages to the live components.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();

		private static readonly HashSet<Component> _started = new HashSet<Component>();

		/// <summary>
		/// Start once for each component not yet started, then Update for every live one.
		/// </summary>
		public static void Frame()
		{
			foreach (var component in LiveComponents())
			{
				if (IsLive(component) && _started.Add(component))
					Call(component, "Start", null);
			}
			foreach (var component in LiveComponents())
			{
				if (IsLive(component))
					Call(component, "Update", null);
			}
			Input.ClearReleased();
		}

		/// <summary>
		/// Calls that method, private ones included, on every live component that has it.
		/// </summary>
		public static void Send(string message, object value = null)
		{
			foreach (var component in LiveComponents())
			{
				Call(component, message, value);
			}
		}

		internal static List<Component> LiveComponents()
		{
			return _objects.SelectMany(go => go._components).ToList();
		}

		private static bool IsLive(Component component)
		{
			return _objects.Contains(component.gameObject);
		}

		internal static void Call(Component component, string message, object value)
		{
			var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	#endregion
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}
