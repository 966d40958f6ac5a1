// Stand-in for Anti-Cheat Toolkit 1.5 (Code Stage): ObscuredPrefs stores through PlayerPrefs without encryption, every
// value as a string as ACTk stores its encrypted ones (so a plain PlayerPrefs int of the same name, like SoundManager's
// MutePreference, does not read it); ObscuredString converts to and from string.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static int GetInt(string key)
		{
			int v;
			return int.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			float v;
			return float.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
		}

		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static void Save() { PlayerPrefs.Save(); }
	}

	public struct ObscuredString
	{
		string value;

		public static implicit operator ObscuredString(string value) { return new ObscuredString { value = value }; }
		public static implicit operator string(ObscuredString obscured) { return obscured.value; }
	}
}

// Imported by the scripts with none of its types used; a namespace reaches other assemblies only with a type in it.
namespace CodeStage.AntiCheat.Storage { internal static class Namespace { } }
