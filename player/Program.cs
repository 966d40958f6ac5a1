// The start: boots the game, then runs the player's commands from standard input, one a line (README, "The player's commands").
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		try { PlayerHost.Boot(); }
		catch (Exception e) { Console.WriteLine(PlayerHost.Line(e)); }
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string o = PlayerHost.Run(line);
			if (o.Length > 0) Console.WriteLine(o);
		}
		PlayerPrefs.Save();
	}
}
