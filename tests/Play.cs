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

	/// <summary>A new game from the title in slot 0, its intro skipped, played until the intro
	/// event has paid the first mission.</summary>
	public static void NewGame()
	{
		NewDataFolder();
		EngineLoop.LoadScene("Start");
		EngineLoop.Run(3f);
		Do("click StartButton", "click Slot0Start", "wait 2", "type NameInput Bob", "click Male", "click NameOK", "click PetOK", "click Skip", "wait 25");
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
