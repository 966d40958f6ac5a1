/*
 * Right-side hit zone. While its condition reads "check", every overlapping object tagged
 * EnemyRight is destroyed and replaced by a smoke burst, an attack sprite and a text effect, all
 * taken from EnemyManager's prefabs. HeroDefenseManager sets "check" when the player taps and sets
 * "ready" again 0.1 s later.
 */
using UnityEngine;

public class AttackRight : MonoBehaviour
{
    public string enemyCheckCondition;
    EnemyManager enemyManagerScript;
    // Use this for initialization
    void Awake()
    {
        enemyManagerScript = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
    }

    void Start()
    {
        enemyCheckCondition = "ready";
    }
    void OnTriggerStay2D(Collider2D other)
    {
        // OnTriggerStay2D fires on every physics step while an overlap lasts. This means enemies
        // already inside the zone are hit during the window, not only ones that enter it then.
        if(enemyCheckCondition=="check")
        {
            if (other.tag == "EnemyRight")
            {
                Destroy(other.gameObject);
                Vector3 smokeVector = new Vector3(gameObject.transform.position.x+0.2f, gameObject.transform.position.y-0.2f, 0);
                // Only element 0 of enemyDestroyRight is ever used.
                Instantiate(enemyManagerScript.enemyDestroyRight[0], smokeVector, Quaternion.identity);

                Vector3 spriteVector = new Vector3(gameObject.transform.position.x + 0.1f, gameObject.transform.position.y+0.0f, 0);
                Instantiate(enemyManagerScript.attackEffectRight, spriteVector, Quaternion.identity);

                Vector3 textVector = new Vector3(gameObject.transform.position.x+ 0f, gameObject.transform.position.y, 0);
                Instantiate(enemyManagerScript.attackEffectAdd, textVector, Quaternion.identity);
            }
        }
    }//Onceoll
    void Update()
    {

    }//Update..
}//class..
