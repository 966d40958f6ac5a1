using UnityEngine;

/// <summary>
/// Places the slime of the current dungeon floor, keeps its energy and pays the floor reward.
/// One slime kind per ten floors ("slime1" for floors 1-10).
/// </summary>
public class SlimeManager : MonoBehaviour
{
	public GameObject slimeObject;             // 슬라임 프리팹 (EnemyControl)
	public GameObject[] slimeAttackEffect;     // 공격 이펙트 3종 (AttackEffectRival)
	public GameObject damageEffect;

	public EnemyControl slimeControlScript;    // 현재 층의 슬라임
	int slimeNowEnergy;
	DungeonStageManager dungeonStageManagerScript;

	void Awake()
	{
		dungeonStageManagerScript = GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>();
	}

	/// <summary>
	/// Sets the floor's attack and rewards before the slime's Start reads monsterAttackSpeed.
	/// Every tenth floor also gives rubies and a stone.
	/// </summary>
	public void SlimeInitializing()
	{
		int floor = dungeonStageManagerScript.floorNum;

		slimeNowEnergy = 100 * floor;
		dungeonStageManagerScript.monsterAttackPower = 5 * floor;
		dungeonStageManagerScript.monsterAttackSpeed = 2.0f;
		dungeonStageManagerScript.monClearGold = 500 * floor;
		dungeonStageManagerScript.monClearRuby = floor % 10 == 0 ? 5 : 0;
		dungeonStageManagerScript.monClearStone = floor % 10 == 0 ? 1 : 0;

		GameObject clone = Instantiate(slimeObject, new Vector3(2.5f, -0.62f, 0), Quaternion.identity) as GameObject;
		clone.GetComponent<tk2dSprite>().SetSprite("slime" + ((floor - 1) / 10 + 1));
		slimeControlScript = clone.GetComponent<EnemyControl>();
	}

	public void SlimeReduceEnergy(int heroAttack)
	{
		slimeNowEnergy -= heroAttack;
		if (slimeNowEnergy <= 0)
		{
			// No hits or attacks count until DungeonSetting plays the next floor.
			dungeonStageManagerScript.dungeonCondition = "ready";
			Destroy(slimeControlScript.gameObject);

			// Gold bonus percent: gold power-up plus the fourth guardian.
			int bonus = HeroInfoManager.Instance.powerUpNowNum_Gold + HeroInfoManager.Instance.guardianNowNum_4;
			int gold = dungeonStageManagerScript.monClearGold * (100 + bonus) / 100;
			CoinManager.Instance.AddCoins(gold);
			CoinManager.Instance.AddRubys(dungeonStageManagerScript.monClearRuby);
			CoinManager.Instance.AddStones(dungeonStageManagerScript.monClearStone);
			dungeonStageManagerScript.sumGoldNum += gold;
			dungeonStageManagerScript.sumRubyNum += dungeonStageManagerScript.monClearRuby;
			dungeonStageManagerScript.sumStoneNum += dungeonStageManagerScript.monClearStone;

			int floor = dungeonStageManagerScript.floorNum;
			if (floor > StatController.instance.GetPrefsInt("ClearDungeonStage"))
			{
				StatController.instance.SetPrefs("ClearDungeonStage", floor);
				StageInfoManager.Instance.clearFloorNum = floor;
				dungeonStageManagerScript.clearFloorNum = floor;
			}
			MissionManager.Instance.MissionDataSave("dungeonClear", 1);

			dungeonStageManagerScript.floorNum = floor + 1;
			dungeonStageManagerScript.StageReset();
		}
	}
}
