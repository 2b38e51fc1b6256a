/*
 * Checks VideoRecorder, reached through Singleton, against Everyplay. It covers the On preference,
 * the switch in VideoRecordView, pausing on focus loss, and the guards when the recorder is off or
 * unsupported. Everyplay keeps its state in static fields, so a test sees whatever earlier calls
 * left.
 */
using CyviNo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoRecordTests
{
	/// <summary>
	/// An operating system string that the recorder treats as unsupported, as the last test
	/// asserts.
	/// </summary>
	private const string Android5 = "Android OS 5.1.1 / API-22";

	public VideoRecordTests()
	{
		Program.StartGame();
	}

	private static VideoRecorder Recorder
	{
		get { return Singleton<VideoRecorder>.Instance; }
	}

	/// <summary>
	/// A view laid as its prefab is, after a frame.
	/// </summary>
	private static SwithButtonView LayView()
	{
		var view = new GameObject("VideoRecordView");
		var child = new GameObject("Switch");
		child.transform.parent = view.transform;
		child.AddComponent<SwithButtonView>();
		child.AddComponent<Button>();
		view.AddComponent<VideoRecordView>();
		// Start runs only in Engine.Frame, so the switch is read after one frame.
		Engine.Frame();
		return child.GetComponent<SwithButtonView>();
	}

	[Fact]
	public void TheSwitchShowsAndStoresThePreference()
	{
		// On is set before the view is laid, so the switch's starting IsOn shows the stored
		// preference.
		Recorder.On = true;
		var switchButton = LayView();
		Assert.True(switchButton.IsOn);

		switchButton.OnClick();
		Assert.False(Recorder.On);
		switchButton.OnClick();
		Assert.True(Recorder.On);
	}

	[Fact]
	public void WhileOnRecordingReachesTheServiceWithTheWinMetadata()
	{
		Recorder.On = true;

		Recorder.StartRecording();
		Assert.True(Everyplay.IsRecording());
		// Losing focus pauses the recording and regaining it resumes.
		Engine.Send("OnApplicationFocus", false);
		Assert.True(Everyplay.IsPaused());
		Engine.Send("OnApplicationFocus", true);
		Assert.False(Everyplay.IsPaused());
		Recorder.StopRecording(500UL);
		Assert.False(Everyplay.IsRecording());
		// The win amount reaches the metadata under "win" as the ulong that was passed.
		Assert.Equal(500UL, Everyplay.Metadata["win"]);

		// Everyplay only logs these two calls, so the log proves they got through.
		var log = Captured.Log(() => { Recorder.PlayLastRecording(); Recorder.ShowSharingModal(); });
		Assert.Contains("playing the last recording", log);
		Assert.Contains("sharing modal", log);
	}

	[Fact]
	public void UnsupportedOrOffKeepsTheServiceUntouched()
	{
		Recorder.On = true;
		Recorder.StartRecording();
		Recorder.On = false;
		Recorder.StopRecording();
		Recorder.StopRecording(1UL);
		// With On false, StopRecording reaches Everyplay neither with nor without a win, so the
		// recording started above still runs.
		Assert.True(Everyplay.IsRecording());
		Assert.DoesNotContain("playing", Captured.Log(Recorder.PlayLastRecording));

		Recorder.On = true;
		// Stops that recording, so later tests start with Everyplay not recording.
		Recorder.StopRecording();
		var system = SystemInfo.operatingSystem;
		// operatingSystem is a plain static field here, so it is swapped and then restored in
		// finally. With the unsupported value, On reads false even though it was set true.
		SystemInfo.operatingSystem = Android5;
		try
		{
			Assert.False(Recorder.IsSupported);
			Assert.False(Recorder.On);
			var switchButton = LayView();
			Assert.False(switchButton.IsOn);
			Assert.False(switchButton.GetComponent<Button>().interactable);
		}
		finally
		{
			SystemInfo.operatingSystem = system;
		}
	}
}
