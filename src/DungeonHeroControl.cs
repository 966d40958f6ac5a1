/*
 * Runs one dungeon hero: its stats come from HeroInfoManager at index heroIdNum-1, HeroAttack
 * repeats at the hero's speed and hits the slime 0.9 s after spawning its effect, and each rival
 * attack effect touching it costs monsterAttackPower energy until HeroTeamManager is told it fell.
 */
using UnityEngine;

/// <summary>
/// Basic hero in the dungeon team (HeroTeamManager sets heroIdNum). Attacks the floor's slime
/// while the dungeon plays and loses monsterAttackPower to each slime attack effect that reaches it.
/// </summary>
public class DungeonHeroControl : MonoBehaviour
{
	public int heroIdNum;
	int heroNowEnergy;
	int attackPower;
	bool destroyCheck;

	DungeonStageManager dungeonStageManagerScript;
	SlimeManager slimeManagerScript;
	HeroTeamManager heroTeamManagerScript;

	void Awake()
	{
		dungeonStageManagerScript = GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>();
		slimeManagerScript = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
		heroTeamManagerScript = GameObject.Find("HeroTeamManager").GetComponent<HeroTeamManager>();
	}

	void Start()
	{
		// heroIdNum must be set before Start, as HeroTeamManager does right after Instantiate; 3
		// gives sprite "hero3" and stats at index 2.
		GetComponent<tk2dSprite>().SetSprite("hero" + heroIdNum);
		attackPower = HeroInfoManager.Instance.heroAttackNum[heroIdNum - 1];
		heroNowEnergy = HeroInfoManager.Instance.heroEnergyNum[heroIdNum - 1];
		InvokeRepeating("HeroAttack", Random.Range(0.5f, 1.5f), HeroInfoManager.Instance.heroSpeedNum[heroIdNum - 1]);
	}

	void HeroAttack()
	{
		if (dungeonStageManagerScript.dungeonCondition == "play")
		{
			Instantiate(heroTeamManagerScript.heroAttackEffect, transform.position, Quaternion.identity);
			Invoke("SlimeDamage", 0.9f);
		}
	}

	void SlimeDamage()
	{
		// Checked again at hit time, because the run may have stopped or the slime may be gone
		// during the 0.9 s wait.
		if (dungeonStageManagerScript.dungeonCondition == "play" && slimeManagerScript.slimeControlScript != null)
		{
			slimeManagerScript.slimeControlScript.SlimeDamage(attackPower);
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (other.GetComponent<AttackEffectRival>() != null && dungeonStageManagerScript.dungeonCondition == "play" && destroyCheck == false)
		{
			Destroy(other.gameObject);
			Instantiate(heroTeamManagerScript.heroDamageEffect, transform.position, Quaternion.identity);

			// With 130 energy and monsterAttackPower 50, energy goes 80, 30, then -20, so the
			// third hit removes the hero.
			heroNowEnergy -= dungeonStageManagerScript.monsterAttackPower;
			if (heroNowEnergy <= 0)
			{
				destroyCheck = true;
				Destroy(gameObject);
				heroTeamManagerScript.HeroAmountCount();
			}
		}
	}
}
