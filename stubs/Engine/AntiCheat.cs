// Stand-in for Anti-Cheat Toolkit 1.5 (Code Stage): ObscuredPrefs stores through PlayerPrefs (no encryption) and
// ObscuredString converts to and from string.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
		public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static void Save() { PlayerPrefs.Save(); }
	}

	public struct ObscuredString
	{
		string value;

		public static implicit operator ObscuredString(string value) { return new ObscuredString { value = value }; }
		public static implicit operator string(ObscuredString obscured) { return obscured.value; }
		public override string ToString() { return value; }
	}
}

// Imported by the scripts with none of its types used; a namespace reaches other assemblies only with a type in it.
namespace CodeStage.AntiCheat.Storage { internal static class Namespace { } }
