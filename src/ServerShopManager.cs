/*
 * Reports purchase counts and redeems coupons through HTTP GET requests. PurchaseAction sends the
 * public pack counters with the Google Play player ID and an MD5 key, and this class only ever
 * zeroes those counters. Coupon input longer than 14 characters is upper-cased and checked by
 * CouponCheck, whose endpoint answers with short codes. Shorter input goes to SendCouponData,
 * which expects status words or a ruby;stone pair. Both paths refresh the IDs first and write the
 * outcome to messageLabel.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class ServerShopManager : MonoBehaviour {

    //구매상품 count
    public int speedPack;
    public int crazyPack;
    public int autoPack;
    public int dragonPack;
    public int startPack1;
    public int startPack2;
    public int stonePack1;
    public int stonePack2;
    public int goldPack;
    public int ruby8000;
    public int ruby5000;
    public int ruby2000;
    public int rubySet;
    public int newPack1;
    public int newPack2;
    public int newPack3;
    public int newPack4;
    public int newPack5;

    /// <summary>
    /// ID holds the Google Play player ID and is both sent and hashed. GID holds the Android ID and
    /// is not sent by any request in this class.
    /// </summary>
    ObscuredString ID = string.Empty;
    ObscuredString GID = string.Empty;

    //쿠폰번호 입력
    public UIInput couponNumInput;
    public string couponNumData;
    public UILabel messageLabel;
    
    //MD5 - Key값 가져오기
    public static string getMD5(string value)
    {
        // Each hash byte becomes two lowercase hex digits, so the result always has 32 characters.
        // Example: byte 0x0A gives "a" from Convert.ToString and "0a" after PadLeft.
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(value);
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // step 2, convert byte array to hex string
        string tmp = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            tmp += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return tmp.PadLeft(32, '0');
    }

    void Start ()
    {
        ResetItemData();
    }

    void GetAnroidID()
    {
        // The player ID comes from the Google Play plugin singleton. The JNI calls below read
        // Settings.Secure android_id, so they need the Android player.
        ID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;

        // The using blocks dispose each JNI wrapper once the ID has been read.
        using (AndroidJavaClass clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = clazz.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver"))
        using (AndroidJavaClass clazz1 = new AndroidJavaClass("android.provider.Settings$Secure"))
        {
            GID = clazz1.CallStatic<string>("getString", new object[] { contentResolver, "android_id" });
        }
    }

    //구매상품 전송하기
    public void PurchaseAction()
    {
        // The IDs are refreshed before each send, so the query and its key use the current player
        // ID.
        GetAnroidID();
        StartCoroutine(SendShopData());
    }

    /// <summary>
    /// Does nothing when no network is reachable, and in that case the counters are not reset.
    /// Otherwise all eighteen counters go into the query together with an MD5 key built from a
    /// fixed prefix, the ID and a fixed suffix.
    /// </summary>
    IEnumerator SendShopData()
    {
        //Internet 체크하기
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            //string에 url에 파라미터 값 넣기
            string url = string.Format("http://raldavo.example/heroevo_shop.php?Type={0}&ID={1}&SpeedPack={2}&CrazyPack={3}&AutoPack={4}&DragonPack={5}&StartPack1={6}&StartPack2={7}&StonePack1={8}&StonePack2={9}&GoldPack={10}&Ruby8000={11}&Ruby5000={12}&Ruby2000={13}&RubySet={14}&NewPack1={15}&NewPack2={16}&NewPack3={17}&NewPack4={18}&NewPack5={19}&Key={20}",
                    System.Uri.EscapeUriString("shopdata_upload"),
                    System.Uri.EscapeUriString(ID),
                    speedPack,
                    crazyPack,
                    autoPack,
                    dragonPack,
                    startPack1,
                    startPack2,
                    stonePack1,
                    stonePack2,
                    goldPack,
                    ruby8000,
                    ruby5000,
                    ruby2000,
                    rubySet,
                    newPack1,
                    newPack2,
                    newPack3,
                    newPack4,
                    newPack5,
                    getMD5("raldavo" + ID + "shopdata"));
            
            //data 가져오기(url)
            WWW www = new WWW(url);
            // The response is never inspected, so the counters are zeroed after the request
            // finishes whether it succeeded or failed.
            yield return www;

            //초기화
            ResetItemData();
        }
    }

    public void CouponInputAction()
    {
        GetAnroidID();

        // couponNumData keeps the raw input. Only the long branch upper-cases and escapes it here.
        couponNumData = couponNumInput.value;
        
        // Length selects the endpoint. 15 or more characters go to CouponCheck; 14 or fewer,
        // including empty input, go to SendCouponData. Example: a 16-character code goes to
        // CouponCheck.
        if(couponNumData.Length > 14)    //쿠폰번호 체크
        {
            string newCouponNum = System.Uri.EscapeUriString(couponNumData.ToUpper());
            StartCoroutine(CouponCheck(newCouponNum));
        }
        else    //쿠폰번호 체크
        {
            StartCoroutine(SendCouponData(couponNumData));
        }
    }

    //쿠폰입력_(서버 변경)
    public IEnumerator CouponCheck(string couponData)
    {
        string couponCode = couponData;

        //Internet 체크하기
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Covers direct calls with an empty code, since CouponInputAction only sends codes
            // longer than 14 characters here.
            if (couponCode.Length == 0) //쿠폰 번호 입력 체크
            {
                Debug.Log("쿠폰 번호 입력 필요");
                messageLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("coupon_needinput");
            }
            else
            {
                //쿠폰인증 체크
                WWW couponSelectInfo = new WWW("http://bramefen.example/blue_hero1_coupon1.php?"
                            + "coupon=" + couponCode + "&name=" + ID);
                // The reply is matched in a fixed order. The codes a, c and d are refusals, then
                // any transport error is checked, and only after that is the reply treated as
                // success.
                yield return couponSelectInfo;

                Debug.Log(couponSelectInfo.text);

                //쿠폰 인증 상태 체크
                if (couponSelectInfo.text == "a")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_used");
                }
                else if (couponSelectInfo.text == "c")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_nocoupon");
                }
                else if (couponSelectInfo.text == "d")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_sametype");
                }
                else if (!string.IsNullOrEmpty(couponSelectInfo.error))
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("server_result_fail");
                }
                else
                {
                    // Any other reply shows the reward message, but only b1 to b7 grant items. b1
                    // and b6 give 400 rubies and b3 gives 500. b2, b4 and b7 give 700 rubies and
                    // 200 stones, and b5 gives 4000 rubies and 500 stones.
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_reward");

                    //쿠폰 보상 획득
                    if(couponSelectInfo.text == "b1")
                    {
                        CoinManager.Instance.AddRubys(400);
                    }
                    else if(couponSelectInfo.text == "b2")
                    {
                        CoinManager.Instance.AddRubys(700);
                        CoinManager.Instance.AddStones(200);
                    }
                    else if (couponSelectInfo.text == "b3")
                    {
                        CoinManager.Instance.AddRubys(500);
                    }
                    else if (couponSelectInfo.text == "b4")
                    {
                        CoinManager.Instance.AddRubys(700);
                        CoinManager.Instance.AddStones(200);
                    }
                    else if (couponSelectInfo.text == "b5")
                    {
                        CoinManager.Instance.AddRubys(4000);
                        CoinManager.Instance.AddStones(500);
                    }
                    else if (couponSelectInfo.text == "b6")
                    {
                        CoinManager.Instance.AddRubys(400);
                    }
                    else if (couponSelectInfo.text == "b7")
                    {
                        CoinManager.Instance.AddRubys(700);
                        CoinManager.Instance.AddStones(200);
                    }
                }
            }
        }
        else
        {
            messageLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("coupon_checkinternet");
        }
    }

    //쿠폰입력_(서버 동일)
    IEnumerator SendCouponData(string couponData)
    {
        //Internet 체크하기
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Unlike CouponCheck, the code is escaped but not upper-cased, and the key uses a
            // different fixed suffix.
            if (couponData.Length == 0)
            {
                messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_needinput");
            }
            else
            {
                //string에 url에 파라미터 값 넣기
                string url = string.Format("http://raldavo.example/heroevo_dailycoupon.php?Type={0}&ID={1}&CouponNum={2}&Key={3}",
                    System.Uri.EscapeUriString("coupon_daily"),
                    System.Uri.EscapeUriString(ID),
                    System.Uri.EscapeUriString(couponData),
                    getMD5("raldavo" + ID + "dailycoupon"));

                //data 가져오기(url)
                WWW www = new WWW(url);
                yield return www;

                // Status words are checked before errors. A success reply needs at least two
                // semicolon-separated fields, and any extra fields are ignored.
                if (www.text == "NoCoupon")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_nocoupon");
                }
                else if (www.text == "Used")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_used");
                }
                else if (www.text == "Key Error")
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("server_result_nokey");
                }
                else if (!string.IsNullOrEmpty(www.error) || www.text.Split(';').Length < 2)
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("server_result_fail");
                }
                else
                {
                    messageLabel.text = I2.Loc.ScriptLocalization.Get("DailyCoupon_reward");
                    char[] sep = new char[] { ';' };
                    string[] strArr = www.text.Split(sep);
                    // For example, the reply "300;50" adds 300 rubies and 50 stones. A non-numeric
                    // field makes int.Parse throw after the reward message is already set.
                    CoinManager.Instance.AddRubys(int.Parse(strArr[0]));
                    CoinManager.Instance.AddStones(int.Parse(strArr[1]));
                }
            }
        }
        else
        {
            messageLabel.text = I2.Loc.ScriptLocalization.Get("coupon_checkinternet");
        }
    }

    //전송 후 데이터 초기화
    void ResetItemData()
    {
        // Runs at Start and after each shop upload, so the counts only build up between uploads.
        speedPack = 0;
        crazyPack = 0;
        autoPack = 0;
        dragonPack = 0;
        startPack1 = 0;
        startPack2 = 0;
        stonePack1 = 0;
        stonePack2 = 0;
        goldPack = 0;
        ruby8000 = 0;
        ruby5000 = 0;
        ruby2000 = 0;
        rubySet = 0;
        newPack1 = 0;
        newPack2 = 0;
        newPack3 = 0;
        newPack4 = 0;
        newPack5 = 0;
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
