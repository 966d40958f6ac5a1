/*
 * Loads rows 0–6 of CsvLoader.powerupData into five parallel arrays and computes each item's
 * current stat into HeroInfoManager. ReloadPowerUpData fixes the index order as weapon, armor,
 * boot, shield, ring, arrow, gold. PowerUpItemList reads entry powerUpListNum-1, so its numbers
 * must follow that same order to match. Start fills the arrays before the first reload, and a
 * purchase calls ReloadPowerUpData again.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour {
	public int[] powerUpBaseNum;
	public int[] powerUpUpgradeNum;
	public int[] powerUpMaxNum;
	public int[] baseCostNum;
	public int[] addCostNum;

	private int itemListAmount;

	// Use this for initialization
	void Start () {
		// A fixed count of 7, so powerupData must hold at least seven rows.
		itemListAmount = 7;
		// The arrays must exist before ReloadPowerUpData indexes them.
		CsvDataLoad ();
		ReloadPowerUpData ();

	}

	private void CsvDataLoad(){
		powerUpBaseNum = new int[itemListAmount];
		for(int i = 0; i < itemListAmount; i++){
			powerUpBaseNum[i]= (int)CsvLoader.Instance.powerupData[i]["BaseData"];
		}

		powerUpUpgradeNum = new int[itemListAmount];
		for(int i = 0; i < itemListAmount; i++){
			powerUpUpgradeNum[i]= (int)CsvLoader.Instance.powerupData[i]["UpgradeData"];
		}

		powerUpMaxNum = new int[itemListAmount];
		for(int i = 0; i < itemListAmount; i++){
			powerUpMaxNum[i]= (int)CsvLoader.Instance.powerupData[i]["MaxData"];
		}

		baseCostNum = new int[itemListAmount];
		for(int i = 0; i < itemListAmount; i++){
			baseCostNum[i]= (int)CsvLoader.Instance.powerupData[i]["BaseCost"];
		}

		addCostNum = new int[itemListAmount];
		for(int i = 0; i < itemListAmount; i++){
			addCostNum[i]= (int)CsvLoader.Instance.powerupData[i]["AddCost"];
		}

	}

	/// <summary>
	/// Called from Start and after each power-up purchase to recompute all seven stats from their
	/// saved levels.
	/// </summary>
	public void ReloadPowerUpData(){
		int powerUpLevel_Weapon = StatController.instance.GetPrefsInt("powerup_weapon");
		// Stat = base + step * (level - 1). Example: base 10, step 2, level 3 give 14. Level 0
		// gives base minus step.
		HeroInfoManager.Instance.powerUpNowNum_Weapon = powerUpBaseNum[0] + powerUpUpgradeNum[0] * (powerUpLevel_Weapon - 1);
		int powerUpLevel_Armor = StatController.instance.GetPrefsInt("powerup_armor");
		HeroInfoManager.Instance.powerUpNowNum_Armor = powerUpBaseNum[1] + powerUpUpgradeNum[1] * (powerUpLevel_Armor - 1);
		int powerUpLevel_Boot = StatController.instance.GetPrefsInt("powerup_boot");
		HeroInfoManager.Instance.powerUpNowNum_Boot = powerUpBaseNum[2] + powerUpUpgradeNum[2] * (powerUpLevel_Boot - 1);
		int powerUpLevel_Shield = StatController.instance.GetPrefsInt("powerup_shield");
		HeroInfoManager.Instance.powerUpNowNum_Shield = powerUpBaseNum[3] + powerUpUpgradeNum[3] * (powerUpLevel_Shield - 1);
		int powerUpLevel_Ring = StatController.instance.GetPrefsInt("powerup_ring");
		HeroInfoManager.Instance.powerUpNowNum_Ring = powerUpBaseNum[4] + powerUpUpgradeNum[4] * (powerUpLevel_Ring - 1);
		int powerUpLevel_Arrow = StatController.instance.GetPrefsInt("powerup_arrow");
		HeroInfoManager.Instance.powerUpNowNum_Arrow = powerUpBaseNum[5] + powerUpUpgradeNum[5] * (powerUpLevel_Arrow - 1);
		int powerUpLevel_Gold = StatController.instance.GetPrefsInt("powerup_gold");
		HeroInfoManager.Instance.powerUpNowNum_Gold = powerUpBaseNum[6] + powerUpUpgradeNum[6] * (powerUpLevel_Gold - 1);
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
