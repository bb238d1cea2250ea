/*
 * Checks a first launch on a Japanese system. Within a second the Logo scene stores language 3 and
 * both volumes at 1, and by 5 seconds the Start scene shows its buttons in Japanese.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogoTests
{
	[Fact]
	public void FirstLaunchSetsLanguageAndVolumesThenLeadsToTheTitle()
	{
		Play.NewDataFolder();
		Application.systemLanguage = SystemLanguage.Japanese;
		EngineLoop.LoadScene("Logo");
		EngineLoop.Run(1f);
		Assert.Equal(3, PlayerPrefs.GetInt("language"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("sfx"));
		Assert.Equal("Logo", EngineLoop.CurrentScene);

		EngineLoop.Run(4f);
		Assert.Equal("Start", EngineLoop.CurrentScene);
		Assert.Equal("ゲームスタート", Host.Find("StartButton").GetComponentInChildren<Text>().text);
		Assert.Equal("やめる", Host.Find("ExitButton").GetComponentInChildren<Text>().text);
	}
}
