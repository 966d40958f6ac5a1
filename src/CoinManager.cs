using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Persistent wallet. Gold, rubies and stones live only in the saved keys SavedGold, SavedRuby and
/// SavedStone: every read goes to prefs and every change is saved at once, so a restore that writes
/// those keys is never overwritten by a cached value.
/// </summary>
public class CoinManager : MonoBehaviour {

	public static CoinManager Instance;

	public int Coins { get { return ObscuredPrefs.GetInt("SavedGold"); } }
	public int Rubys { get { return ObscuredPrefs.GetInt("SavedRuby"); } }
	public int Stones { get { return ObscuredPrefs.GetInt("SavedStone"); } }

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
		}
	}

	public void AddCoins(int amount) { Save("SavedGold", Coins + amount); }
	public void AddRubys(int amount) { Save("SavedRuby", Rubys + amount); }
	public void AddStones(int amount) { Save("SavedStone", Stones + amount); }

	// Callers check the balance first.
	public void RemoveCoins(int amount) { Save("SavedGold", Coins - amount); }
	public void RemoveRubys(int amount) { Save("SavedRuby", Rubys - amount); }
	public void RemoveStones(int amount) { Save("SavedStone", Stones - amount); }

	void Save(string key, int value)
	{
		ObscuredPrefs.SetInt(key, value);
		ObscuredPrefs.Save();
	}
}
