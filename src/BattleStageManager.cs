using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SA.Android.GMS.Games;
using SA.Common.Pattern;

public class BattleStageManager : MonoBehaviour {
    public string battleCondition;          // 몬스터 남아있음 체크
    public string battleResult;          // 몬스터 남아있음 체크
    public int heroAmountNum;               // 배틀 중 몬스터 수
    public int godListNum;                // 스테이지 번호
    public int godLevelNum;             // 스테이지 레벨
    public int godClearCheck;           // 해당 몬스터 첫 클리어 여부

    public UILabel godLevelLabel;

    public GameObject exitPopupObject;          // 나가기 팝업

    // 보유 포인트 표시하기
    public UILabel goldLabel;
    public UILabel rubyLabel;
    public UILabel stoneLabel;
    public int sumGoldNum;
    public int sumRubyNum;
    public int sumStoneNum;


    public int gameSpeed;               // 게임 배속

    // 개봉점수 광고 팝업
    public GameObject adViewCheckPop;

    // 배속 마크
    public GameObject speedPlayMark;

    public GameObject freeSpeedUpBt;
    public GameObject paidSpeedUpBt;

    public GameObject bottomUiObject;

    public UILabel speedUpCountNowLabel;

    public UILabel rewardStoneNumLabel;         // 배틀 중 쌓은 보상 포인트 표시


    public UISprite speedUpBtSprite;            // 배속 버튼 배경 스프라이트 프리폽
    public UISprite speedUpBtSprite2;            // 배속 버튼 배경 스프라이트 프리폽

    // 몬스터 사망시 출력되는 게임 오버 팝업 오브젝트
    public GameObject gameOverPopup;
    public GameObject gameOverPopupContents;

    public int DefeatStonePoint;            // 패배시 보상 수치

    string adCheck;                 // 광고 시체크
    int uiRewardStoneNum;           // 배틀 중 UI에 표시되는 보상 수치
    int speedUpCountNowNum;         // 현재 배속 가능 횟수


    // 몬스터 대미지 이펙트
    public GameObject damageEffect;

    public GameObject destroyEffect;

    // 광고 객체 생성
    AdMobBanner admobBannerManagerScript;
    UnityAdsBattleManager unityAdsBattleManagerScript;


    /// <summary>
    /// The object names AdmobManager, UnityAdsBattleManager and the stage info must exist before
    /// the battle scene's Start methods run.
    /// </summary>
    void Awake()
    {
        // 클래스 연결
        admobBannerManagerScript = GameObject.Find("AdmobManager").GetComponent<AdMobBanner>();
        unityAdsBattleManagerScript = GameObject.Find("UnityAdsBattleManager").GetComponent<UnityAdsBattleManager>();

        // 출격하는 몬스터 종류와 레벨 받아오기
        godListNum = StageInfoManager.Instance.godListNum;
        godLevelNum = StageInfoManager.Instance.godLevelNum;

        //몬스터 레벨 표시
        godLevelLabel.text = godLevelNum + "";

        godClearCheck = StatController.instance.GetPrefsInt("godMonsterClear" + godListNum);

        // 랜덤으로 보상 포인트 수치 정하기
        int RandomDefeatStonePoint = Random.Range(1, 4);
        DefeatStonePoint = RandomDefeatStonePoint;
    }

    // Use this for initialization
    void Start () {
        // Stays stopped until GodBattleControl reaches its idle position and sets it to play.
        battleCondition = "stop";       // 게임 시작시 몬스터 등장 중지


        // 브금 틀기
        BgmStater();

        // 무한 배속을 사용하는지 확인
        int speedUpInfinite = StatController.instance.GetPrefsInt("speedUpInfinite");

        // A value of 0 means the player has no unlimited speed-up, so the counted free button is
        // shown instead.
        if (speedUpInfinite == 0)
        {
            paidSpeedUpBt.SetActive(false);
            freeSpeedUpBt.SetActive(true);
        }
        else
        {
            paidSpeedUpBt.SetActive(true);
            freeSpeedUpBt.SetActive(false);
        }


        // 광고 유무에 따른 하단 UI 모션
        BottomUiMoving();


        // 게임 속도 초기화
        gameSpeed = 1;

        // 현재 배속 횟수 체크
        SpeedUpAvailibleCheck();
    }

    // 광고보고 배속 충전하기 버튼 표시 온오프
    public void SpeedUpAvailibleCheck()
    {
        // 현재 몇 번 사용 가능한지 확인
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        speedUpCountNowLabel.text = speedUpCountNowNum + "";
    }

