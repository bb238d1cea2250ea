/*
 * Plays a first launch from the title through the NewGame scene in slot 1. It checks that the
 * name, apostrophe included, is saved and read back, that Player is stored as 1, and that the
 * intro raises money from 0 to 500 and opens the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NewGameTests
{
	[Fact]
	public void AnEmptySlotStartsANewGameThatTheShopLoads()
	{
		Play.NewDataFolder();
		EngineLoop.LoadScene("Start");
		EngineLoop.Run(3f);
		Host.Command("click StartButton");
		Host.Command("click Slot1Start");
		EngineLoop.Run(2f);
		Assert.Equal("NewGame", EngineLoop.CurrentScene);
		Host.Command("type NameInput Mary O'Neil");
		Host.Command("click Female");
		Host.Command("click NameOK");
		Host.Command("click PetOK");
		Host.Command("click Skip");
		EngineLoop.Run(3f);

		Assert.Equal("AF", EngineLoop.CurrentScene);
		Assert.Equal(1, PlayerPrefs.GetInt("Player"));
		Assert.Equal("Mary O'Neil", AF.User.ReadString("user_data", "PlayerName", 0));
		Assert.Equal("0", Host.Find("Money").GetComponent<Text>().text);
		// The intro event plays, pays the first mission and opens the tutorial.
		EngineLoop.Run(25f);
		Assert.Equal("500", Host.Find("Money").GetComponent<Text>().text);
		Assert.True(Host.Find("TutorialText") != null);
	}
}
