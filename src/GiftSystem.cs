using UnityEngine;

/// <summary>
/// Schedules gift creature spawns and holds the last rolled reward. Its string flags use "on"/"off"
/// and "yes"/"no".
/// </summary>
public class GiftSystem : MonoBehaviour
{

    public GameObject giftMonPrefabs;                            //기프트몬 생성.
    public string giftMonCondition;
    public int giftTypeNum;
    public int giftAmountNum;
    public string giftForUnityAds;


    public GameObject giftCheckPop;                             //기프트몬 수령 유무를 확인하는 팝업.
    public UILabel giftCheckLabel;


    public string giftMonReady;


    void Start ()
    {
        
        giftMonCondition = "off";
        giftForUnityAds = "no";
        giftMonReady = "no";


        //초회 결제 한 경우에만 기프트몬 충전.
        int buyCheck = StatController.instance.GetPrefsInt("SpecialPack6");

        // Only a nonzero SpecialPack6 pref starts the first spawn timer.
        if (buyCheck != 0)
        {
            //기프트몬 충전.
            ChargeGiftMon();

        }

    }



    //기프트몬 충전.
    public void ChargeGiftMon()
    {

        //기프트몬 이미지 출현 시간 계산.
        float shoutTmeV = Random.Range(35f, 45f);

        //기프트몬 생성 예약
        this.Invoke("GiftMonInstantiate", shoutTmeV);

    }


    //기프트몬 등장
    public void GiftMonInstantiate()
    {
        // Clears every pending Invoke on this component. ChargeGiftMon can be called more than
        // once before a spawn, so only one creature appears per wait.
        CancelInvoke();

        Debug.Log("기프트몬 생성");


        //기프트몬 생성.
        Vector3 giftPos 	= new Vector3(0.1f, 1.8f, 1f);  //기프트몬 생성 위치.
        GameObject giftMon 	= Instantiate(giftMonPrefabs, giftPos, Quaternion.identity);
        giftMonCondition 	= "on";

    }



    public void GiftCheckPopOpen()
    {

        giftCheckPop.SetActive(true);

        //기프트몬에서 보상을 얻은 경우, 해당 팝업 오픈과 함께 텍스트를 보상 얻은 것으로 갱신.
        if (giftTypeNum == 0)
        {
            // Type 0 shows the ruby text and type 1 the stone text. Any other value leaves the
            // label as it was.
            giftCheckLabel.text = I2.Loc.ScriptLocalization.Get("giftmon_ruby");

        }
        else if (giftTypeNum == 1)
        {
            giftCheckLabel.text = I2.Loc.ScriptLocalization.Get("giftmon_stone");

        }


        //기프트몬 충전.
        ChargeGiftMon();
    }


    public void GiftCheckPopClose()
    {

        GiftClear();
        giftForUnityAds = "no";

        giftCheckPop.SetActive(false);

    }


    //기프트몬 삭제.
    public void GiftClear()
    {

        GameObject dragonFlyObj = GameObject.FindGameObjectWithTag("gift");
        Destroy(dragonFlyObj);

        // Re-arms the spawn timer. Any timer already pending is dropped by CancelInvoke when the
        // next creature spawns.
        ChargeGiftMon();
    }


    void Update ()
    {


    }
}
