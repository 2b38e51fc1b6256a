/*
 * Checks how the running game reacts to focus changes, the screen mask and login events. Each test
 * first calls Program.StartGame. StartTests shows that a later Game destroys its own object, so
 * Game.Instance stays the first one made. The assembly setting in Captured.cs runs tests one at a
 * time because they share static engine state.
 */
using UnityEngine;
using Xunit;

public class GameEventTests
{
	public GameEventTests()
	{
		Program.StartGame();
	}

	[Fact]
	public void FocusSetsTheFrameRateAndCallsTheListeners()
	{
		int first = 0, second = 0;
		Game.Instance.AddAppFocusListener(() => first++);
		Game.Instance.AddAppFocusListener(() => second++);

		// Losing focus drops the frame rate to 1 and calls no listener. Regaining it sets 30 and
		// calls each listener once.
		Engine.Send("OnApplicationFocus", false);
		Assert.Equal(1, Application.targetFrameRate);
		Assert.Equal(0, first + second);

		Engine.Send("OnApplicationFocus", true);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(1, first);
		Assert.Equal(1, second);
	}

	[Fact]
	public void TheScreenMaskPausesAndPlaysEveryParticleSystem()
	{
		var fire = new GameObject("fire").AddComponent<ParticleSystem>();
		var smoke = new GameObject("smoke").AddComponent<ParticleSystem>();

		// Showing the mask (true) pauses the particle systems and hiding it plays them. This is
		// the reverse sense of SetParticlesActive's argument.
		Game.Instance.ScreenMaskPop(true);
		Assert.True(fire.isPaused && smoke.isPaused);

		Game.Instance.ScreenMaskPop(false);
		Assert.False(fire.isPaused || smoke.isPaused);
	}

	[Fact]
	public void LoginAndLogOutLeadBackToTheEntranceScene()
	{
		var events = Game.Instance.EventManager;
		foreach (var back in new System.Action[] { events.OnLoginSucceed, events.OnLoginFailed, events.OnFacebookLogOut })
		{
			// Loading another scene first matters, because StartGame has already left the entrance
			// scene loaded.
			Application.LoadLevel("Lobby");
			back();
			Assert.Equal(Config.ENTRANCE_SCENE, Application.loadedLevelName);
		}
	}
}
