using UnityEngine;
using UnityEngine.UI;


using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

/// <summary>
/// One mission row. Progress is read from prefs "&lt;missionName&gt;NowAchiv" and the target from
/// "&lt;missionName&gt;MaxAchiv".
/// </summary>
public class MissionItemList : MonoBehaviour
{

    public string missionName;                  //미션 이름.

    public UISlider missionSlider;
    public UILabel  missionCounter;
    public UILabel rewardRubyNumLabel;          //미션 조건 완료시 지급되는 보상 루비.

    public GameObject bt_rewardOn;              //보상버튼
    public GameObject bt_rewardOff;             //보상버튼.

    int countNow;
    int countMax;

    public int rewardNumSet;                    //보상금액 설정
    public int addNumber;                       //미션 달성 시, 추가되는 횟수.
    int sumAddNumber;

    // Use this for initialization
    void Start ()
    {


    }

    void OnEnable()
    {


    }


    //미션 데이터 로드.
    void AchiveDataLoad()
    {

        //저장된 데이터 로드 (현재 횟수)
        countNow = StatController.instance.GetPrefsInt(missionName + "NowAchiv");

        //저장된 데이터 로드 (목표 횟수)
        countMax = StatController.instance.GetPrefsInt(missionName + "MaxAchiv");


        //UI 갱신
        missionCounter.text = countNow.ToString() + " / " + countMax.ToString();

        //게이지 갱신
        float setValue = (float)countNow / (float)countMax;
        // 3 / 10 gives 0.3. With countMax 0, for example an unsaved key, 0 / 0 gives NaN.
        missionSlider.value = setValue;


    }


    //미션 완료
    void AchiveLevelClear()
    {

        //버튼 보이기.
        bt_rewardOn.SetActive(true);
        // Only GetAchiveReward turns this back off.
        bt_rewardOff.SetActive(false);

    }



    //보상 받기
    public void GetAchiveReward()
    {

        //루비
        CoinManager.Instance.AddRubys(rewardNumSet);


        //버튼 숨기기.
        bt_rewardOn.SetActive(false);
        bt_rewardOff.SetActive(true);


        //미션 횟수 증가 내부 연산.
        MaxNumReset();
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }

    //미션 횟수 증가 내부 연산.
    void MaxNumReset()
    {
        //갱신할 미션 횟수 연산.
        sumAddNumber = countMax + addNumber;


        //갱신된 미션 횟수 저장.
        StatController.instance.SetPrefs(missionName + "MaxAchiv", sumAddNumber);
    }


    /// <summary>
    /// Reloads prefs every frame, so counts saved by MissionManager and the raised target appear
    /// without any notification.
    /// </summary>
    void Update ()
    {

        //데이터 로드
        AchiveDataLoad();

        //미션 완료.
        if (countNow >= countMax)
        {

            AchiveLevelClear();

        }



    }
}
