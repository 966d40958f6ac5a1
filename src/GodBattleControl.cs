using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class GodBattleControl : MonoBehaviour
{
    Animator anim;

    public string monsterType;         // 몬스터 종류가 슬라임인지 일반이인지 체크

    bool damageIng;                 // 대미지 입히는 중복 플레이 방지를 위한 과정
    public tk2dTextMesh damageNumLabel;         // 대미지 수 표시


    BattleStageManager battleStageManagerScript;
    GodManager godManagerScript;


    void Awake()
    {
        // 클래스 연결
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
    }

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

        // Walks in first; the idle state is set only after the entry move finishes.
        anim.SetBool("Idle", false);
        anim.SetBool("Walk", true);

        MovingToReady();
    }

    void MovingToReady()
    {
        // Moves 1.8 units left over 1.2 s, then IdleCondition starts the fight.
        this.transform.DOMove(new Vector3(-1.8f, 0, 0), 1.2f, false).OnComplete(IdleCondition).SetRelative();
    }

    void IdleCondition()
    {
        anim.SetBool("Walk", false);
        anim.SetBool("Idle", true);

        godManagerScript.godEnergySet.SetActive(true);


        // The loop starts one second after arrival.
        Invoke("AttackLoop", 1.0f);  

        // Setting play here is what lets attacks and damage take effect.
        battleStageManagerScript.battleCondition = "play";


        // 몬스터 스피드 UI 에 따라 몬스터의 공격 주기 다르게
        InvokeRepeating("GodAttack", 0.0f, godManagerScript.godSpeedNumFinal);

    }

    void GodAttack()
    {
        if (battleStageManagerScript.battleCondition == "play") 
        {
            float xBase = this.gameObject.transform.position.x;
            float yBase = this.gameObject.transform.position.y + 0.7f;
          
            Vector3 effectPosition = new Vector3(xBase, yBase, 0.0f);

            // 몬스터 공격 이펙트는 종류 3가지 중에 랜덤하게 하나가 출력됨
            int randomAttack = Random.Range(0,3);
            GameObject clone = Instantiate(godManagerScript.godAttackEffect[randomAttack], effectPosition, Quaternion.identity) as GameObject;
        } 
    }
    
    // 무한 어택 루프
    void AttackLoop()
    {
        StartCoroutine("AttackCondition");
    }

    // 코루틴 : 공격 준비
    IEnumerator AttackCondition()
    {
        anim.SetBool("Idle", false);
        anim.SetBool("Attack", true);

        // 공격 준비 표시 후 0.3초 뒤에 공격
        yield return new WaitForSeconds(0.3f);

        anim.SetBool("Attack", false);
        anim.SetBool("Idle", true);

        // 연속 공격 간격
        yield return new WaitForSeconds(0.2f);

        // The loop ends once the battle leaves play and does not restart by itself.
        if (battleStageManagerScript.battleCondition == "play")
        {
            AttackLoop();
        }
    }

    // 몬스터 사망 모우션
    public void DeadCondition()
    {
        anim.SetBool("Idle", false);
        anim.SetBool("Dead", true);
    }


    // 받은 대미지
    public void MonsterDamage(int heroAttack)
    {
        int damageNum = heroAttack;

        // 대미지 수 갱신 표시
        damageNumLabel.text = "-" + damageNum;

        // 대미지 수치 이펙트
        if (damageIng == false)
        {
            damageIng = true;
            gameObject.transform.DOShakePosition(0.08f, 0.08f, 1, 2.0f, false, false).SetEase(Ease.InOutCubic).OnComplete(DamageClear).SetRelative();        // 지정된 capacity로 움직이는 코드
        }


        float damageLabelPosBase = gameObject.transform.position.x;
        float damageLabelPosBase2 = gameObject.transform.position.y;

        Vector3 damegeEffectPosition = new Vector3(damageLabelPosBase, damageLabelPosBase2 - 0.2f, 0.0f);


        float damageLabelPos = gameObject.transform.position.x - 0.8f;
        float damageLabelPos2 = gameObject.transform.position.y + 1.4f;

        Vector3 damageNumPosition = new Vector3(damageLabelPos, damageLabelPos2, 0.0f);
        // The damage label is cloned from a template and positioned up and to the left of the
        // monster.
        tk2dTextMesh clone2 = Instantiate(damageNumLabel, damageNumPosition, Quaternion.identity) as tk2dTextMesh;


        // 게임이 멈춘 상황일 때는 데미지 표시 안함(특히, 강제 종료 시 마이너스 숫자가 표출되기 때문에)
        if (battleStageManagerScript.battleCondition != "stop")
        {
            godManagerScript.MonsterEnergyReduce(heroAttack);
        }
    }

    void DamageClear()
    {
        damageIng = false;
    }

    // 몬스터 살아있을 때 모션
    void SlimeLiveMotion()
    {
        // With 30 loops this runs about 18 seconds and ends at the original scale because the
        // count is even. Nothing shown calls this method.
        gameObject.transform.DOScale(0.05f, 0.6f).SetEase(Ease.InOutQuad).SetLoops(30, LoopType.Yoyo).SetRelative();        // 지정된 capacity로 움직이는 코드
    }

    // Update is called once per frame
    void Update()
    {
    }
}
