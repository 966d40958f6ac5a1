/*
 * Runs the coupon panels of a settings popup and its support-mail button. Each of the three input
 * actions reads an NGUI input, upper-cases it, URI-escapes it and starts a check coroutine. That
 * coroutine checks reachability, rejects empty input, sends a GET request and matches the exact
 * response text to a localized message and, for listed success codes, to currency or pref rewards.
 * CouponCheck also sends the Google Play player id, which GetAnroidID refreshes before each
 * request. Some rewards call PurchaseItemForAdmobClear, which needs the NavigationManager found in
 * Awake.
 */
using UnityEngine;
using System.Collections;
using System;
using System;
using System.Collections;

public class SettingManager : MonoBehaviour {

	public UIInput couponNumInput;
	public string couponNumData;
	public UILabel messageLabel;

	public UIInput couponNumInput2;
	public string couponNumData2;
	public UILabel messageLabel2;

	public UIInput couponNumInput3;
	public string couponNumData3;
	public UILabel messageLabel3;

	public GameObject nowCouponSet;
	public GameObject pastCouponSet;

	NavigationManager navigationManagerScript;
	/// <summary>
	/// ID holds the Google Play player id and is sent with CouponCheck's request; GID receives the
	/// device's android_id.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredString ID = string.Empty;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredString GID = string.Empty;

	
	void Awake()
	{
		// The lookup is by object name, so a GameObject called "NavigationManager" with that
		// component must exist when Awake runs, or PurchaseItemForAdmobClear has no target.
		navigationManagerScript = GameObject.Find ("NavigationManager").GetComponent<NavigationManager>();
	}
	
	void Start () {

		GetAnroidID ();
	}

	/// <summary>
	/// Called from Start and again at the top of CouponCheck, so ID holds the player id current at
	/// request time.
	/// </summary>
	void GetAnroidID()
	{
		//구글 서비스 정보호출에 대한 부분
		ID = GooglePlayManager.Instance.player.playerId;

		// Steps from the Unity player class to the current activity and then to its
		// ContentResolver, which Settings.Secure.getString needs in order to read android_id;
		// these JNI calls only work in an Android player.
		AndroidJavaClass jcU = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jU = jcU.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jP = jU.Call<AndroidJavaObject>("getContentResolver");

		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		GID = secure.CallStatic<string>("getString", jP, "android_id");
	}

	void Update () {
	}

	/// <summary>
	/// Puts the default localized titles back on the first and second panels, drops keyboard focus
	/// and shows the current coupon group; messageLabel3 is left as it is.
	/// </summary>
	public void ResetSettingPop()
	{	
		messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_title_reservation");
		couponNumInput.RemoveFocus ();
		messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_title_common");
		couponNumInput2.RemoveFocus ();

		nowCouponSet.SetActive (true);
		pastCouponSet.SetActive (false);
	}

	//가입예약 쿠폰번호 입력
	public void CouponInputAction()
	{
		couponNumData3 =  couponNumInput3.value;
		// Example: "ab c1" becomes "AB%20C1". The length test in CouponCheck runs on this escaped
		// string, so only a truly empty input shows coupon_needinput; a lone space arrives as
		// "%20", three characters long, and is sent.
		string encodedData = System.Uri.EscapeUriString (couponNumData3.ToUpper());
		StartCoroutine(CouponCheck(encodedData));
	}
	
