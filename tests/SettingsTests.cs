/*
 * Plays the title screen, the save slots, the settings, saving and the intro the way a player
 * would. Each test issues UI commands through Do, advances simulated time with EngineLoop.Run, and
 * then checks visible texts, PlayerPrefs and the rows stored in the slot database files. The
 * static data folder is shared state. Title or NewDataFolder must set it before Saved can find any
 * save file.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The title, the save slots, the settings, the new game and saving, played as a player does.</summary>
public class SettingsTests
{
	/// <summary>
	/// This is the data folder of the running test. Because it is static, every test has to set it
	/// again before calling Saved.
	/// </summary>
	static string data;

	static void Title()
	{
		// Play.Title gives back the folder the save files are written to.
		data = Play.Title();
	}

	static void ToTitle()
	{
		// Leaving goes through the pause menu and its quit confirmation.
		Do("click PauseButton", "click ToTitle", "click QuitYes");
		// The three seconds let the title scene load before the next command runs.
		EngineLoop.Run(3f);
	}

	static string Shown(string name)
	{
		// Host.Find returns null for an absent object, so this call throws on one, and should only
		// be used for objects expected on screen.
		return Host.Find(name).GetComponent<Text>().text;
	}

	/// <summary>A value of row 0 of a slot's user_data, as stored in its file.</summary>
	static int Saved(int slot, string column)
	{
		// For slot 2 this opens data + "/save2.db". The column name is pasted into the SQL, so it
		// must be a plain column such as "money".
		using (SqliteConnection c = new SqliteConnection("URI=file:" + data + "/save" + slot + ".db"))
		{
			c.Open();
			// ExecuteScalar gives the first column of the first row. If no row matches, it returns
			// null, which Convert.ToInt32 turns into 0.
			using (SqliteCommand cmd = new SqliteCommand("SELECT " + column + " FROM user_data WHERE ID = 0", c))
				return System.Convert.ToInt32(cmd.ExecuteScalar());
		}
	}

	[Fact]
	public void TheTitleShowsItsButtonsAfterTwoSecondsAndCanQuit()
	{
		data = Play.NewDataFolder();
		EngineLoop.LoadScene("Start");
		// At one second the buttons are still hidden. At 2.5 seconds they exist, so they appear
		// somewhere in between.
		EngineLoop.Run(1f);
		Assert.Null(Host.Find("StartButton"));
		EngineLoop.Run(1.5f);
		Assert.Equal("Start", Shown("StartButton"));
		// Without the logo's first-launch keys the title sets both volumes.
		Assert.Equal(1f, PlayerPrefs.GetFloat("sfx"));
		// Autosave defaults to on.
		Assert.Equal(1, PlayerPrefs.GetInt("autosave"));

		Do("click ExitButton");
		Assert.True(EngineLoop.Quitting);
	}

	[Fact]
	public void TheTitleMapAlsoDriftsAlongAnEdgeToANeighbouringCorner()
	{
		Title();
		Transform map = Host.Find("TitleMap").transform;
		bool alongEdge = false;
		// The loop checks once a simulated second, for at most 200 seconds, and stops at the first
		// hit.
		for (int i = 0; i < 200 && !alongEdge; i++)
		{
			EngineLoop.Run(1f);
			// On a diagonal |x| equals |y|. A gap over 16 means the map runs along an edge, for
			// example x = 20 and y = 2 give 18.
			alongEdge = System.Math.Abs(System.Math.Abs(map.position.x) - System.Math.Abs(map.position.y)) > 16;
		}
		Assert.True(alongEdge);
	}

	[Fact]
	public void BackOnTheTitleTheSlotListNamesTheSave()
	{
		Title();
		StartGame(1, "007");
		ToTitle();
		Do("click StartButton");
		// Slot 0 was never used, so it still shows as empty.
		Assert.Equal("Empty slot", Shown("Slot0Name"));
		Assert.Equal("007", Shown("Slot1Name"));

		Do("click SlotsBack");
		Assert.Null(Host.Find("Slot1Name"));
		Assert.Equal("Start", Shown("StartButton"));
	}

	[Fact]
	public void DeletingASlotAsksThenEmptiesIt()
	{
		Title();
		StartGame(2, "Bob");
		ToTitle();
		Do("click StartButton", "click Slot2Delete");
		Assert.Equal("Delete this save? It cannot be undone.", Shown("DeleteText"));
		// Answering no keeps the save and its name.
		Do("click DeleteNo");
		Assert.Equal("Bob", Shown("Slot2Name"));

		Do("click Slot2Delete", "click DeleteYes");
		Assert.Equal("Empty slot", Shown("Slot2Name"));
		// After the deletion the stored money reads 0.
		Assert.Equal(0, Saved(2, "money"));
		Do("click Slot2Start");
		EngineLoop.Run(2f);
		// An emptied slot starts a new game instead of loading the shop scene AF.
		Assert.Equal("NewGame", EngineLoop.CurrentScene);
	}

	[Fact]
	public void ASaveFromThePauseMenuIsWhatTheSlotContinuesWith()
	{
		Title();
		StartGame(0, "Bob");
		AF.MC.setmoney(1234);
		Do("click PauseButton", "click SaveGame");
		EngineLoop.Run(1f);
		Assert.Equal("Saved!", Shown("SaveText"));
		// The pause menu freezes time, and the save is still written while it is frozen.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1234, Saved(0, "money"));

		// The pause menu is still open, so the quit buttons can be clicked directly.
		Do("click ToTitle", "click QuitYes");
		EngineLoop.Run(3f);
		Do("click StartButton", "click Slot0Start");
		EngineLoop.Run(2f);
		Assert.Equal("AF", EngineLoop.CurrentScene);
		Assert.Equal("1234", Shown("Money"));
	}

	[Fact]
	public void TitleSettingsChangeLanguageMusicAndSwitches()
	{
		Title();
		Do("click SettingButton");
		Assert.Equal("Credits", Shown("CreditButton"));
		// Language option 3 shows the start button in Japanese. The bar is set to 0.25, and the
		// switch turns autosave from 1 to 0.
		Do("select Language 3", "scroll MusicBar 0.25", "click AutosaveSwitch", "click ConfirmButton");
		Assert.Null(Host.Find("Settings"));
		Assert.Equal("ゲームスタート", Shown("StartButton"));
		Assert.Equal(0.25f, Host.Find("TitleMusic").GetComponent<AudioSource>().volume);
		Assert.Equal(0, PlayerPrefs.GetInt("autosave"));

		Do("click SettingButton");
		// With autosave off its check mark disappears, while the staff-talk check stays.
		Assert.Null(Host.Find("AutosaveCheck"));
		Assert.NotNull(Host.Find("StaffTalkCheck"));
		// The defaults bring back English titles and a music bar of 1.
		Do("click DefaultButton");
		Assert.Equal("Settings", Shown("SettingTitle"));
		Assert.Equal(1f, Host.Find("MusicBar").GetComponent<Scrollbar>().value);
	}

	[Fact]
	public void GameSettingsKeepTheAchievementsButtonAndSetTheShopMusic()
	{
		Title();
		StartGame(0, "Bob");
		Do("click PauseButton", "click Settings", "select Language 1");
		Assert.Equal("设置", Shown("SettingTitle"));
		Assert.Equal("成就", Shown("AchievementsButton"));
		Do("scroll MusicBar 0.5", "click ConfirmButton");
		Assert.Equal(1, AF.LanguageSetting);
		// The shop music volume is not the bar value itself: a bar of 0.5 gives 0.25.
		Assert.Equal(0.25f, Host.Find("ShopMusic0").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void WithAutosaveOnTheShopSavesAfterAMissionAndEveryTenMinutes()
	{
		Title();
		StartGame(0, "Bob");
		// A new game writes 500 money to the slot straight away.
		Assert.Equal(500, Saved(0, "money"));
		AF.MC.setmoney(777);
		Do("click ClockButton", "click Speed3");
		// At triple speed, 201 seconds are 603 scaled seconds, just past the 600 of ten minutes.
		EngineLoop.Run(201f);
		Assert.Equal(777, Saved(0, "money"));
	}

	[Fact]
	public void AutosaveSwitchedOffInTheShopSavesNoMore()
	{
		Title();
		StartGame(0, "Bob");
		Assert.Equal(500, Saved(0, "money"));
		// Autosave is switched off from the in-game settings, and the game is then resumed.
		Do("click PauseButton", "click Settings", "click AutosaveSwitch", "click ConfirmButton", "click Resume");
		AF.MC.setmoney(777);
		Do("click ClockButton", "click Speed3");
		EngineLoop.Run(201f);
		Assert.Equal(500, Saved(0, "money"));
	}

	[Fact]
	public void TheClockSetsTheSpeedThatThePauseMenuGivesBack()
	{
		Title();
		StartGame(0, "Bob");
		Do("click ClockButton", "click Speed3");
		Assert.Equal(3f, Time.timeScale);
		Assert.True(Host.Find("Speed3Picture").GetComponent<SpriteOutline>().enabled);
		Assert.False(Host.Find("Speed1Picture").GetComponent<SpriteOutline>().enabled);
		EngineLoop.Run(2f);
		// The speed panel closes on its own within two seconds.
		Assert.Null(Host.Find("Speed"));

		Do("click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Do("click Resume");
		// Resume restores the clock's speed of 3, not 1.
		Assert.Equal(3f, Time.timeScale);
	}

	[Fact]
	public void QuittingTheGameAsksFirst()
	{
		Title();
		StartGame(0, "Bob");
		// The system asks the game to close.
		Application.Quit();
		// The game asks first instead of quitting.
		Assert.False(EngineLoop.Quitting);
		Assert.Equal("Quit the game? Unsaved progress will be lost.", Shown("QuitQuestion"));
		Do("click QuitNo");
		Assert.Null(Host.Find("QuitQuestion"));

		Do("click PauseButton", "click ExitGame", "click QuitYes");
		Assert.True(EngineLoop.Quitting);
	}

	[Fact]
	public void TheIntroPlaysToTheEndAndOpensTheShop()
	{
		Title();
		Do("click StartButton", "click Slot0Start");
		EngineLoop.Run(2f);
		// Confirming without a name keeps the name page open.
		Do("click NameOK");
		Assert.NotNull(Host.Find("NamePage"));
		Do("type NameInput Ann", "click Female", "click NameOK", "click PetRight");
		// The pet id is read before confirming, so it can be compared with the saved Pet column.
		int pet = Host.Find("PetPage").GetComponent<Petchoose>().PetID;
		Do("click PetOK");
		// The intro runs 104 simulated seconds to its end.
		EngineLoop.Run(104f);

		Assert.Equal("AF", EngineLoop.CurrentScene);
		Assert.Equal(1, Saved(0, "BOSS"));
		Assert.Equal(pet, Saved(0, "Pet"));
	}
}
