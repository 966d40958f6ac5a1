/*
 * Spawns defense-mode enemies on two timers. Right enemies appear 7 units right of this object
 * every 1.6 s, starting at 0.7 s. Left enemies appear 8.2 units left every 2.2 s, starting at 0.5
 * s. AttackRight also reads the hit-effect prefabs held here.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public GameObject[] defenseEnemyRightSet,defenseEnemyLeftSet;
    public GameObject[] enemyDestroyRight, enemyDestroyLeft;
    public GameObject attackEffectRight, attackEffectLeft;
    public GameObject attackEffectAdd;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("EnemyRightInstantiate", 0.7f, 1.6f);
        InvokeRepeating("EnemyLeftInstantiate", 0.5f, 2.2f);
    }
    void EnemyRightInstantiate()
    {
        Vector3 enemyRightVector = new Vector3(gameObject.transform.position.x + 7, gameObject.transform.position.y - 0.2f, 0);
        // Only element 0 of each set is spawned.
        Instantiate(defenseEnemyRightSet[0], enemyRightVector, Quaternion.identity);
    }
    void EnemyLeftInstantiate()
    {
        Vector3 enemyRightVector = new Vector3(gameObject.transform.position.x -8.2f, gameObject.transform.position.y - 0.2f, 0);
        Instantiate(defenseEnemyLeftSet[0], enemyRightVector, Quaternion.identity);
    }
    // Update is called once per frame
    void Update()
    {

    }
}//class..
