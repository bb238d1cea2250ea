using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a fresh data folder, as a new player's first launch.</summary>
static class Play
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Host.Setup(dir);
		return dir;
	}
}
