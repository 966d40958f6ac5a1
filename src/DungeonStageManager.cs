/*
 * Runs one dungeon floor session. Awake copies the current and cleared floor from
 * StageInfoManager. Start chooses the free or paid speed-up button, resets the totals, runs the
 * floor intro coroutine and starts the music. Each frame it refreshes the currency and hero-count
 * labels and opens the exit popup on Escape. EnemyControl reads dungeonCondition, gameSpeed and
 * monsterAttackSpeed from this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DungeonStageManager : MonoBehaviour
{
    //기본정보
    public int floorNum;
    public int clearFloorNum;
    public int heroAmount;
    public string stageType;
    /// <summary>
    /// Holds 1 at normal speed and 2 after a speed-up, matching the Time.timeScale set here.
    /// </summary>
    public int gameSpeed;
    public GameObject adViewCheckPop,speedPlayMark;
    public GameObject freeSpeedUpBt, paidSpeedUpBt;
    //몬스터정보
    public int monsterAttackPower;
    /// <summary>
    /// EnemyControl reads this once, as its repeating attack interval in seconds.
    /// </summary>
    public float monsterAttackSpeed;
    //보상정보
    public int monClearRuby;
    public int monClearGold;
    public int monClearStone;
    //UI 레이블
    public UILabel floorNumLabel,popFloorNumLabel;
    public UILabel goldLabel,rubyLabel, stoneLabel;
    public GameObject coverObject;
    public GameObject gameOverPopup;
    //합산
    public int sumGoldNum;
    public int sumRubyNum;
    public int sumStoneNum;
    //하단 UI정보
    public GameObject bottomUiObject;
    public UILabel heroCountNumLabel, addGoldNumLabel;
    public UILabel speedUpCountNowLabel;
    public UISprite speedUpBtSprite,speedUpBtSprite2;
    //저장용 변수
    int uiHeroCountNum, uiAddGoldPercentNum;
    int speedUpCountNowNum;
    //LastFloor
    public int maxFloorNum;
    public GameObject exitPopUp;
    //자동참조
    SlimeManager slimeManagerScript;
    HeroTeamManager heroTeamManagerScript;
    AdMobBanner admobBannerManagerScript;
    UnityAdsManager unityAdsManagerScript;
    /// <summary>
    /// Holds "play" while a floor is active and "stop" past the last floor. EnemyControl attacks
    /// only on "play" and skips energy reduction on "stop".
    /// </summary>
    public string dungeonCondition;
    string adCheck;
    // Use this for initialization
    void Awake()
    {
        // Each lookup uses an exact scene object name, and that object must exist when Awake runs.
        slimeManagerScript = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
        heroTeamManagerScript = GameObject.Find("HeroTeamManager").GetComponent<HeroTeamManager>();
        admobBannerManagerScript = GameObject.Find("AdmobManager").GetComponent<AdMobBanner>();
        unityAdsManagerScript = GameObject.Find("UnityAdsManager").GetComponent<UnityAdsManager>();
        floorNum = StageInfoManager.Instance.floorNum;
        clearFloorNum = StageInfoManager.Instance.clearFloorNum;
    }
    void Start()
    {
        // Any nonzero "speedUpInfinite" pref shows the paid button instead of the free one.
        int speedController = StatController.instance.GetPrefsInt("speedUpInfinite");
        if (speedController == 0)
        {
            paidSpeedUpBt.SetActive(false);
            freeSpeedUpBt.SetActive(true);
        }
        else
        {
            paidSpeedUpBt.SetActive(true);
            freeSpeedUpBt.SetActive(false);
        }
        sumGoldNum = 0;
        sumRubyNum = 0;
        gameSpeed = 1;
        // This is set before StageReset, so the floor check in DungeonSetting compares against
        // 700.
        maxFloorNum = 700;
        StageReset();
        BgmStater();

        uiAddGoldPercentNum = HeroInfoManager.Instance.powerUpNowNum_Gold + HeroInfoManager.Instance.guardianNowNum_4;
        addGoldNumLabel.text = uiAddGoldPercentNum.ToString();

        SpeedUpAvailibleCheck();
        BottomUiMoving();
    }//start_END
    void BgmStater()
    {
        SoundManager.Instance.Stop();
        SoundManager.Instance.PlayMusic(SoundManager.Instance.slimeDungeonBgm, true);
    }
    public void StageReset()
    {
        StartCoroutine("DungeonSetting");
    }
    IEnumerator DungeonSetting()
    {
        // Within the cap, the cover shows the floor number for 0.6 s, then slimes spawn, and after
        // a further 0.2 s the floor starts. Past the cap, the dungeon stops and the game-over
        // popup opens.
        if (floorNum <= maxFloorNum)
        {
            CoverOpen();
            yield return new WaitForSeconds(0.6f);
            CoverClose();
            slimeManagerScript.SlimeInitializing();
            yield return new WaitForSeconds(0.2f);
            // "play" is set only after the slimes exist and the 0.2 s pause has passed, so
            // EnemyControl attacks stay silent during the intro.
            dungeonCondition = "play";
            floorNumLabel.text = floorNum.ToString();
        }
        else
        {
            dungeonCondition = "stop";
            GameOverOpen();
        }
    }
    //커버
    public void CoverOpen()
    {
        coverObject.SetActive(true);
        popFloorNumLabel.text = floorNum.ToString();
    }
    public void CoverClose()
    {
        coverObject.SetActive(false);
    }
    public void GameOverOpen()
    {
        gameOverPopup.SetActive(true);
    }
    public void GameOverClose()
    {
        gameOverPopup.SetActive(false);
    }
    private void RefreshPointLabel()
    {
        //골드와 루비에 상단에 표시//
            int isCoin = ((int)CoinManager.Instance.Coins);
            // The CoinManager values are cast to int before formatting, because GetCommaText takes
            // an int.
            goldLabel.text = GetCommaText(isCoin);

            int isRuby = ((int)CoinManager.Instance.Rubys);
            rubyLabel.text = GetCommaText(isRuby);

            int isStone = ((int)CoinManager.Instance.Stones);
            stoneLabel.text = GetCommaText(isStone);
            //골드와 루비에 상단에 표시 -끝//

            //영웅카운트 실시간보여주는하단-시작//
            heroCountNumLabel.text = heroTeamManagerScript.heroAmount.ToString();
            //영웅카운트 -끝//
    }
    /// <summary>
    /// Zero prints as "0" with this format.
    /// </summary>
    public string GetCommaText(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
    public void OpenExitPopUp()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        exitPopUp.SetActive(true);
    }
    public void CloseExitPopUp()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        exitPopUp.SetActive(false);
    }
    public void GoVillage()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        SceneManager.LoadScene("Village");
    }
    public void SpeedUpAvailibleCheck()
    {
        // The count is reloaded from prefs on every call, so the label matches the saved value.
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        speedUpCountNowLabel.text = speedUpCountNowNum.ToString();
    }
    public void SpeedUpStart()
    {
        SpeedUpAvailibleCheck();
        // A charge is spent only at normal speed. A second tap while already at 2x does nothing.
        if(speedUpCountNowNum >= 1 && gameSpeed==1)
        {

            //2배속팝업, 광고팝업 하나만//
            speedUpCountNowNum = speedUpCountNowNum - 1;
            StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);
            SpeedUpAvailibleCheck();
            speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";
            // A timeScale of 2 doubles all scaled time, including WaitForSeconds delays,
            // InvokeRepeating intervals and tweens.
            Time.timeScale = 2f;
            gameSpeed = 2;
            speedPlayMark.SetActive(true);

            // The achievement unlocks only on the first speed-up ever, and the "UsedSpeedUp" pref
            // records it.
            int usedSpeedup = StatController.instance.GetPrefsInt("UsedSpeedUp");
            if(usedSpeedup==0)
            {
                StatController.instance.SetPrefs("UsedSpeedUp", 1);
                UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");//도전업적하나//
            }
        }
        else if(speedUpCountNowNum==0 && gameSpeed == 1)
        {
            // With no charges left, this offers the rewarded-ad popup instead.
            adViewCheckPop.SetActive(true);
        }
    }
    public void SpeedUpStartInfinite()
    {
        // Unlike SpeedUpStart, this spends no charge and does not check the current speed.
        Time.timeScale = 2f;
        gameSpeed = 2;
        speedPlayMark.SetActive(true);
        speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run";
        int usedSpeedup = StatController.instance.GetPrefsInt("UsedSpeedUp");
        if (usedSpeedup == 0)
        {
            StatController.instance.SetPrefs("UsedSpeedUp", 1);
            UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");//도전업적하나//
        }
    }//SpeedUpStart_END
    public void ClickChageSpeedUp()
    {
        // Shows the rewarded video and closes the popup at once. This method grants no charge
        // itself.
        unityAdsManagerScript.ShowRewardedVideoAd();
        CancelChageSpeedUp();
    }
    public void CancelChageSpeedUp()
    {
        adViewCheckPop.SetActive(false);
    }
    void BottomUiMoving()
    {
        string admobController = StatController.instance.GetPrefsString("AdmobCheck");
        if(admobController=="off")
        {
            // Only when ads are off, the bottom UI slides 45 local units down over 0.3 s.
            bottomUiObject.transform.DOLocalMove(new Vector3(0, -45, 0), 0.3f, false).SetEase(Ease.Linear).SetRelative();
        }
    }
    void Update()
    {
        RefreshPointLabel();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenExitPopUp();
        }
    }//Update..
}//class..
