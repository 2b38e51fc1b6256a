/*
 * Checks that startup loads the culture named in settings.json and gives texts by key, and that a
 * missing key logs an error and gives null.
 */
using CyviNo;
using SmartLocalization;
using Xunit;

public class LocalizationTests
{
	public LocalizationTests()
	{
		Program.StartGame();
	}

	[Fact]
	public void LoadsTheServerCultureAndGivesTextsByKey()
	{
		Assert.Equal(Config.Table["culture"].ToString(), LanguageManager.Instance.CurrentlyLoadedCulture);
		Assert.Equal("OK", Singleton<LocalizationManager>.Instance.GetTextValue("ok"));
		Assert.Equal("Do you want to quit the game?", Singleton<LocalizationManager>.Instance.GetTextValue("quit_message"));
	}

	[Fact]
	public void AMissingKeyLogsTheAssertionAndGivesNull()
	{
		string text = "unset";
		// Passing true captures standard error, which is where Debug.LogError writes in this
		// engine.
		var errors = Captured.Log(() => text = Singleton<LocalizationManager>.Instance.GetTextValue("no_such_key"), true);

		Assert.Contains("Localization Not has the key -> no_such_key", errors);
		Assert.Null(text);
	}
}
