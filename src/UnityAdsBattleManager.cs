/*
 * Grants the battle scene's speed-up charges from rewarded video ads. Awake finds the
 * BattleStageManager and sets the reward flags. Start sets up Unity Ads with the Android game id,
 * subscribes to the static GoogleMobileAd events and preloads a video, and OnDestroy removes those
 * handlers. Both show methods read "speedUpNowNumSaved" and show an ad only when it is 0 or less.
 * A reward from either network goes to SpeedUpCountPlus, which stores 3 and asks
 * BattleStageManager to refresh.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAdsBattleManager : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Set this value to true to run ads in test mode.")]
    private bool testMode = false;

    public GameObject AdsViewButtion;

    /// <summary>
    /// Copy of the stored "speedUpNowNumSaved", read again before each show.
    /// </summary>
    private int speedUpCountNowNum;

    string rewardAdCheck;
    string rewardAdBtClick;
    string rewardActionCheck;
    BattleStageManager battleStageManagerScript;

    // Initialize the Ads listeners and service:        
    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";

    /// <summary>
    /// The scene needs a GameObject named "BattleStageManager" that holds that component, or
    /// GetComponent is called on null. The flags are set here, before Start subscribes the handlers
    /// that read them.
    /// </summary>
    void Awake()
    {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        UM_AdManager.Init();
        GoogleMobileAd.Init();       
        rewardActionCheck = "before";
        rewardAdCheck = "no";
    }

    void Start()
    {
        string gameId = null;

        gameId = androidGameId;

        // Advertisement state is static, so this guard skips a second Initialize when the ads were
        // already set up.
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

    /// <summary>
    /// The GoogleMobileAd events are static, so without this the destroyed object's handlers would
    /// stay subscribed and still be called.
    /// </summary>
    void OnDestroy()
    {
        // Unsubscribe from all events
        GoogleMobileAd.OnRewarded -= HandleOnRewarded;
        GoogleMobileAd.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
        GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
        GoogleMobileAd.OnRewardedVideoAdFailedToLoad -= AOS_HandleRewardBasedVideoFailedToLoad;
    }

    public void ShowRewardedAd_Past()
    {
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        if (speedUpCountNowNum <= 0)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    /// <summary>
    /// Shows the AdMob video, then asks for the next one right away, so a video can be ready for
    /// the next request.
    /// </summary>
    public void ShowRewardedAd()
    {
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        if (speedUpCountNowNum <= 0)
        {
            GoogleMobileAd.ShowRewardedVideo();
            GoogleMobileAd.LoadRewardedVideo(); //다시로딩 
        }
    }

    /// <summary>
    /// item and amount are ignored; any reward sets the count to the same fixed value.
    /// </summary>
    void HandleOnRewarded(string item, int amount)
    {
        // The flag starts "no" (Awake), so exactly one grant happens per reward event.
        if (rewardAdCheck == "no")
        {
            rewardAdCheck = "yes";
            SpeedUpCountPlus();
        }
        rewardAdCheck = "no";

    }

    /// <summary>
    /// Moves the flag from "before" to "after" once; HandleOnRewardedVideoAdClosed sets it back.
    /// </summary>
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

    /// <summary>
    /// Resets both flags when a video closes, so the next ad starts from the same state as after
    /// Awake.
    /// </summary>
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

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed just log.
    /// </summary>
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

    /// <summary>
    /// Sets the count to 3 rather than adding to it, so a reward taken at 0 gives 3, and the stored
    /// value is saved at once through SetPrefs.
    /// </summary>
    void SpeedUpCountPlus()
    {
        speedUpCountNowNum = 3;
        StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);
        battleStageManagerScript.SpeedUpAvailibleCheck();
    }

    void Update()
    {

    }
}
