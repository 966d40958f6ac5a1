using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Persistent hub of hero data: basic and rare hero counts, levels and stats, the power-up and
/// guardian values, the village flags and the PvP state handed from Pvp to PvpBattle. Hero
/// numbers are 1-based; arrays are read at number-1.
/// </summary>
public class HeroInfoManager : MonoBehaviour {

	public static HeroInfoManager Instance;

	public bool dontTouchHeroes;
	public string moveCheck;
	public bool monsterDefenseMode;

	// Basic heroes: 50 tiers (keys LevelHero1..50). heroesGetNum is the highest tier reached.
	public int heroesGetNum;
	public int[] heroesAmount;
	public int[] heroLevelNum;
	public int[] heroAttackNum;
	public int[] heroEnergyNum;
	// Speeds are attack intervals in seconds (InvokeRepeating periods), so they stay above 0.
	public float[] heroSpeedNum;

	// Rare heroes: keys LevelRareHero1..30; level 0 means not owned.
	public int rareHeroTypeAmount = 30;
	public int rareHeroGetAmount;
	public int[] rareHeroLevelNum;
	public int[] rareHeroAttackNum;
	public int[] rareHeroEnergyNum;
	public float[] rareHeroSpeedNum;

	public int powerUpNowNum_Weapon;
	public int powerUpNowNum_Armor;
	public int powerUpNowNum_Boot;
	public int powerUpNowNum_Shield;
	public int powerUpNowNum_Ring;
	public int powerUpNowNum_Arrow;
	public int powerUpNowNum_Gold;
	public int guardianNowNum_1;
	public int guardianNowNum_2;
	public int guardianNowNum_3;
	public int guardianNowNum_4;
	public int guardianNowNum_5;
	public int guardianNowNum_6;
	public int guardianNowNum_7;

	// PvP: 10 seats, 1-5 rare and 6-10 basic.
	public string pvpAutoPlay = "off";
	public bool pvpPlayMode;
	public string pvpNickNamePlayer;
	public string pvpNickNameOpp;
	public int pvpRankingPlayer;
	public int pvpRankingOpp;
	public int[] pvpMyHeroMemberNum;
	public int[] pvpMyHeroAttackNum;
	public int[] pvpMyHeroEnergyNum;
	public float[] pvpMyHeroSpeedNum;
	public int[] pvpOpponentHeroMemberNum;
	public int[] pvpOpponentHeroAttackNum;
	public float[] pvpOpponentHeroSpeedNum;
	public int pvpPlayed;
	public int ticketUsed;
	public int pvpBattlePoint;
	public int fireCount;
	public int fireCharge;
	public int fireCountReduce;

	// Arrays exist from Awake, as PvpManager reads them in its Awake; values are loaded in Start,
	// once StatController and CsvLoader are awake.
	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		heroesAmount = new int[50];
		heroLevelNum = new int[50];
		heroAttackNum = new int[50];
		heroEnergyNum = new int[50];
		heroSpeedNum = new float[50];
		rareHeroLevelNum = new int[rareHeroTypeAmount];
		rareHeroAttackNum = new int[rareHeroTypeAmount];
		rareHeroEnergyNum = new int[rareHeroTypeAmount];
		rareHeroSpeedNum = new float[rareHeroTypeAmount];
		pvpMyHeroMemberNum = new int[10];
		pvpMyHeroAttackNum = new int[10];
		pvpMyHeroEnergyNum = new int[10];
		pvpMyHeroSpeedNum = new float[10];
		pvpOpponentHeroMemberNum = new int[10];
		pvpOpponentHeroAttackNum = new int[10];
		pvpOpponentHeroSpeedNum = new float[10];
	}

	void Start()
	{
		HeroStatLoad();
	}

	/// <summary>
	/// Owned tiers (ClearHeroLevel) and heroes of each tier on the field (LevelHero{n}).
	/// </summary>
	public void HeroInfoLoad()
	{
		heroesGetNum = ObscuredPrefs.GetInt("ClearHeroLevel");
		for (int i = 0; i < heroesAmount.Length; i++)
		{
			heroesAmount[i] = ObscuredPrefs.GetInt("LevelHero" + (i + 1));
		}
	}

	/// <summary>
	/// Everything HeroInfoLoad reads, plus the power-up and guardian values (the formula of
	/// PowerUpManager and GuardianManager: base + upgrade*(level-1)), then the levels and stats of
	/// basic heroes (UpgradeLevelHero{n}) and rare heroes (LevelRareHero{n}).
	/// </summary>
	public void HeroStatLoad()
	{
		HeroInfoLoad();

		List<Dictionary<string, object>> p = CsvLoader.Instance.powerupData;
		powerUpNowNum_Weapon = TableValue(p, 0, "powerup_weapon");
		powerUpNowNum_Armor = TableValue(p, 1, "powerup_armor");
		powerUpNowNum_Boot = TableValue(p, 2, "powerup_boot");
		powerUpNowNum_Shield = TableValue(p, 3, "powerup_shield");
		powerUpNowNum_Ring = TableValue(p, 4, "powerup_ring");
		powerUpNowNum_Arrow = TableValue(p, 5, "powerup_arrow");
		powerUpNowNum_Gold = TableValue(p, 6, "powerup_gold");
		List<Dictionary<string, object>> g = CsvLoader.Instance.guardianData;
		guardianNowNum_1 = TableValue(g, 0, "guardian_1");
		guardianNowNum_2 = TableValue(g, 1, "guardian_2");
		guardianNowNum_3 = TableValue(g, 2, "guardian_3");
		guardianNowNum_4 = TableValue(g, 3, "guardian_4");
		guardianNowNum_5 = TableValue(g, 4, "guardian_5");
		guardianNowNum_6 = TableValue(g, 5, "guardian_6");
		guardianNowNum_7 = TableValue(g, 6, "guardian_7");

		// Stats grow with hero number and level; weapon and armor power-ups add to every hero.
		// Level 200 gives a speed of 1 s, rare level 300 gives 0.6 s.
		for (int i = 0; i < heroLevelNum.Length; i++)
		{
			int level = ObscuredPrefs.GetInt("UpgradeLevelHero" + (i + 1));
			heroLevelNum[i] = level;
			heroAttackNum[i] = 10 * (i + 1) + 5 * level + powerUpNowNum_Weapon;
			heroEnergyNum[i] = 100 * (i + 1) + 20 * level + powerUpNowNum_Armor;
			heroSpeedNum[i] = 2f - 0.005f * level;
		}
		rareHeroGetAmount = 0;
		for (int i = 0; i < rareHeroLevelNum.Length; i++)
		{
			int level = ObscuredPrefs.GetInt("LevelRareHero" + (i + 1));
			if (level > 0) rareHeroGetAmount++;
			rareHeroLevelNum[i] = level;
			rareHeroAttackNum[i] = 50 * (i + 1) + 10 * level + powerUpNowNum_Weapon;
			rareHeroEnergyNum[i] = 500 * (i + 1) + 50 * level + powerUpNowNum_Armor;
			rareHeroSpeedNum[i] = 1.5f - 0.003f * level;
		}
	}

	int TableValue(List<Dictionary<string, object>> table, int row, string levelKey)
	{
		return (int)table[row]["BaseData"] + (int)table[row]["UpgradeData"] * (ObscuredPrefs.GetInt(levelKey) - 1);
	}
}
