/*
 * Checks what StartGame leaves behind and that Game stays single. Managers hang under the Game's
 * transform, the touch blockers get their root types, and singletons sit under MiscRoot.
 */
using CyviNo;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartCreatesEveryManagerAndASecondGameDestroysItself()
	{
		Program.StartGame();
		var game = Game.Instance;

		Assert.NotNull(game);
		foreach (var manager in new Component[] { game.SceneManager, game.AssetManager, game.GameQuitChecker, game.InputTouchHandler, game.DialogTouchBlocker, game.UITouchBlocker })
		{
			Assert.Same(game.transform, manager.transform.parent);
		}
		Assert.Equal(TouchBlockerRootType.Dialog, game.DialogTouchBlocker.RootType);
		Assert.Equal(TouchBlockerRootType.UI, game.UITouchBlocker.RootType);
		Assert.NotNull(game.SFXController);
		Assert.NotNull(game.MusicController);
		Assert.Same(game.MiscRoot, Singleton<VideoRecorder>.Instance.transform.parent);
		Assert.Same(game.MiscRoot, Singleton<LocalizationManager>.Instance.transform.parent);
		Assert.Same(game.MiscRoot, Singleton<FacebookManager>.Instance.transform.parent);
		// -1 is SleepTimeout.NeverSleep.
		Assert.Equal(-1, Screen.sleepTimeout);

		// AddComponent runs Awake at once in this engine, so the second Game has already acted by
		// the next line.
		new GameObject("__SecondGame").AddComponent<Game>();

		Assert.Same(game, Game.Instance);
		Assert.Null(GameObject.Find("__SecondGame"));
	}
}
