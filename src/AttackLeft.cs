/*
 * Destroys each object tagged "EnemyLeft" that stays inside this trigger while enemyCheckCondition
 * is "check", then spawns EnemyManager's first left destroy effect, its left attack effect and its
 * added effect around the hit box.
 */
using UnityEngine;

/// <summary>
/// Hit box on the hero's left side, AttackRight mirrored: it only kills "EnemyLeft" enemies while
/// HeroDefenseManager holds enemyCheckCondition at "check".
/// </summary>
public class AttackLeft : MonoBehaviour
{
	public string enemyCheckCondition;
	EnemyManager enemyManagerScript;

	void Awake()
	{
		enemyManagerScript = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
	}

	void Start()
	{
		// Starts at "ready", so no enemy is killed until another script switches the flag to
		// "check".
		enemyCheckCondition = "ready";
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (enemyCheckCondition == "check")
		{
			if (other.tag == "EnemyLeft")
			{
				Destroy(other.gameObject);
				// Smoke sits 0.2 left of and below the box, the attack sprite 0.1 left, the added
				// effect at its centre.
				Vector3 smokeVector = new Vector3(gameObject.transform.position.x - 0.2f, gameObject.transform.position.y - 0.2f, 0);
				Instantiate(enemyManagerScript.enemyDestroyLeft[0], smokeVector, Quaternion.identity);

				Vector3 spriteVector = new Vector3(gameObject.transform.position.x - 0.1f, gameObject.transform.position.y, 0);
				Instantiate(enemyManagerScript.attackEffectLeft, spriteVector, Quaternion.identity);

				Vector3 textVector = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
				Instantiate(enemyManagerScript.attackEffectAdd, textVector, Quaternion.identity);
			}
		}
	}
}
