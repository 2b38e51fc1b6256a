/*
 * Checks the quit dialog that Escape opens. Escape releases the key and runs one frame, in which
 * the game may open the dialog named by quit_dialog. OK quits and cancel closes the dialog.
 * Application is static, so each test clears quitRequested.
 */
using UnityEngine;
using Xunit;

public class QuitTests
{
	private static readonly string DialogPath = Config.ResourcesConf["quit_dialog"].ToString();

	public QuitTests()
	{
		Program.StartGame();
		Application.quitRequested = false;
	}

	private static void Escape()
	{
		Input.ReleaseKey(KeyCode.Escape);
		Engine.Frame();
	}

	private static DialogBaseTemplate[] Dialogs()
	{
		return Object.FindObjectsOfType<DialogBaseTemplate>();
	}

	[Fact]
	public void EscapeOpensTheQuitDialogAndOkQuits()
	{
		Application.LoadLevel("Lobby");
		Escape();

		var dialog = GameObject.Find(DialogPath);
		Assert.NotNull(dialog);
		dialog.GetComponent<DialogBaseTemplate>().OnClickOK();

		Assert.True(Application.quitRequested);
		Assert.Null(GameObject.Find(DialogPath));
	}

	[Fact]
	public void EscapeOpensOneDialogOnlyWhereAndWhenTheQuitCheckIsOn()
	{
		// Right after StartGame the entrance scene is loaded, and Escape opens nothing there.
		Escape();
		Assert.Empty(Dialogs());

		Application.LoadLevel("Lobby");
		Escape();
		// A second Escape while the dialog is open adds no second dialog.
		Escape();
		Assert.Single(Dialogs());

		Dialogs()[0].OnClickCancel();
		Assert.Empty(Dialogs());
		Escape();
		Assert.Single(Dialogs());
		Dialogs()[0].OnClickCancel();

		// Escape is ignored during a bonus game or an ad. The matching Exited calls turn it back
		// on.
		SlotMachine.OnBonusGameStarted();
		Escape();
		Assert.Empty(Dialogs());
		SlotMachine.OnBonusGameExited();
		Game.Instance.EventManager.OnShowAdStarted();
		Escape();
		Assert.Empty(Dialogs());
		Game.Instance.EventManager.OnShowAdExited();

		Config.Table["has_quit_dialog"] = false;
		Escape();
		// The flag is restored before the assertion, so a failing check cannot leave it off for
		// other tests.
		Config.Table["has_quit_dialog"] = true;
		Assert.Empty(Dialogs());

		Escape();
		Assert.Single(Dialogs());
		Dialogs()[0].OnClickCancel();
		Assert.False(Application.quitRequested);
	}
}
