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

	// The prefs are an earlier session's save: the game is relaunched on them, then the guest start goes to the Village.
	public static void Village(params string[] prefs)
	{
		Start();
		SetPrefs(prefs);
		Restart();
		GoVillage();
	}

	// Key/value pairs saved as ints: SetPrefs("SavedGold", "50", ...).
	public static void SetPrefs(params string[] prefs)
	{
		for (int i = 0; i < prefs.Length; i += 2) StatController.instance.SetPrefs(prefs[i], int.Parse(prefs[i + 1]));
	}

	public static string Run(string line)
	{
		return PlayerHost.Run(line);
	}

	public static string Pref(string key) { return Run("prefs " + key); }
	public static bool Active(string name) { return EngineHost.FindAny(name).activeSelf; }
	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static T Get<T>(string name) where T : Component { return EngineHost.FindAny(name).GetComponent<T>(); }
}
