using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.SceneManagement;

public class BattleListItem : MonoBehaviour
{
    public int godListNum;
    public int godLevelNum;         // 현재 몬스터의 레벨 숫자
    int battleCostNum;              // 배틀 코스트


    public UISprite godSprite;
    public UILabel godLevelNumLabel;
    public UILabel battleCostLabel;
    public GameObject playBtObject;


    RareHeroManager rareHeroManagerScript;


    /// <summary>
    /// Runs on each activation so the cost and level follow changes made since the last opening.
    /// </summary>
    void OnEnable()
    {
        // 클래스 연결
        rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();


        // 몬스터 스텟 새로고치기
        RefreshMonsterStat();
    }

    // Use this for initialization
    void Start()
    {

    }


    // 몬스터 스텟 새로고치기
    void RefreshMonsterStat()
    {
        // 몬스터별 첫 클리어 체크
        int godMonsterClearCheck = StatController.instance.GetPrefsInt("godMonsterClear" + godListNum);

        // 신규 몬스터는 1000, 기클리어 몬스터는 만 코스트, 1~6번 몬스터는 만 코스트, 7~10 번 몬스터는 3만 코스트
        if(godMonsterClearCheck == 1)
        {
            battleCostNum = 1000;
        }
        else if(godListNum < 7)
        {
            battleCostNum = 10000;
        }
        else
        {
            battleCostNum = 30000;
        }
        // 배틀 코스트
        battleCostLabel.text = battleCostNum + "";

        //몬스터 썸네일 스프라이트
        godSprite.spriteName = "godMon" + godListNum.ToString();


        // 몬스터 레벨
        godLevelNum = StatController.instance.GetPrefsInt("godMonsterLevel" + godListNum.ToString());
        godLevelNumLabel.text = godLevelNum.ToString();

    }

    // GO BATTLE 버튼 터치
    public void GoGodBattle()
    {
        // The coin check is done first, so a player short of coins sees the coin message even if
        // no hero is unlocked.
        if (battleCostNum <= CoinManager.Instance.Coins)
        {
            // 활성화된 영웅이 있을 때만 출전 가능
            if (rareHeroManagerScript.activatedHeroAmount != 0)
            {
                // 배틀 코스트 차감
                CoinManager.Instance.RemoveCoins(battleCostNum);

                // 몬스터 숫자와 레벨 파라미터 게임 로딩 시사용하기 위해 기억
                StageInfoManager.Instance.godListNum = godListNum;
                StageInfoManager.Instance.godLevelNum = godLevelNum;

                // 배틀스테이지 씬으로 로드
                SceneManager.LoadScene("Battle");

                // 영웅 판매 활성화 비활성화
                HeroInfoManager.Instance.monsterDefenseMode = false;
            }
            else
            {
                rareHeroManagerScript.MentShowHero();
            }
        }
        else
        {
            rareHeroManagerScript.MentShowGold();
        }
    }

    void RareHeroDataSetting()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
