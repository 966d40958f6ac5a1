using UnityEngine;
using DG.Tweening;


/// <summary>
/// Per-creature behaviour. It bobs in place, and on tap rolls a reward and hands it to GiftSystem.
/// </summary>
public class GiftmonManager : MonoBehaviour
{

    //스프라이트. (색상 변화에 이요.)
    tk2dSprite giftSprite;

    int giftTypeNum;
    int giftAmountNum;


    GiftSystem giftSystemScript;

    void Start ()
    {

        //스프라이트.
        giftSprite = GetComponent<tk2dSprite>();
        // Needs an object named "GiftSystem" in the scene. Without it this field is never set, and
        // the tap throws.
        giftSystemScript = GameObject.Find("GiftSystem").GetComponent<GiftSystem>();

        //기프트몬 움직임 모션 진행.
        GifeMoving();

    }


    //기프트몬 움직임.
    void GifeMoving()
    {

        //위아래 움직임.
        transform.DOMove(new Vector3(0f, -0.2f, 0f), 1.0f, false).SetEase(Ease.InCubic).SetLoops(20, LoopType.Yoyo).SetRelative().SetId("dragonFly").OnComplete(() => GiftDestroySelf());

    }


    //기프트몬 기본형태
    private void OnMouseDown()
    {

        //랜덤 보상 설정.
        giftTypeNum     = Random.Range(0, 2);


        //보석 또는 젤리(진화석) 지급 (3 ~ 8)
        if (giftTypeNum == 0)
        {

            // The int max of Random.Range is exclusive, so the amount is 3 to 8.
            giftAmountNum = Random.Range(3, 9);


        }
        else if (giftTypeNum == 1)
        {

            giftAmountNum = Random.Range(3, 9);

        }

        //보상 설정 정보 스크립트에 할당.
        giftSystemScript.giftMonCondition   = "off";
        giftSystemScript.giftTypeNum        = giftTypeNum;
        giftSystemScript.giftAmountNum      = giftAmountNum;
        giftSystemScript.giftForUnityAds    = "yes";

        //기프트몬 체크 팝업창 열어주기.
        giftSystemScript.GiftCheckPopOpen();


        Debug.Log("기프트 유형 : " + giftTypeNum);
        Debug.Log("기프트 수량 : " + giftAmountNum);
        

        //메모리 초기화
        GiftDestroy();

    }



    //기프트몬 게임오브젝트 소멸.
    void GiftDestroy()
    {
        // The timer is not re-armed here because GiftCheckPopOpen already called ChargeGiftMon.
        Destroy(gameObject);
    }


    //기프트몬 호출 후 정해진 시간이 흐른 경우.  (게임오브젝트 삭제시, 새로운 타이머 가동)
    void GiftDestroySelf()
    {

        giftSystemScript.ChargeGiftMon();
        Destroy(gameObject);
    }


    void Update ()
    {

    }
}
