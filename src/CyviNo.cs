using UnityEngine;

namespace CyviNo
{
	#region Singleton

	/// <summary>
	/// The one T, made on its own GameObject under Game.Instance.MiscRoot.
	/// </summary>
	public class Singleton<T> where T : MonoBehaviour, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					var go = new GameObject("__" + typeof(T).Name);
					go.transform.parent = Game.Instance.MiscRoot;
					_instance = go.AddComponent<T>();
				}
				return _instance;
			}
		}
	}

	#endregion

	#region Debug

	public static class Debuger
	{
		public static bool EnableLog;

		public static void Log(object message)
		{
			if (EnableLog)
				Debug.Log(message);
		}
	}

	public static class DebugUtils
	{
		/// <summary>
		/// Logs the message as an error when the condition is false, and goes on.
		/// </summary>
		public static void Assert(bool condition, string message)
		{
			if (!condition)
				Debug.LogError(message);
		}
	}

	#endregion

	#region PlayerPrefsExtension

	public static class PlayerPrefsExtension
	{
		public static bool GetBool(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}

	#endregion
}
