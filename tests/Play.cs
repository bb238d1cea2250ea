using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a fresh data folder, as a new player's first launch, and plays as a
/// player types.</summary>
static class Play
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Host.Setup(dir);
		return dir;
	}

	/// <summary>A first launch straight onto the title, its buttons shown; returns the data folder.</summary>
	public static string Title()
	{
		string dir = NewDataFolder();
		Application.systemLanguage = SystemLanguage.English;
		EngineLoop.LoadScene("Start");
		EngineLoop.Run(3f);
		return dir;
	}

	/// <summary>From the title, a new game in that slot, its intro skipped, played until the intro
	/// event has paid the first mission.</summary>
	public static void StartGame(int slot = 0, string name = "Bob")
	{
		Do("click StartButton", "click Slot" + slot + "Start", "wait 2", "type NameInput " + name, "click Male", "click NameOK", "click PetOK", "click Skip", "wait 25");
	}

	/// <summary>A new game from a first launch, in slot 0.</summary>
	public static void NewGame()
	{
		Title();
		StartGame();
	}

	/// <summary>Saves what a test set up, as the game saves, and loads the shop again: a later launch.</summary>
	public static void Reload(float seconds)
	{
		AF.User.SaveAll();
		EngineLoop.LoadScene("AF");
		EngineLoop.Run(seconds);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Command(c);
	}

	/// <summary>What the active object of that name shows, or null when there is none.</summary>
	public static string Text(string name)
	{
		GameObject g = Host.Find(name);
		return g == null ? null : g.GetComponent<Text>().text;
	}
}
