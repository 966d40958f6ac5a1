using UnityEngine;

/// <summary>
/// Places the god monster of the chosen list number and level, keeps its energy and pays the
/// level-up on a win. Stats grow with the monster number and level.
/// </summary>
public class GodManager : MonoBehaviour
{
	public GameObject godMonsterObject;        // 신 몬스터 프리팹 (GodBattleControl)
	public GameObject godEnergySet;            // 체력바 묶음, 몬스터 도착 시 표시
	public tk2dUIProgressBar godEnergyBar;
	public GameObject[] godAttackEffect;       // 공격 이펙트 3종 (BattleAttackGod)

	public int godAttackNumFinal;              // 영웅이 받는 대미지
	public float godSpeedNumFinal;             // 공격 주기(초)
	public int rewardNumFinal;                 // 승리 보상 스톤

	public GodBattleControl godBattleControlScript;
	int godMaxEnergy;
	int godNowEnergy;
	BattleStageManager battleStageManagerScript;

	void Awake()
	{
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
	}

	void Start()
	{
		GodInitializing();
	}

	/// <summary>
	/// Level 30 of monster 10 is the hardest; the attack interval goes from 2.95 s at level 1 to 1.5 s at 30.
	/// </summary>
	void GodInitializing()
	{
		int godNum = battleStageManagerScript.godListNum;
		int level = battleStageManagerScript.godLevelNum;

		godMaxEnergy = 2000 * godNum * level;
		godNowEnergy = godMaxEnergy;
		godAttackNumFinal = 20 * godNum * level;
		godSpeedNumFinal = 3.0f - level * 0.05f;
		rewardNumFinal = 5 * godNum + level;

		GameObject clone = Instantiate(godMonsterObject, new Vector3(4.5f, -0.62f, 0), Quaternion.identity) as GameObject;
		clone.GetComponent<tk2dSprite>().SetSprite("godMon" + godNum);
		godBattleControlScript = clone.GetComponent<GodBattleControl>();
	}

	public void MonsterEnergyReduce(int heroAttack)
	{
		godNowEnergy -= heroAttack;
		godEnergyBar.Value = (float)godNowEnergy / godMaxEnergy;

		if (godNowEnergy <= 0)
		{
			godEnergyBar.Value = 0;
			battleStageManagerScript.battleCondition = "stop";
			battleStageManagerScript.battleResult = "win";
			godBattleControlScript.DeadCondition();

			// The level rises up to 30; winning at 30 marks the monster cleared.
			int godNum = battleStageManagerScript.godListNum;
			int level = battleStageManagerScript.godLevelNum;
			if (level < 30)
			{
				StatController.instance.SetPrefs("godMonsterLevel" + godNum, level + 1);
			}
			else
			{
				StatController.instance.SetPrefs("godMonsterClear" + godNum, 1);
			}
			MissionManager.Instance.MissionDataSave("bossKill", 1);

			battleStageManagerScript.GameOverOpen();
			battleStageManagerScript.GameOverOpen_Contents();
		}
	}
}
