using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent holder of the four balancing tables in Resources (items, powerup, guardian,
/// levelup). Row i of a file is list index i; numeric cells are boxed ints, as callers unbox them
/// with (int).
/// </summary>
public class CsvLoader : MonoBehaviour {

	public static CsvLoader Instance;

	public List<Dictionary<string, object>> itemsData;
	public List<Dictionary<string, object>> powerupData;
	public List<Dictionary<string, object>> guardianData;
	public List<Dictionary<string, object>> levelUpData;

	// Loaded in Awake: the Village managers read the tables in their Start.
	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			itemsData = Read("items");
			powerupData = Read("powerup");
			guardianData = Read("guardian");
			levelUpData = Read("levelup");
		}
	}

	// The first line holds the column names.
	List<Dictionary<string, object>> Read(string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		string[] lines = Resources.Load<TextAsset>(file).text.Split('\n');
		string[] header = lines[0].Trim().Split(',');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Trim().Split(',');
			if (cells.Length < header.Length) continue;
			Dictionary<string, object> row = new Dictionary<string, object>();
			for (int j = 0; j < header.Length; j++)
			{
				int num;
				if (int.TryParse(cells[j], out num)) row[header[j]] = num;
				else row[header[j]] = cells[j];
			}
			list.Add(row);
		}
		return list;
	}
}