	//가입예약쿠폰 검증
	public IEnumerator CouponCheck(string couponData3)
	{		
		GetAnroidID ();
		string couponCode =couponData3;
		// Reachability only says whether a network type is available, not that the server will
		// answer.
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{		
			if(couponCode.Length ==0)
			{
				//입력이 안된 경우
				Debug.Log("쿠폰 번호 입력 필요");
				messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_needinput");
			}else
			{
				// The cast reveals the obscured ID; the coupon code arrives already escaped, while
				// ID is appended as it is.
				WWW couponSelectInfo = new WWW ("http://coupon-server.example/blue_coupon5.php?coupon="+couponCode+"&name="+(string)ID);
				// The coroutine suspends here until the download finishes, so the label keeps its
				// previous text until the reply arrives.
				yield return couponSelectInfo;
				Debug.Log(couponSelectInfo.text);
				//출력결과에 따른 처리
				//이미 사용한 쿠폰
				if(couponSelectInfo.text == "c")
				{
					messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_msg_used");
				}
				//해당 아이디로 다른 쿠폰 사용 
				else if (couponSelectInfo.text == "a")
				{
					messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_alreadyused");
				}
				else if (couponSelectInfo.text == "d")
				{
					messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_sametype");
				}
				//검증 통과
				else
				{
					// Any reply other than "c", "a" or "d" shows the ok message, but only the
					// listed codes grant anything; for example "b3" adds 1200 rubies and 200
					// stones.
					messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_msg_ok");
					
					//검증 결과에 따른 보상 세팅
					if(couponSelectInfo.text == "b1")
					{
						CoinManager.Instance.AddRubys(500);
						CoinManager.Instance.AddStones(100);
					}
					else if (couponSelectInfo.text == "b2")
					{
						CoinManager.Instance.AddRubys(200);
					}
					else if (couponSelectInfo.text == "b3")
					{
						CoinManager.Instance.AddRubys(1200);
						CoinManager.Instance.AddStones(200);
					}
					else if (couponSelectInfo.text == "b4")
					{
						CoinManager.Instance.AddRubys(500);
					}
					else if (couponSelectInfo.text == "b5")
					{
						CoinManager.Instance.AddRubys(500);
						CoinManager.Instance.AddStones(100);
						
					}
					else if (couponSelectInfo.text == "b6")
					{
						CoinManager.Instance.AddRubys(500);
					}
					else if (couponSelectInfo.text == "b7")
					{
						CoinManager.Instance.AddRubys(5000);
						CoinManager.Instance.AddStones(500);
					}
					else if (couponSelectInfo.text == "b8")
					{
						CoinManager.Instance.AddRubys(300);
					}
					else if (couponSelectInfo.text == "b9")
					{
						CoinManager.Instance.AddRubys(300);
					}
					else if (couponSelectInfo.text == "b10")
					{
						CoinManager.Instance.AddRubys(300);
					}
				}
			}
		}
		else
		{
			messageLabel3.text = I2.Loc.ScriptLocalization.Get("coupon_checkinternet");
		}
		
	}

	//쿠폰번호 입력
	public void CouponInputAction2()
	{
		couponNumData2 =  couponNumInput2.value;
		string encodedData = System.Uri.EscapeUriString (couponNumData2.ToUpper());
		StartCoroutine(CouponCheck2(encodedData));
	}
	
	//쿠폰 검증
	public IEnumerator CouponCheck2(string couponData2)
	{		
		// Works like CouponCheck with a different endpoint, no player id and doubled-letter reply
		// codes.
		string couponCode =couponData2;
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{		
			if(couponCode.Length ==0)
			{
				//입력이 안된 경우
				Debug.Log("쿠폰 번호 입력 필요");
				messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_needinput");
			}else
			{
				
				WWW couponSelectInfo2 = new WWW ("http://coupon-server.example/blue_coupon2.php?coupon="+couponCode);
				yield return couponSelectInfo2;
				Debug.Log(couponSelectInfo2.text);
				//출력결과에 따른 처리
				//이미 사용한 쿠폰
				if(couponSelectInfo2.text == "cc")
				{
					messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_msg_used");
				}
				//해당 아이디로 다른 쿠폰 사용 
				else if (couponSelectInfo2.text == "aa")
				{
					messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_alreadyused");
				}
				//검증 통과
				else
				{
					messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_msg_ok");
					
					//검증 결과에 따른 보상 세팅
					if(couponSelectInfo2.text == "bb1")
					{
						CoinManager.Instance.AddRubys(500);
					}
					else if (couponSelectInfo2.text == "bb2")
					{
						// The bb2, bb6 and bb7 rewards set pack prefs besides rubies and call
						// PurchaseItemForAdmobClear; bb10 only calls PurchaseItemForAdmobClear.
						StatController.instance.SetPrefs("SpecialPack1",1);
						CoinManager.Instance.AddRubys(4000);
						PurchaseItemForAdmobClear();
					}
					else if (couponSelectInfo2.text == "bb3")
					{
						CoinManager.Instance.AddStones(5000);
					}
					else if (couponSelectInfo2.text == "bb4")
					{
						CoinManager.Instance.AddRubys(2000);
					}
					else if (couponSelectInfo2.text == "bb5")
					{
						CoinManager.Instance.AddRubys(5000);
						
					}
					else if (couponSelectInfo2.text == "bb6")
					{
						StatController.instance.SetPrefs("SpecialPack2",1);
						CoinManager.Instance.AddRubys(6000);
						PurchaseItemForAdmobClear();
					}
					else if (couponSelectInfo2.text == "bb7")
					{
						StatController.instance.SetPrefs("speedUpInfinite",1);
						CoinManager.Instance.AddRubys(3000);
						StatController.instance.SetPrefs("SpeedPack",1);
						PurchaseItemForAdmobClear();
					}
					else if (couponSelectInfo2.text == "bb8")
					{
						CoinManager.Instance.AddCoins(50000);
					}
					else if (couponSelectInfo2.text == "bb9")
					{
						CoinManager.Instance.AddStones(1000);
					}
					else if (couponSelectInfo2.text == "bb10")
					{
						PurchaseItemForAdmobClear();
					}
				}
			}
		}
		else
		{
			messageLabel2.text = I2.Loc.ScriptLocalization.Get("coupon_checkinternet");
		}
		
	}

