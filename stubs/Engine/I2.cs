// Stand-in for I2 Localization (Inter Illusion): English only; the terms come from Resources/I2Languages.csv
// (columns Term,English) in the program's folder. An unknown term gives null, as in I2.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> terms;

		public static string Get(string Term)
		{
			if (terms == null) terms = Load(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
			string text;
			return Term != null && terms.TryGetValue(Term, out text) ? text : null;
		}

		static Dictionary<string, string> Load(string path)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (!File.Exists(path)) return d;
			string[] lines = File.ReadAllLines(path);
			for (int i = 1; i < lines.Length; i++)
			{
				List<string> cells = Cells(lines[i]);
				if (cells.Count > 1) d[cells[0]] = cells[1];
			}
			return d;
		}

		// One CSV line: cells split at commas, a quoted cell may hold commas and doubled quotes.
		static List<string> Cells(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append(c); i++; }
				else if (c == '"') quoted = !quoted;
				else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
				else cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}

	public static class LocalizationManager
	{
		public static string CurrentLanguageCode { get { return "en"; } }

		public static string GetTermTranslation(string Term)
		{
			return ScriptLocalization.Get(Term);
		}
	}
}
