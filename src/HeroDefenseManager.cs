/*
 * Controls the hero in defense mode. Each tap handler faces the hero toward one side and shows the
 * attack frame for 0.1 s. It also opens the matching hit zone for 0.1 s by setting its
 * enemyCheckCondition to "check" and later "ready". HeroDamage is called by enemies that finish
 * their move. It shakes the sprite unless a shake is already running, and spawns a damage effect
 * every time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HeroDefenseManager : MonoBehaviour
{
    int heroNum;
    public tk2dSprite heroSprite;
    public GameObject attackLeftBt, attackRightBt;
    public GameObject heroDamageEffect;
    bool damageIng;
    //자동참고 변수//
    AttackRight attackRightScript;
    AttackLeft attackLeftScript;
    // Use this for initialization
    void Awake()
    {
         // Both lookups use exact scene object names and must succeed in Awake, before any tap
         // arrives.
         attackRightScript = GameObject.Find("AttackRight").GetComponent<AttackRight>();
         attackLeftScript = GameObject.Find("AttackLeft").GetComponent<AttackLeft>();     
    }
    void Start()
    {
        damageIng = false;
    }
    public void HeroDamage()
    {
        if (damageIng == false)
        {
            damageIng = true;
            // The shake packs 100 vibrations into 0.1 s. damageIng prevents overlapping shakes,
            // but the damage effect below still spawns for every hit.
            heroSprite.gameObject.transform.DOShakePosition(0.1f, 0.4f, 100, 2f, false, false).SetEase(Ease.InOutCubic).OnComplete(DamageClear).SetRelative();
        }
        Vector3 effecctVector = new Vector3(gameObject.transform.position.x-0.6f, gameObject.transform.position.y-0.2f, 0);
        Instantiate(heroDamageEffect, effecctVector, Quaternion.identity);      
    }
    void DamageClear()
    {
        damageIng = false;
    }
    public void AttackLeftAction()
    {       
        // Facing left means x scale 1 and sprite x -0.2. Right-facing uses -1 and 0.2.
        FlipCharacter(1, -0.2f);
        // Restarting the coroutine keeps the attack frame for a full 0.1 s after the latest tap,
        // so an older reset cannot swap the sprite back early.
        StopCoroutine("ResetHeroSprite");
        StartCoroutine("ResetHeroSprite");
        attackLeftScript.enemyCheckCondition = "check";
        // A repeated tap stops the earlier reset, so the newest attack keeps its whole window.
        StopCoroutine("ResetAttackLeftCondition");
        StartCoroutine("ResetAttackLeftCondition");
    }
    IEnumerator ResetAttackLeftCondition()
    {
        yield return new WaitForSeconds(0.1f);
        attackLeftScript.enemyCheckCondition = "ready";
    }
   
    public void AttackRightAction()
    {       
        FlipCharacter(-1, 0.2f);
        StopCoroutine("ResetHeroSprite");
        StartCoroutine("ResetHeroSprite");
        // The zone opens before its reset is restarted, so the 0.1 s window counts from this tap.
        attackRightScript.enemyCheckCondition = "check";
        StopCoroutine("ResetAttackRightCondition");
        StartCoroutine("ResetAttackRightCondition");
    }
    IEnumerator ResetAttackRightCondition()
    {
        yield return new WaitForSeconds(0.1f);
        attackRightScript.enemyCheckCondition = "ready";
    }
    public void FlipCharacter(int value,float value2)
    {
        // Absolute values overwrite the x scale and x local position, while y and z keep their
        // current values.
        Vector3 heroScale = heroSprite.gameObject.transform.localScale;
        heroScale.x = value;
        heroSprite.gameObject.transform.localScale = heroScale;

        Vector3 heroPosition = heroSprite.transform.localPosition;
        heroPosition.x = value2;
        heroSprite.transform.localPosition = heroPosition;
    }//FlipCharacter_ENd
    IEnumerator ResetHeroSprite()
    {
        // The attack frame shows for 0.1 s of scaled time, then the idle sprite returns.
        heroSprite.SetSprite("hero1_ani2");
        yield return new WaitForSeconds(0.1f);
        heroSprite.SetSprite("hero1");
    }
    // Update is called once per frame
    void Update()
    {
      
    }//Update_Ed
}
