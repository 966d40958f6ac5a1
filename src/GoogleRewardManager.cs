/*
 * Grants the gift reward that GiftSystem holds and, when no SpecialPack6 purchase is stored, puts
 * an interstitial ad in front of it. Awake starts the ad plugins and caches GiftSystem, and Start
 * initializes Unity Ads and subscribes to the interstitial events before loading the first ad.
 * ShowRewardedAdForGift hides the gift popup and arms the reward. With no purchase, the reward
 * comes from HandleOnInterstitialClosed; with a purchase, it is paid at once. SpeedUpMode pays the
 * reward using the type and amount fields that GiftmonManager wrote into GiftSystem.
 */
using UnityEngine;


using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;


public class GoogleRewardManager : MonoBehaviour
{
    [SerializeField]
    bool testMode = false;


    string rewardAdCheck;
    string rewardAdBtClick;
    /// <summary>
    /// Holds "before" while a reward may be paid. SpeedUpMode switches it to "after", so repeated
    /// calls pay only once until ShowRewardedAdForGift or HandleOnRewardedVideoAdClosed sets
    /// "before" again.
    /// </summary>
    string rewardActionCheck;

    GiftSystem giftSystemScript;


    [SerializeField]
    string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    string iosGameId     = "YOUR_IOS_GAME_ID";


    private void Awake()
    {
        UM_AdManager.Init();
        GoogleMobileAd.Init();


        rewardActionCheck   = "before";
        rewardAdCheck       = "no";

        giftSystemScript = GameObject.Find("GiftSystem").GetComponent<GiftSystem>();
    }


    // Use this for initialization
    void Start()
    {
        string gameId = null;

        gameId = androidGameId;

        // Initialization is skipped where ads are unsupported or already initialized.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }


        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;

        UM_AdManager.LoadInterstitialAd();
    }



    private void HandleOnInterstitialClosed()
    {

        UM_AdManager.ResetActions();



        if (rewardAdCheck == "no")
        {
            rewardAdCheck = "yes";


            //보상 지급.
            SpeedUpMode();

        }

        rewardAdCheck = "no";


        // The handlers are removed here because ResetInterstitial adds them again. Without this,
        // each close would add another subscription, and the next close would run this method more
        // than once.
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;



        //전면광고 자동으로 재생되도록 설정.
        ResetInterstitial();

    }



    void ResetInterstitial()
    {
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;

        UM_AdManager.LoadInterstitialAd();

    }

    void HandleOnInterstitialLoadFail(int num)
    {

        print("Interstitial is failed to load");


        UM_AdManager.ResetActions();

    }

    void HandleOnInterstitialLoaded()
    {

        Debug.Log("Interstitial ad content ready");
    }


    private void OnDestroy()
    {

    }



    void HandleOnRewarded(string item, int amount)
    {

        if (rewardAdCheck == "no")
        {
            rewardAdCheck = "yes";


            //보상 지급.
            SpeedUpMode();

        }

        rewardAdCheck = "no";


    }

    public void PointReceive()
    {

        if (rewardActionCheck == "before")
        {
            rewardActionCheck = "after";

        }

    }

    void ResetAdView()
    {
        rewardAdCheck = "no";

    }






    void HandleOnRewardedVideoAdClosed()
    {
        Debug.Log("닫힘");

        GoogleMobileAd.LoadRewardedVideo();
        rewardAdCheck           = "no";
        rewardActionCheck       = "before";
    }

    private void HandleOnRewardedVideoLoaded()
    {
        Debug.Log("광고로드완료");
    }

    void AOS_HandleRewardBasedVideoFailedToLoad(int num)
    {



    }





    //기프트 보상 지급 및 광고시청.
    public void ShowRewardedAdForGift()
    {

        // A stored value of zero means no purchase, so an interstitial is shown and the reward
        // waits for it to close. Any other value pays the reward without an ad.
        int buyCheck = StatController.instance.GetPrefsInt("SpecialPack6");
        //초회결저를 하면 광고 끄기.
        if (buyCheck == 0)
        {
            giftSystemScript.giftCheckPop.SetActive(false);

            // Setting "before" here is what lets SpeedUpMode pay the reward for this gift.
            rewardActionCheck = "before";


            UM_AdManager.ShowInterstitialAd();
        }
        else
        {


            giftSystemScript.giftCheckPop.SetActive(false);
            rewardActionCheck = "before";

            SpeedUpMode();

        }


    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:

                SpeedUpMode();
                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }




    /// <summary>
    /// Pays the reward only when the flag is "before". For example, giftTypeNum 1 with
    /// giftAmountNum 5 calls AddStones(5). A type other than 0 or 1 pays nothing, but it still sets
    /// "after" and loads a rewarded video.
    /// </summary>
    void SpeedUpMode()
    {

        if (rewardActionCheck == "before")
        {
            rewardActionCheck = "after";


            if (giftSystemScript.giftTypeNum == 0)
            {
                //루비로 보상지급.
                CoinManager.Instance.AddRubys(giftSystemScript.giftAmountNum);

                Debug.Log("루비 지급.");
            }
            else if (giftSystemScript.giftTypeNum == 1)
            {
                //진화석
                CoinManager.Instance.AddStones(giftSystemScript.giftAmountNum);

                Debug.Log("진화석 지급.");
            }


            GoogleMobileAd.LoadRewardedVideo();
        }


    }

}
