using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;


public class MissionManager : MonoBehaviour
{

    //미션 진행도 저장.


    //싱글턴
    public static MissionManager Instance;


    /// <summary>
    /// The first instance survives scene loads. Later copies are destroyed at once, so Instance
    /// stays the first one.
    /// </summary>
    void Awake()
    {

        //싱글턴 처리
        if (Instance)
            DestroyImmediate(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

    }


    // Use this for initialization
    void Start ()
    {


    }



    //미션 진행도 저장하기.
    public void MissionDataSave(string missionName, int getMissionPoint)
    {

        //저장된 데이터 로드 (현재 횟수)
        int dataNow = StatController.instance.GetPrefsInt(missionName + "NowAchiv");


        //데이터 연산
        int setNewPoint = dataNow + getMissionPoint;



        //데이터 저장
        StatController.instance.SetPrefs(missionName + "NowAchiv", setNewPoint);


    }


    
    void Update ()
    {

    }



}