    // 속도업 버튼 터치
    public void SpeedUpStart()
    {
        SpeedUpAvailibleCheck();

        // 속도업이 가능한 상황일 때만 속도업 가능
        if (speedUpCountNowNum >= 1 &&  gameSpeed == 1)
        {
            speedUpCountNowNum -= 1;

            // 남은 횟수 기억하기
            StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);

            // 버튼 스프라이트 변경
            speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";

            // 배속하기
            Time.timeScale = 2.0f;

            // 배속 체크
            gameSpeed = 2;      

            // 배속 표시 UI
            speedPlayMark.SetActive(true);

            // 변경된 속도가 표시되도록 갱신
            SpeedUpAvailibleCheck();

            // 해금 업적 : 배속 사용한적 있다
            int checkNum = StatController.instance.GetPrefsInt("UsedSpeedUp");
            if(checkNum == 0)
            {
                StatController.instance.SetPrefs("UsedSpeedUp", 1);
                // The achievement unlocks only the first time, guarded by the UsedSpeedUp flag.
                UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");
            }
        }

        // 속도업을 더 못할 때는 광고 보고 충전할지 물어보는 팝업
        else if (speedUpCountNowNum == 0 && gameSpeed == 1)
        {
            adViewCheckPop.SetActive(true);    // 광고 시청 체크 팝업
        }
    }

    //무제한 속도업 모드일 경우
    public void SpeedUpStartInfinite()
    {
        // 배속하기
        Time.timeScale = 2.0f;

        // 배속 체크
        gameSpeed = 2;

        // 배속 표시 UI
        speedPlayMark.SetActive(true);

        // 버튼 스프라이트 변경
        speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run" ;


        // 해금 업적 : 배속 사용한적 있다
        int checkNum = StatController.instance.GetPrefsInt("UsedSpeedUp");
        if (checkNum == 0)
        {
            StatController.instance.SetPrefs("UsedSpeedUp", 1);
            UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");
        }
    }

    // 광고보고 배속 충전 차지 체크
    public void ClickChageSpeedUp()
    {
        // 광고 보기
        unityAdsBattleManagerScript.ShowRewardedAd();

        // 차지 체크 팝업 닫기
        CancelChageSpeedUp();
    }

    // 광고보고 배속 충전 차지 체크 취소
    public void CancelChageSpeedUp()
    {
        adViewCheckPop.SetActive(false);
    }


    // 배틀 스테이지 브금 틀기
    void BgmStater()
    {
        SoundManager.Instance.Stop();
        SoundManager.Instance.PlayMusic(SoundManager.Instance.godBattleBgm, true);
    }

    // 광고 유무에 따른 하단 UI 모션
    void BottomUiMoving()
    {
        // 저장된 값은 텍스트이므로 스트링에 담기
        string getbonus = StatController.instance.GetPrefsString("AdmobCheck");

        // Only the exact text "off" lowers the bar by 45. Any other value leaves it in place.
        if (getbonus == "off")
        {
            // ON이면 위치가 원래대로, OFF 이면 광고 UI 만큼 아래로 내림
            bottomUiObject.transform.DOLocalMove(new Vector3(0, -45, 0), 0.3f).SetEase(Ease.Linear).SetRelative();        // 지정된 capacity로 움직이는 코드
        }
    }

    // 강제로 종료하게 하기
    public void OpenExitPopup()
    {
        exitPopupObject.SetActive(true);
    }

    public void CloseExitPopup()
    {
        exitPopupObject.SetActive(false);
    }

    public void ExitBattleStage()
    {
        SceneManager.LoadScene("Village");
    }


    // 습득한 코인 수치 표시하기
    void RefreshPointLabel()
    {

        // 최상단 포인트 바
        int intGold = (int)CoinManager.Instance.Coins;
        goldLabel.text = GetCommaText(intGold);

        int intRuby = (int)CoinManager.Instance.Rubys;
        rubyLabel.text = GetCommaText(intRuby);

        int intStone = (int)CoinManager.Instance.Stones;
        stoneLabel.text = GetCommaText(intStone);
    }


    // 포인트 콤마 함수
    public string GetCommaText(int number)
    {
        // With "#,##0" a value of 0 formats as "0", and 12345 gives "12,345".
        return string.Format("{0:#,##0}", number);
    }

    // 몬스터 사망하면 게임 오버 팝업 팝업터
    public void GameOverOpen()
    {
        gameOverPopup.SetActive(true);
    }
    public void GameOverOpen_Contents()
    {
        gameOverPopupContents.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        // Refreshed every frame instead of only on coin changes.
        RefreshPointLabel();

        //백버튼을 누르면
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 나가기 팝업 띄우기

            OpenExitPopup();
        }
    }
}
