/*
 * Runs a test upload at start. It reads the Google Play player ID and the Android ID and shows the
 * player ID in debugingLabel. It then sends six saved pvpHeroSit values as one pipe-joined string
 * with an MD5 key, and logs whether the server answered match, mismatch or something else.
 * TestSave sends both IDs with a key over both and logs its reply the same way.
 */
using UnityEngine;
using System.Collections;

public class ServerTest : MonoBehaviour {
    
    public UILabel debugingLabel;
    string ID = string.Empty;
    string GID = string.Empty;

    /// <summary>
    /// Converts the 16 hash bytes into 32 lowercase hex characters, two per byte.
    /// </summary>
    public static string getMD5(string value)
    {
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

    void Start()
    {
        GetAnroidID();
        // Started by name after GetAnroidID returns, so ID is already set, though TestSaveString
        // reads it again.
        StartCoroutine("TestSaveString");
    }

    void GetAnroidID()
    {
        ID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;

        // Reads the Android ID through JNI, so this needs the Android player.
        AndroidJavaClass clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = clazz.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass clazz1 = new AndroidJavaClass("android.provider.Settings$Secure");
        GID = clazz1.CallStatic<string>("getString", new object[] { contentResolver, "android_id" });
        
        debugingLabel.text = ID.ToString();
    }

    /// <summary>
    /// The key hashes a fixed prefix followed by ID and GID, so it covers both IDs sent in the
    /// query.
    /// </summary>
    IEnumerator TestSave()
    {
        //string에 url에 파라미터 값 넣기
        string url = string.Format("http://raldavo.example/test2.php?ID={0}&GID={1}&Key={2}",
                System.Uri.EscapeUriString(ID),
                System.Uri.EscapeUriString(GID),
                getMD5("raldavo" + ID + GID));

        //data 가져오기(url)
        WWW www = new WWW(url);
        yield return www;

        if (www.text == "match")
        {
            Debug.Log("키 값이 일치합니다.");
        }
        else if (www.text == "mismatch")
        {
            Debug.Log("키 값이 일치하지 않습니다.ㅠㅠ");
        }
        else
        {
            Debug.Log(www.text);
        }
    }

    IEnumerator TestSaveString()
    {
        string fType = "MultiString";
        ID = "test";
        ID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;
        // Example: saved slots 3, 0, 5, 1, 2 and 4 give "3|0|5|1|2|4".
        string RankingText = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
            new object[] { StatController.instance.GetPrefsInt("pvpHeroSit1"), StatController.instance.GetPrefsInt("pvpHeroSit2"), StatController.instance.GetPrefsInt("pvpHeroSit3"),
            StatController.instance.GetPrefsInt("pvpHeroSit4"), StatController.instance.GetPrefsInt("pvpHeroSit5"), StatController.instance.GetPrefsInt("pvpHeroSit6")
            });

        //string에 url에 파라미터 값 넣기
        string url = string.Format("http://raldavo.example/test2.php?Type={0}&Data={1}&ID={2}&Key={3}",
                System.Uri.EscapeUriString(fType),
                System.Uri.EscapeUriString(RankingText),
                System.Uri.EscapeUriString(ID),
                getMD5("raldavo" + fType + ID)
                );

        //data 가져오기(url)
        WWW www = new WWW(url);
        // Only the exact replies match and mismatch get their own log lines. Any other body,
        // including an empty one after a network error, is logged as it is.
        yield return www;

        if (www.text == "match")
        {
            Debug.Log("데이터 저장이 완료되었습니다.");
        }
        else if (www.text == "mismatch")
        {
            Debug.Log("데이터 저장이 실패하였습니다.");
        }
        else
        {
            Debug.Log(www.text);
        }
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
