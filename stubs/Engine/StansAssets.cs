// Stand-in for Stan's Assets (Android Native / Ultimate Mobile: Google Play sign-in, game services, billing,
// Google Mobile Ad, Google Analytics). Sign-in succeeds for the PLAYER_ID player (default player1) unless a test sets
// GooglePlayConnection.TestFail; leaderboard and achievement screens print a line; unlocked achievements are recorded;
// every purchase answers unpaid unless a test sets UM_InAppPurchaseManager.TestPaid; ads are always ready and a shown
// ad ends one frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

namespace SA.Analytics.Google
{
	public static class Manager
	{
		public static void StartTracking() { }
	}
}

// The scripts import these but use none of their types; a namespace reaches other assemblies only with a type in it.
namespace SA.Android.GMS.Games { internal static class Namespace { } }

namespace SA.iOS { internal static class Namespace { } }

// Runs the ad callbacks at the next frame.
static class SA_NextFrame
{
	static List<Action> actions = new List<Action>();

	static SA_NextFrame()
	{
		EngineHost.FrameTick += Run;
		EngineHost.Resetting += actions.Clear;
	}

	public static void Add(Action a) { actions.Add(a); }

	static void Run()
	{
		Action[] now = actions.ToArray();
		actions.Clear();
		foreach (Action a in now) a();
	}
}

public enum GP_GamesStatusCodes { STATUS_OK = 0, STATUS_NETWORK_ERROR_NO_DATA = 4 }

public class GooglePlayConnectionResult
{
	public GP_GamesStatusCodes code;
	public bool IsSuccess { get { return code == GP_GamesStatusCodes.STATUS_OK; } }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static bool TestFail;	// set only by a test: the next connects fail

	static GooglePlayConnection()
	{
		EngineHost.Resetting += () => { ActionConnectionResultReceived = null; TestFail = false; };
	}

	public void Connect()
	{
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		if (TestFail) result.code = GP_GamesStatusCodes.STATUS_NETWORK_ERROR_NO_DATA;
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
	}
}

public class GooglePlayerTemplate
{
	public string playerId
	{
		get
		{
			string id = Environment.GetEnvironmentVariable("PLAYER_ID");
			return string.IsNullOrEmpty(id) ? "player1" : id;
		}
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public GooglePlayerTemplate player = new GooglePlayerTemplate();
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public static List<string> UnlockedAchievements = new List<string>();

	static UM_GameServiceManager()
	{
		EngineHost.Resetting += UnlockedAchievements.Clear;
	}

	public void Connect() { }

	public void ShowLeaderBoardsUI()
	{
		EngineHost.Out.WriteLine("Google Play Games: leaderboards");
	}

	public void ShowAchievementsUI()
	{
		EngineHost.Out.WriteLine("Google Play Games: achievements");
	}

	public void UnlockAchievement(string id)
	{
		UnlockedAchievements.Add(id);
	}
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
}

public class GooglePurchaseTemplate
{
	public string OriginalJson;
	public string Signature;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public GooglePurchaseTemplate Google_PurchaseInfo;
}

public class UM_InAppClient
{
	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
	}

	// Unpaid unless a test has set UM_InAppPurchaseManager.TestPaid.
	public void Purchase(string productId)
	{
		UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = UM_InAppPurchaseManager.TestPaid };
		result.product = new UM_InAppProduct { id = productId };
		result.Google_PurchaseInfo = new GooglePurchaseTemplate { OriginalJson = "{\"productId\":\"" + productId + "\"}", Signature = "test" };
		if (OnPurchaseFinished != null) OnPurchaseFinished(result);
	}
}

public static class UM_InAppPurchaseManager
{
	public static bool TestPaid;	// set only by a test's own call
	public static UM_InAppClient Client = new UM_InAppClient();

	static UM_InAppPurchaseManager()
	{
		EngineHost.Resetting += () => { TestPaid = false; Client = new UM_InAppClient(); };
	}
}

public static class GoogleMobileAd
{
	public static event Action<string, int> OnRewarded;
	public static event Action OnRewardedVideoLoaded;
	public static event Action OnRewardedVideoAdClosed;
	public static event Action<int> OnRewardedVideoAdFailedToLoad;

	static GoogleMobileAd()
	{
		EngineHost.Resetting += () => { OnRewarded = null; OnRewardedVideoLoaded = null; OnRewardedVideoAdClosed = null; OnRewardedVideoAdFailedToLoad = null; };
	}

	public static void Init() { }

	public static void LoadRewardedVideo()
	{
		if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
	}

	public static void ShowRewardedVideo()
	{
		SA_NextFrame.Add(() =>
		{
			if (OnRewarded != null) OnRewarded("reward", 1);
			if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
		});
	}
}

public static class UM_AdManager
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialClosed;

	static UM_AdManager()
	{
		EngineHost.Resetting += ResetActions;
	}

	public static void Init() { }

	public static void ResetActions()
	{
		OnInterstitialLoaded = null;
		OnInterstitialClosed = null;
	}

	public static void LoadInterstitialAd()
	{
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		SA_NextFrame.Add(() => { if (OnInterstitialClosed != null) OnInterstitialClosed(); });
	}
}
