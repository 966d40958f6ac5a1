/*
 * Controls one dungeon slime. From Start it spawns one of three attack effects every
 * monsterAttackSpeed seconds while the dungeon is "play". Unless monsterType is "monster", it also
 * plays an idle scale pulse. SlimeDamage, given a hero's attack value, shows a floating damage
 * number, shakes once at a time, sometimes spawns a hit effect, and passes the damage to
 * SlimeManager.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyControl : MonoBehaviour
{
    public string monsterType;
    bool damageIng;
    public tk2dTextMesh damageNumLabel;
    SlimeManager slimeManagerScript;
    DungeonStageManager dungeonStageManagerScript;
    // Use this for initialization
    void Awake()
    {
        slimeManagerScript = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
        dungeonStageManagerScript = GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>();
    }
    void Start()
    {
        // The interval is read once here, and the first call fires immediately.
        InvokeRepeating("SlimeAttack", 0, dungeonStageManagerScript.monsterAttackSpeed);
        damageIng = false;
        if(monsterType!="monster")
        {
            SlimeLiveMotion();
        }       
    }
    void SlimeAttack()
    {
        if(dungeonStageManagerScript.dungeonCondition=="play")
        {
            Vector3 slimeVector = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.2f, 0);
            // The integer Range excludes its upper bound, giving 0 to 2. slimeAttackEffect
            // therefore needs at least three entries.
            int arrRandom = Random.Range(0, 3);
            Instantiate(slimeManagerScript.slimeAttackEffect[arrRandom], slimeVector, Quaternion.identity);
        }
    }
    public void SlimeDamage(int heroAttack)
    {
        int plusString = heroAttack;
        // The text is set on the template label before the clone below, so the clone carries the
        // number.
        damageNumLabel.text = "-"+plusString.ToString();
        // damageIng blocks a second shake until DamageClear runs when the current shake completes.
        if (damageIng == false)
        {
            damageIng = true;
            gameObject.transform.DOShakePosition(0.08f, 0.08f, 1, 2f, false, false).SetEase(Ease.InOutCubic).OnComplete(DamageClear).SetRelative();
        }
        Vector3 effectVector = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.2f, 0);
        int randomEm = Random.Range(0, 4);

        // At gameSpeed 2 or 3 no hit effect spawns. At other speeds the chance is 1 in 7, from the
        // values 0 to 6.
        if(dungeonStageManagerScript.gameSpeed>1 && dungeonStageManagerScript.gameSpeed < 4)
        {
        }
        else
        {
            int emActive = Random.Range(0,7);
            if (emActive == 0)
            {
                Instantiate(slimeManagerScript.damageEffect, effectVector, Quaternion.identity);
            }
        }
        Vector3 labelVector = new Vector3(gameObject.transform.position.x - 0.35f, gameObject.transform.position.y + 0.6f, 0);
        Instantiate(damageNumLabel, labelVector, Quaternion.identity);

        // After the dungeon stops, hits still show effects but no longer reduce slime energy.
        if (dungeonStageManagerScript.dungeonCondition != "stop")
        {
            slimeManagerScript.SlimeReduceEnergy(heroAttack);
        }
    }
    void DamageClear()
    {
        damageIng = false;
    }
    void SlimeLiveMotion()
    {
        // This runs 30 yoyo loops of +0.05 scale at 0.6 s each, 18 s in total. Because the loop
        // count is even, the slime ends at its starting scale.
        gameObject.transform.DOScale(0.05f, 0.6f).SetEase(Ease.InOutQuad).SetLoops(30, LoopType.Yoyo).SetRelative();
    }
    // Update is called once per frame
    void Update()
    {

    }//Update..
}