	//쿠폰번호 입력
	public void CouponInputAction3()
	{
		couponNumData =  couponNumInput.value;
		string encodedData = System.Uri.EscapeUriString (couponNumData.ToUpper());
		StartCoroutine(CouponCheck3(encodedData));
	}
	
	//쿠폰 검증
	public IEnumerator CouponCheck3(string couponData)
	{		
		string couponCode =couponData;
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{		
			if(couponCode.Length ==0)
			{
				//입력이 안된 경우
				Debug.Log("쿠폰 번호 입력 필요");
				messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_needinput");
			}else
			{

				// The third endpoint uses tripled-letter codes, and bbb3 and bbb5 add coins as
				// well as rubies.
				WWW couponSelectInfo3 = new WWW ("http://coupon-server.example/blue_coupon3.php?coupon="+couponCode);
				yield return couponSelectInfo3;
				Debug.Log(couponSelectInfo3.text);
				//출력결과에 따른 처리
				//이미 사용한 쿠폰
				if(couponSelectInfo3.text == "ccc")
				{
					messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_msg_used");
				}
				//해당 아이디로 다른 쿠폰 사용 
				else if (couponSelectInfo3.text == "aaa")
				{
					messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_alreadyused");
				}
				//검증 통과
				else
				{
					messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_msg_ok");
					
					//검증 결과에 따른 보상 세팅
					if(couponSelectInfo3.text == "bbb1")
					{
						CoinManager.Instance.AddRubys(500);
					}
					else if (couponSelectInfo3.text == "bbb2")
					{
						CoinManager.Instance.AddRubys(200);
					}
					else if (couponSelectInfo3.text == "bbb3")
					{
						CoinManager.Instance.AddRubys(1500);
						CoinManager.Instance.AddCoins(30000);
					}
					else if (couponSelectInfo3.text == "bbb4")
					{
						CoinManager.Instance.AddRubys(500);
					}
					else if (couponSelectInfo3.text == "bbb5")
					{
						CoinManager.Instance.AddRubys(4000);
						CoinManager.Instance.AddCoins(50000);
					}
				}
			}
		}
		else
		{
			messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_checkinternet");
		}
		
	}


	/// <summary>
	/// The pref is stored as a string and compared with "on"; only then does it write "off" and
	/// tell NavigationManager, so any later call does nothing until the pref is "on" again.
	/// </summary>
	void PurchaseItemForAdmobClear()
	{
		//광고 구매한 경우 광고 제거 해준다.
		string isItemBuy = StatController.instance.GetPrefsString("AdmobCheck");
		//문자열로 검회해야 함
		if(isItemBuy == "on")
		{
			StatController.instance.SetPrefs("AdmobCheck","off");
			navigationManagerScript.AdmobClearCheck();
		}
	}

	//유저 문의 메일
	public void SendEmail()
	{
		
		string email = "support@game-support.example";
		// Subject and body go through MyEscapeURL so that the line breaks and spaces survive in
		// the mailto query.
		string subject = MyEscapeURL("[합성용사 키우기] 고객 문의 메일입니다.");
		string body = MyEscapeURL("궁금하신 사항이나 건의사항을 적어주세요.\n관리자가 확인 후 답변을 드리도록 하겠습니다.^^\n\n번역기부를 해주실 분은 이메일로 연락을 주시면 텍스트가 담긴 Excel파일을 보내드립니다.\n감사합니다!");
		
		// OpenURL hands the mailto link to the device's mail app; the fields are already escaped,
		// so no further encoding is needed here.
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
		
		
	}

	String MyEscapeURL (string url) {
	
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void SwitchingCoupon_now()
	{
		// Keeps exactly one of the two coupon groups visible; SwitchingCoupon_past below does the
		// reverse.
		nowCouponSet.SetActive (true);
		pastCouponSet.SetActive (false);
	}

	public void SwitchingCoupon_past()
	{
		nowCouponSet.SetActive (false);
		pastCouponSet.SetActive (true);
	}
}
