using UnityEngine;

/// <summary>
/// Places the dungeon team, one hero of each owned basic hero kind, and ends the run when the
/// last one falls.
/// </summary>
public class HeroTeamManager : MonoBehaviour
{
	public GameObject heroObject;           // 던전 영웅 프리팹 (DungeonHeroControl)
	public GameObject heroAttackEffect;     // 영웅 공격 이펙트 (AttackEffect)
	public GameObject heroDamageEffect;
	public int heroAmount;                  // 살아있는 영웅 수

	DungeonStageManager dungeonStageManagerScript;

	void Awake()
	{
		dungeonStageManagerScript = GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>();
	}

	void Start()
	{
		heroAmount = 0;
		for (int i = 1; i <= HeroInfoManager.Instance.heroesGetNum; i++)
		{
			Vector3 heroPosition = new Vector3(Random.Range(-1.5f, 0.5f), -0.62f, 0);
			GameObject clone = Instantiate(heroObject, heroPosition, Quaternion.identity) as GameObject;
			clone.GetComponent<DungeonHeroControl>().heroIdNum = i;
			heroAmount++;
		}
	}

	public void HeroAmountCount()
	{
		heroAmount -= 1;
		if (heroAmount == 0)
		{
			dungeonStageManagerScript.dungeonCondition = "stop";
			dungeonStageManagerScript.GameOverOpen();
			MissionManager.Instance.MissionDataSave("dungeonPlay", 1);
		}
	}
}
