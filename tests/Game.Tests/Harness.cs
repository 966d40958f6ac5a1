// Test harness: starts the game through the player with a fresh save, and drives it with the player's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	// A fresh save file, a clean engine, then the player's boot (in Intro, first frame run).
	public static void Start()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		EngineHost.Reset();
		PlayerHost.Boot();
	}

	// The next launch on the same save: what was saved is kept, everything else starts over.
	public static void Restart()
	{
		PlayerPrefs.Save();
		EngineHost.Reset();
		PlayerHost.Boot();
	}

	// The guest start: Intro's start button loads the Village.
	public static void GoVillage()
	{
		Run("click IntroManager CoroutineStart");
		Run("wait 1");
	}

	public static string Run(string line)
	{
		return PlayerHost.Run(line);
	}
}
