using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAdsManager : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Set this value to true to run ads in test mode.")]
    private bool testMode = false;

    public GameObject AdsViewButtion;

    private int speedUpCountNowNum;

    string rewardAdCheck;
    string rewardAdBtClick;
    string rewardActionCheck;
    DungeonStageManager dungeonStageManagerScript;

    // Initialize the Ads listeners and service:        
    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";

    void Awake()
    {
        dungeonStageManagerScript = GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>();
        UM_AdManager.Init();
        GoogleMobileAd.Init();        
        rewardActionCheck = "before";
    }

    void Start()
    {
        string gameId = null;

#if UNITY_ANDROID
        gameId = androidGameId;
#elif UNITY_IOS
        gameId = iosGameId;    
#endif

        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
        GoogleMobileAd.OnRewarded += HandleOnRewarded;
        GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
        GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;

        GoogleMobileAd.OnRewardedVideoAdFailedToLoad += AOS_HandleRewardBasedVideoFailedToLoad;

        // Request a new video
        GoogleMobileAd.LoadRewardedVideo();
    }

    void OnDestroy()
    {
        // Unsubscribe from all events
        GoogleMobileAd.OnRewarded -= HandleOnRewarded;
        GoogleMobileAd.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
        GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
        GoogleMobileAd.OnRewardedVideoAdFailedToLoad -= AOS_HandleRewardBasedVideoFailedToLoad;
    }

    public void ShowRewardedAd()
    {
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");

        if (speedUpCountNowNum == 0)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    public void ShowRewardedVideoAd()
    {
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");

        if (speedUpCountNowNum == 0)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    void HandleOnRewarded(string item, int amount)
    {
        if (rewardAdCheck == "no")
        {
            rewardAdCheck = "yes";
            SpeedUpCountPlus();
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
        UnityEngine.Debug.Log("닫힘");
        rewardAdCheck = "no";
        rewardActionCheck = "before";
    }

    void HandleOnRewardedVideoLoaded()
    {
        UnityEngine.Debug.Log("광고로드완료");
    }
    void AOS_HandleRewardBasedVideoFailedToLoad(int num)
    {
    }
    void HandleOnInterstitialClosed()
    {
        UnityEngine.Debug.Log("Interstitial Ad was closed");
        UM_AdManager.ResetActions();
    }

    void HandleOnInterstitialLoadFail(int num)
    {
        UnityEngine.Debug.Log("Interstitial is failed to load");
        UM_AdManager.ResetActions();
    }

    void HandleOnInterstitialLoaded()
    {
        UnityEngine.Debug.Log("Interstitial ad content ready");
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                SpeedUpCountPlus();
                break;
            case ShowResult.Skipped:
                UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                UnityEngine.Debug.LogError("The ad failed to be shown.");
                break;
        }
    }    
   
    void SpeedUpCountPlus()
    {
        speedUpCountNowNum = 3;
        StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);
        dungeonStageManagerScript.SpeedUpAvailibleCheck();
    }

    void Update()
    {

    }
}
