using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LogoTests
{
	[Fact]
	public void FirstLaunchSetsLanguageAndVolumesThenAsksForTheTitle()
	{
		Play.NewDataFolder();
		Application.systemLanguage = SystemLanguage.Japanese;
		var console = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(console);
		try
		{
			EngineLoop.LoadScene("Logo");
			EngineLoop.Run(1f);
			Assert.Equal(3, PlayerPrefs.GetInt("language"));
			Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
			Assert.Equal(1f, PlayerPrefs.GetFloat("sfx"));
			Assert.DoesNotContain("Start", console.ToString());
			EngineLoop.Run(1.5f);
		}
		finally
		{
			Console.SetOut(old);
		}
		Assert.Contains("Scene 'Start' is not in the build", console.ToString());
	}
}
