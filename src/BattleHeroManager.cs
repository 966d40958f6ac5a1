using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BattleHeroManager : MonoBehaviour
{  
    public GameObject[] rareHeroCharacter;          // 전체 영웅 캐릭터
    public GameObject[] rareHeroAttackEffect;       // 전체 영웅 공격 이펙트
    public GameObject heroDamageEffect;         // 영웅 대미지 이펙트


    private Vector3 MonsterPosition;            // 영웅 위치 벡터
    private Vector3 effectPosition;             // 이펙트 위치 벡터


    public tk2dUIProgressBar progressBar;           // 프로그래스바

    public int rareHeroTypeAmount;        // 희귀 영웅의 전체 종류 카운트
    public int rareHeroGetAmount;         // 희귀 영웅 획득 카운트
    public int heroAmount;            // 전투 중 영웅 수치 카운트

    public UILabel heroAmountNumLabel;          // 배틀 중 영웅 수 표시

    public int[] activatedHeroCheck;
    public int activatedHeroAmount;

    int countNum;


    BattleStageManager battleStageManagerScript;


    void Awake()
    {
        // 클래스 연결
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();

    }

    // Use this for initialization
    void Start()
    {
        heroAmount = 0;         // 시작 시 몬스터 수 초기화

        // 전체 영웅 타입 개수 받아오기
        rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
        
        // 영웅 소환
        RareHeroInitialize();


    }

    /// <summary>
    /// A hero counts as unlocked when its level is not zero. The first pass sizes the array and the
    /// second pass fills it.
    /// </summary>
    public void RareHeroInitialize()
    {
        // 몇 개의 영웅이 활성화되었는지 체크하는 변수
        activatedHeroAmount = 0;
        countNum = 0;
        
        // 활성화된 영웅이 몇 개인지 카운트
        for (int i = 0; i < rareHeroTypeAmount ; i++)
        {
            if(HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
            {
                activatedHeroAmount++;
            }
        }

        // 활성화된 영웅의 개수만큼 활성화된 영웅의 위치를 기억하는 변수 생성
        activatedHeroCheck = new int[activatedHeroAmount];


        // 활성화된 영웅들만 활성화된 영웅 체크 배열에 순서대로 배치
        for (int i = 0; i < rareHeroTypeAmount; i++)
        {
            if ( HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
            {
                // Stores the hero number from 1 upward, so 0 never means a hero. For example,
                // unlocked indexes 0 and 3 give {1, 4}.
                activatedHeroCheck[countNum] = i + 1;

                // 영웅 하나씩 출현
                float monsterRandomPos = Random.Range(-5.5f, 0.5f);

                MonsterPosition = new Vector3(monsterRandomPos, -0.62f, 0.0f);

                // rareHeroCharacter must have at least rareHeroTypeAmount entries.
                GameObject clone = Instantiate(rareHeroCharacter[i], MonsterPosition, Quaternion.identity) as GameObject ;

                // 체크하는 숫자 1씩 추가
                countNum++;
                heroAmount++;
            }
        }

        // 몬스터 수 표시
        heroAmountNumLabel.text = heroAmount + "";
    }


    // 영웅 사망수 집계 및 파괴 함수
    public void HeroAmountCount()
    {
        // 마지막 몬스터가 죽을 때 패배 판정
        if (heroAmount == 1)
        {
            // Checked at 1 rather than 0, so extra calls made after the loss go below zero without
            // triggering the defeat again.
            heroAmount -= 1;

            // UI 마지막 몬스터 수 표시
            heroAmountNumLabel.text = 0 + "";

            // 배틀 중지
            battleStageManagerScript.battleCondition = "stop";

            // 패배 표시
            battleStageManagerScript.battleResult = "lose";

            // 패배 문구 팝업
            battleStageManagerScript.GameOverOpen();
            battleStageManagerScript.GameOverOpen_Contents();
        }
        else
        {
            heroAmount -= 1;

            heroAmountNumLabel.text = heroAmount + "";
        }
    }



    // Update is called once per frame
    void Update()
    {

    }
}
