// Stand-in for the Everyplay video recording and sharing service: keeps the recording state and
// metadata, and says in the log what it would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event Action<bool> ReadyForRecording = delegate { };

	public static event Action RecordingStarted = delegate { };

	public static event Action RecordingStopped = delegate { };

	private static bool _recording;

	private static bool _paused;

	public static Dictionary<string, object> Metadata { get; private set; }

	public static void Initialize()
	{
		ReadyForRecording(true);
	}

	/// <summary>
	/// This always returns true, whatever the device. The real Everyplay SDK reports whether the
	/// device supports it.
	/// </summary>
	public static bool IsSupported()
	{
		return true;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static void SetLowMemoryDevice(bool lowMemoryDevice)
	{
	}

	public static void StartRecording()
	{
		_recording = true;
		RecordingStarted();
	}

	public static void StopRecording()
	{
		_recording = false;
		RecordingStopped();
	}

	public static bool IsRecording()
	{
		return _recording;
	}

	public static void PauseRecording()
	{
		_paused = true;
	}

	public static void ResumeRecording()
	{
		_paused = false;
	}

	public static bool IsPaused()
	{
		return _paused;
	}

	public static void SetMetadata(Dictionary<string, object> metadata)
	{
		Metadata = metadata;
	}

	public static void PlayLastRecording()
	{
		Debug.Log("Everyplay: playing the last recording");
	}

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay: showing the sharing modal");
	}
}
