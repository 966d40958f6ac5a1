using UnityEngine;

/// <summary>
/// Rare hero in the god battle (BattleHeroManager.rareHeroCharacter prefabs, heroIdNum set per
/// prefab). Attacks while the battle plays and loses energy to the god's attack effects.
/// </summary>
public class BattleHeroControl : MonoBehaviour
{
	public int heroIdNum;           // 희귀 영웅 번호 (1부터)
	int heroNowEnergy;
	int attackPower;
	bool destroyCheck;

	BattleStageManager battleStageManagerScript;
	BattleHeroManager battleHeroManagerScript;
	GodManager godManagerScript;

	void Awake()
	{
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
		battleHeroManagerScript = GameObject.Find("BattleHeroManager").GetComponent<BattleHeroManager>();
		godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
	}

	void Start()
	{
		attackPower = HeroInfoManager.Instance.rareHeroAttackNum[heroIdNum - 1];
		heroNowEnergy = HeroInfoManager.Instance.rareHeroEnergyNum[heroIdNum - 1];
		InvokeRepeating("HeroAttack", Random.Range(0.5f, 1.5f), HeroInfoManager.Instance.rareHeroSpeedNum[heroIdNum - 1]);
	}

	void HeroAttack()
	{
		if (battleStageManagerScript.battleCondition == "play")
		{
			Vector3 effectPosition = new Vector3(transform.position.x, transform.position.y + 0.3f, 0);
			Instantiate(battleHeroManagerScript.rareHeroAttackEffect[heroIdNum - 1], effectPosition, Quaternion.identity);

			// The hit lands when the effect reaches the monster.
			Invoke("GodDamage", 0.9f);
		}
	}

	void GodDamage()
	{
		if (battleStageManagerScript.battleCondition == "play")
		{
			godManagerScript.godBattleControlScript.MonsterDamage(attackPower);
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		BattleAttackGod godAttack = other.GetComponent<BattleAttackGod>();
		if (godAttack != null && battleStageManagerScript.battleCondition == "play" && destroyCheck == false)
		{
			godAttack.DestroyEffect();
			Instantiate(battleHeroManagerScript.heroDamageEffect, transform.position, Quaternion.identity);

			heroNowEnergy -= godManagerScript.godAttackNumFinal;
			if (heroNowEnergy <= 0)
			{
				destroyCheck = true;
				Destroy(gameObject);
				battleHeroManagerScript.HeroAmountCount();
			}
		}
	}
}
