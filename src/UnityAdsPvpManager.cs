/*
 * Offers rewarded video ads that refill the dragon fire attack. Awake initializes the ad SDKs and
 * flags; Start initializes Unity Ads, subscribes to the GoogleMobileAd events and preloads a
 * video; OnDestroy removes the same handlers. A completed reward from either the GoogleMobileAd
 * path or the Unity Ads path ends in FireCharge, which sets the fire counts to 5 and calls
 * PvpBattleManager to enable the dragon button. String flags "yes"/"no" and "before"/"after" hold
 * reward state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class UnityAdsPvpManager : MonoBehaviour {


	[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField] string iosGameId = "YOUR_IOS_GAME_ID";
	[SerializeField] bool testMode = false;




	string rewardAdCheck;
	string rewardAdBtClick;
	string rewardActionCheck;

	private PvpBattleManager pvpBattleManagerScript;


	void Awake() {
		pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
		UM_AdManager.Init ();
		GoogleMobileAd.Init ();
		rewardActionCheck = "before";
		rewardAdCheck = "no";
	}


	void Start () {

		string gameId = null;
		// Unity Ads is initialized with the Android id only.
		gameId = androidGameId; 

		if(Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize(gameId, testMode);
		}
		// The handlers must be removed in OnDestroy with the same method groups, or the events
		// keep calling this destroyed component.
		GoogleMobileAd.OnRewarded += HandleOnRewarded;
		GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad += AOS_HandleRewardBasedVideoFailedToLoad;

		GoogleMobileAd.LoadRewardedVideo();

	}
		
	void OnDestroy() {

		GoogleMobileAd.OnRewarded -= HandleOnRewarded;
		GoogleMobileAd.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad -= AOS_HandleRewardBasedVideoFailedToLoad;

	}


	//영웅 파이어 돌진 광고
	public void ShowRewardedAd()
	{
		// Ads are offered only once fire charges are used up; a new video is requested right after
		// showing.
		if(HeroInfoManager.Instance.fireCount <= 0) {
		GoogleMobileAd.ShowRewardedVideo();
		GoogleMobileAd.LoadRewardedVideo();
		}

	}

	void HandleOnRewarded(string item, int amount)
	{
		// Marks the reward in progress before FireCharge and resets the flag afterward.
		if (rewardAdCheck == "no") {
			rewardAdCheck = "yes";
			FireCharge ();
		}
		rewardAdCheck = "no";
	}

	//보상 지급 이벤트
	public void PointReceive() {
		if (rewardActionCheck == "before") {
			rewardActionCheck = "after";
		}
	}

	//광고 리셋
	void ResetAdView() {
		rewardAdCheck = "no";
	}

	void HandleOnRewardedVideoAdClosed() {
		Debug.Log ("닫힘");
		rewardAdCheck = "no";
		rewardActionCheck = "before";
	}


	void HandleOnRewardedVideoLoaded()
	{		
		Debug.Log ("광고로드완료");
	}


	void AOS_HandleRewardBasedVideoFailedToLoad(int num)
	{		
	}

	//이전 버젼 광고 시스템 여기서부터

	// 광고실행버튼
	public void ShowRewardedAd_Past()
	{
		if(HeroInfoManager.Instance.fireCount <= 0) {
			if (Advertisement.IsReady("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
				// Pauses game time while the ad plays; HandleShowResult restores it for every
				// result.
				Time.timeScale = 0;
			}

		}


	}
	//광고실행결과
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a fully watched ad grants the refill; skipped or failed ones just log.
		case ShowResult.Finished:
			FireCharge ();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
		Time.timeScale = 1;
	}

	//파이어 충전
	private void FireCharge() {
		HeroInfoManager.Instance.fireCharge = 5;
		HeroInfoManager.Instance.fireCount = 5;
		//드라카리스 버튼 활성화
		pvpBattleManagerScript.DracarysButton();
	}

	void Update () {
	
	}

}
