using System;
using System.Collections;
using UnityEngine;

#region Clock

public class Clock
{
	private long _timeDiff;

	/// <summary>
	/// Keeps the difference between the server time and the local time, in seconds.
	/// </summary>
	public void SyncTimeDiff(long serverTime)
	{
		_timeDiff = serverTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}

#endregion

#region Preload

public static class Preload
{
	private static Action<long> _listeners = (t) => { };

	public static void AddListener(Action<long> listener)
	{
		_listeners += listener;
	}

	/// <summary>
	/// Hands the server time of a finished preload to every listener.
	/// </summary>
	public static void OnPreloaded(long serverTime)
	{
		_listeners(serverTime);
	}
}

#endregion

#region SceneManager

public class SceneManager : MonoBehaviour
{
	public void LoadScene(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}

#endregion

#region SlotMachine

public class SlotMachine : MonoBehaviour
{
	public static Action OnBonusGameStarted = () => { };

	public static Action OnBonusGameExited = () => { };
}

#endregion

#region ParticleManager

public static class ParticleManager
{
	/// <summary>
	/// Pauses every ParticleSystem in the scene when false, plays them when true.
	/// </summary>
	public static void SetParticlesActive(bool isActive)
	{
		foreach (var particles in UnityEngine.Object.FindObjectsOfType<ParticleSystem>())
		{
			if (isActive)
				particles.Play();
			else
				particles.Pause();
		}
	}
}

#endregion

#region TouchBlocker

public enum TouchBlockerRootType
{
	Dialog,
	UI
}

public class TouchBlockerController : MonoBehaviour
{
	public TouchBlockerRootType RootType;
}

#endregion

#region AppData

public static class AppData
{
	public static class User
	{
		/// <summary>
		/// Sends the receipt to the game server and calls back with the purchase only when the
		/// server accepts it.
		/// </summary>
		public static void PurcaseVlidate(Hashtable receipt, Action<object> callback, object purchase)
		{
			if (GameServer.ValidatePurchase(receipt))
				callback(purchase);
		}
	}
}

#endregion

#region empty managers

public class ExceptionHandler
{
}

public class UUIDHelper
{
}

public class TextCenter
{
}

public class AssetManager : MonoBehaviour
{
}

public class InputTouchHandler : MonoBehaviour
{
}

public class SFXController : MonoBehaviour
{
}

public class MusicController : MonoBehaviour
{
}

#endregion
