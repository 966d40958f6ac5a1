/*
 * Syncs the player's locally stored progress with a remote server over HTTP GET. It checks whether
 * the account belongs to this device, registers a nickname, uploads player, game and item data,
 * and restores that data into StatController prefs. Each public entry point first calls
 * GetAnroidID to refresh ID and GID, then starts a coroutine that builds a query URL, yields on a
 * WWW request and branches on the exact reply text. Backup and restore each run three coroutines
 * at once; these share the resultFailed flag and write to NavigationManager's result popup label,
 * so the final message depends on the order the replies arrive. Uploads send fields in the same
 * semicolon and pipe layout that the restore coroutines parse back by position.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;


public class ServerDataManager : MonoBehaviour
{
    /// <summary>
    /// Account id taken from the Google Play player by GetAnroidID; every request names the account
    /// by this value. Until GetAnroidID runs it is an empty string.
    /// </summary>
    private ObscuredString ID = string.Empty;
    /// <summary>
    /// Android device id read from Settings.Secure by GetAnroidID; device checks and player uploads
    /// send it so the server can compare the device tied to the account.
    /// </summary>
    private ObscuredString GID = string.Empty;
    /// <summary>
    /// Sent as the PushID parameter by both push upload coroutines.
    /// </summary>
    private ObscuredString PushID = string.Empty;

    /// <summary>
    /// Text field whose value NickNameSave checks and submits as the nickname.
    /// </summary>
    public UIInput nickNameInput;
    /// <summary>
    /// Shows nickname check results, and also the no-internet message for the backup, PvP and
    /// restore paths.
    /// </summary>
    public UILabel nickNameGuideLabel;
    /// <summary>
    /// Last nickname that passed the character check in NickNameSave; NickNameCheckAction saves
    /// this field, not its parameter, as the pvpMyNickName pref once the server accepts it.
    /// </summary>
    public string nickNameTextData;

    /// <summary>
    /// Sent unchanged as the Language parameter of the push uploads.
    /// </summary>
    private string language;

    // Set when one of the three backup or restore requests fails, so a later success does not cover it.
    private bool resultFailed;

    /// <summary>
    /// Looked up once in Awake; almost every reply branch shows or hides popups and writes the
    /// result label through it.
    /// </summary>
    private NavigationManager navigationManagerScript;
    /// <summary>
    /// Used only for limitHeroNum, which sets how many LevelHero prefs a game data upload sends.
    /// </summary>
    private HeroManager heroManagerScript;

    /// <summary>
    /// Returns the MD5 digest of the UTF-8 bytes of value as lowercase hex; every Key parameter in
    /// this class comes from it.
    /// </summary>
    public static string getMD5(string value)
    {
        var textBytes = Encoding.UTF8.GetBytes(value);

        var fourb = new MD5CryptoServiceProvider();
        var hashBytes = fourb.ComputeHash(textBytes);

        var retVal = string.Empty;
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes base-16 text padded to two digits, so 0x0A gives "a" and then
            // "0a", and 0xFF gives "ff"; without the padding the digest would lose digits and its
            // length would vary.
            retVal += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        // MD5 always yields 16 bytes, so the loop already builds exactly 32 characters and this
        // outer padding changes nothing for this hash.
        return retVal.PadLeft(32, '0');
    }

    void Awake()
    {
        // Both lookups use exact GameObject names; if either object is missing from the scene,
        // Find returns null and GetComponent throws, leaving the cached reference unset.
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
    }

    // Use this for initialization
    void Start()
    {
        // Runs the first device check five seconds after start through Invoke, which finds the
        // method by its name string, so renaming DeviceChangeCheck would silently stop this call.
        Invoke("DeviceChangeCheck", 5.0f);
    }

    public void DeviceChangeCheck()
    {
        // Refreshes ID and GID before the coroutine builds its URL, since the URL reads them at
        // that moment.
        GetAnroidID();
        StartCoroutine(DeviceChangeCheckAction());
    }

    IEnumerator SendPushData()
    {
        // When no network is reachable nothing is sent and nothing is reported.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Key is the MD5 of a fixed salt, ID and the literal "pushdata"; the reply is awaited
            // but never inspected.
            string GetURL = string.Format("https://raldavo.example/heroevo_shop.php?Type={0}&ID={1}&PushID={2}&Language={3}&Key={4}",
                   Uri.EscapeUriString("pushdata_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(PushID), Uri.EscapeUriString(language), getMD5("KEY_SALT_PLACEHOLDER" + ID + "pushdata"));

            WWW www = new WWW(GetURL);

            yield return www;
        }
    }

    /// <summary>
    /// Same request as SendPushData except for the Type value, and it is signed with the same key.
    /// </summary>
    IEnumerator SendPushDataTest()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string GetURL = string.Format("https://raldavo.example/heroevo_shop.php?Type={0}&ID={1}&PushID={2}&Language={3}&Key={4}",
                   Uri.EscapeUriString("pushdataTest_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(PushID), Uri.EscapeUriString(language), getMD5("KEY_SALT_PLACEHOLDER" + ID + "pushdata"));

            WWW www = new WWW(GetURL);

            yield return www;
        }
    }

    /// <summary>
    /// Asks the server whether ID is registered to GID and reacts to the answer; unlike most
    /// requests here it runs without a reachability check.
    /// </summary>
    IEnumerator DeviceChangeCheckAction()
    {
        string GetURL = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}&GID={2}",
            Uri.EscapeUriString("devicechecking"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));

        WWW www = new WWW(GetURL);

        yield return www;

        // Only Other_Device and BlackList trigger anything. Same_Device, ID_NO, an empty reply and
        // any other text leave the game as it is.
        if (www.text == "Same_Device")
        {

        }
        else if (www.text == "Other_Device")
        {
            // The account is tied to another device; NavigationManager opens its device check
            // popup, from which DeviceChangeRun can be reached.
            navigationManagerScript.DeviceCheckOpen();
        }
        else if (www.text == "BlackList")
        {
            // Hands a BlackList reply to NavigationManager's HackUserCheck.
            navigationManagerScript.HackUserCheck();
        }
        else if (www.text == "ID_NO")
        {

        }
    }

    /// <summary>
    /// Closes the device check popup and asks the server to tie ID to this device's GID.
    /// </summary>
    public void DeviceChangeRun()
    {
        navigationManagerScript.DeviceCheckClose();

        string GetURL = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}&GID={2}",
                    Uri.EscapeUriString("devicechange"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));

        // The request starts when the WWW object is constructed; this method neither waits for nor
        // reads the reply.
        WWW www = new WWW(GetURL);
    }

    /// <summary>
    /// Sends the same devicechange type but passes GID under the AID parameter, then logs the
    /// reply. Both reply branches are empty, so only the log shows the result.
    /// </summary>
    IEnumerator DeviceChangeResult()
    {
        string GetURL = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}&AID={2}",
            Uri.EscapeUriString("devicechange"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID));

        WWW www = new WWW(GetURL);

        yield return www;

        Debug.Log(www.text);

        if (www.text == "Change_Ok")
        {

        }
        else if (www.text == "Change_Fail")
        {

        }
    }

    /// <summary>
    /// Entry point that sets the restore buttons' state from the server.
    /// </summary>
    public void RestoreButtonCheck()
    {
        GetAnroidID();
        StartCoroutine(RestoreButtonSetting());
    }

    /// <summary>
    /// A two-step check: first whether ID is registered, then, only if it is, whether the server
    /// allows a restore.
    /// </summary>
    IEnumerator RestoreButtonSetting()
    {
        string GetURL = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}",
            Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));

        WWW www = new WWW(GetURL);

        yield return www;

        Debug.Log(www.text);

        // ID_OK chains to RestoreRunCheck. ID_NO shows only the disabled restore button. Any other
        // reply leaves both buttons as they were.
        if (www.text == "ID_OK")
        {
            StartCoroutine(RestoreRunCheck());
        }
        else if (www.text == "ID_NO")
        {
            navigationManagerScript.restoreBtEnable.SetActive(false);
            navigationManagerScript.restoreBtDisable.SetActive(true);
        }
    }

    /// <summary>
    /// Shows exactly one of the two restore buttons, depending on a Restore_Enable or
    /// Restore_Disable reply; other replies change neither button.
    /// </summary>
    IEnumerator RestoreRunCheck()
    {
        string GetURL = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}",
            Uri.EscapeUriString("restorerun"), Uri.EscapeUriString(ID));

        WWW www = new WWW(GetURL);

        yield return www;

        Debug.Log(www.text);

        if (www.text == "Restore_Enable")
        {
            navigationManagerScript.restoreBtEnable.SetActive(true);
            navigationManagerScript.restoreBtDisable.SetActive(false);
        }

        else if (www.text == "Restore_Disable")
        {
            navigationManagerScript.restoreBtEnable.SetActive(false);
            navigationManagerScript.restoreBtDisable.SetActive(true);
        }
    }

    /// <summary>
    /// Records "backup" as the popup type before opening the confirm popup, so NavigationManager
    /// can tell this flow from restore.
    /// </summary>
    public void DataBackUpButton()
    {
        navigationManagerScript.resultPopType = "backup";
        navigationManagerScript.ServerCheckUploadPopOpen();
    }

    /// <summary>
    /// Confirm step of a backup: refreshes the ids, then checks registration before uploading.
    /// </summary>
    public void DataBackUpCheckPop()
    {
        GetAnroidID();
        StartCoroutine(UserIdCheck());
    }

    /// <summary>
    /// Backs up at once for a registered id. Otherwise it opens the nickname popup, because the
    /// backup path in NickNameCheckAction runs only after a nickname is registered.
    /// </summary>
    IEnumerator UserIdCheck()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}",
                   Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));

            WWW www = new WWW(GetURL);

            yield return www;

            Debug.Log(www.text);

            if (www.text == "ID_OK")
            {
				// Starts the three upload coroutines first, since DataBackUpAction writes the wait
				// message that the popup opened next then shows.
				DataBackUpAction();
                navigationManagerScript.SuccessSavePopOpen();
            }

            else if (www.text == "ID_NO")
            {
                // An unregistered id must choose a nickname first; NickNameSave continues the flow
                // from that popup.
                navigationManagerScript.NickNamePopOpen();
            }
        }
        else
        {
            // Offline: the message goes to the nickname guide label and no request is made.
            nickNameGuideLabel.text = ScriptLocalization.Get("coupon_checkinternet");
        }
    }

    /// <summary>
    /// PvP entry uses the same registration check as backup.
    /// </summary>
    public void PvpEnterButton()
    {
        GetAnroidID();
        StartCoroutine(PvpEnterCheck());
    }

    IEnumerator PvpEnterCheck()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}",
                   Uri.EscapeUriString("idchecking"), Uri.EscapeUriString(ID));

            WWW www = new WWW(GetURL);

            yield return www;

            // ID_NO sends the player to nickname registration instead of the match. ID_OK loads
            // the Pvp scene. Other replies do nothing.
            if (www.text == "ID_NO")
            {
                navigationManagerScript.NickNamePopOpen();
            }

            else if (www.text == "ID_OK")
            {
                SceneManager.LoadScene("Pvp");
            }
        }
        
        else
        {
            nickNameGuideLabel.text = ScriptLocalization.Get("coupon_checkinternet");
        }
    }

    public void NickNameSave()
    {
        // Rejects any name containing one of ! @ # $ % ^ & * ( ) +. For example, "Hero#1" shows
        // the special-character message and sends nothing. An empty name passes this check and is
        // caught later.
        if (nickNameInput.value.Contains("!") || nickNameInput.value.Contains("@") || nickNameInput.value.Contains("#")
            || nickNameInput.value.Contains("$") || nickNameInput.value.Contains("%") || nickNameInput.value.Contains("^")
            || nickNameInput.value.Contains("&") || nickNameInput.value.Contains("*") || nickNameInput.value.Contains("(")
            || nickNameInput.value.Contains(")") || nickNameInput.value.Contains("+"))
        {
            nickNameGuideLabel.text = ScriptLocalization.Get("server_nickcheck_spcha");
        }
        else
        {
            // Stored in the field before the request, because the nick_ok branch saves this field
            // as the pref.
            nickNameTextData = nickNameInput.value;
            StartCoroutine(NickNameCheckAction(nickNameTextData));
        }
    }

    IEnumerator NickNameCheckAction(string nickNametxt)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The empty-name message appears only when online; offline, the no-internet message
            // wins.
            if (nickNametxt == string.Empty)
            {
                nickNameGuideLabel.text = ScriptLocalization.Get("server_nickcheck_null");
            }
            else
            {
                // Key is the MD5 of a fixed salt, the nickname and ID, in that order; the server
                // answers nick_ok, nick_rep or nick_nokey.
                string urlNick = String.Format("https://raldavo.example/heroevo_server.php?Type={0}&NICK={1}&ID={2}&Key={3}",
                   Uri.EscapeUriString("nickname_regist"), Uri.EscapeUriString(nickNametxt), Uri.EscapeUriString(ID), getMD5("KEY_SALT_PLACEHOLDER" + nickNametxt + ID));

                WWW nickNameServerCheck = new WWW(urlNick);

                yield return nickNameServerCheck;

                Debug.Log(nickNameServerCheck.text);

                // Any reply other than the three handled texts leaves the guide label unchanged.
                if (nickNameServerCheck.text == "nick_ok")
                {
                    // Saved before DataBackUpAction runs, because DataBackUp_PlayerData reads
                    // pvpMyNickName as soon as it starts, before its first yield, and uploads it
                    // as NICK.
                    StatController.instance.SetPrefs("pvpMyNickName", nickNameTextData.ToString());

                    // Reads the pref back only to log it.
                    string myNickname = StatController.instance.GetPrefsString("pvpMyNickName");
                    Debug.Log("My NickName : " + myNickname);

                    nickNameGuideLabel.text = ScriptLocalization.Get("server_nickcheck_save");
                    // Set here as well, because this path can start from the PvP entry, where the
                    // popup type was never set to backup.
                    navigationManagerScript.resultPopType = "backup";
                    navigationManagerScript.SuccessSavePopOpen();

                    // Called after the popup opens, so its wait message replaces the nickname
                    // success text in the result label.
                    DataBackUpAction();
                }
                else if (nickNameServerCheck.text == "nick_rep")
                {
                    nickNameGuideLabel.text = ScriptLocalization.Get("server_nickcheck_rep");
                }
                else if (nickNameServerCheck.text == "nick_nokey")
                {
                    nickNameGuideLabel.text = ScriptLocalization.Get("server_nickcheck_nokey");
                }
            }
        }

        else
        {
            nickNameGuideLabel.text = ScriptLocalization.Get("coupon_checkinternet");
        }
    }

    void GetAnroidID()
    {
        // ID comes from the Google Play player, so the Google Play manager must have a signed-in
        // player before any entry point runs.
        ID = GooglePlayManager.Instance.player.playerId;

        // Reads ANDROID_ID through JNI from the current Unity activity's content resolver; the
        // using blocks release the Java class handles once the string has been copied out.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            var contentResolver = unityActivity.Call<AndroidJavaObject>("getContentResolver");
            using (AndroidJavaClass settings = new AndroidJavaClass("android.provider.Settings$Secure"))
            {
                GID = settings.CallStatic<string>("getString", contentResolver, "android_id");
            }
        }
    }

    /// <summary>
    /// Starts one backup: refreshes the ids, clears the failure flag and shows the wait text, then
    /// starts three uploads that run at the same time.
    /// </summary>
    void DataBackUpAction()
    {
        GetAnroidID();
        // Cleared only here and in DataRestoreCheckPop, so a failure during one backup cannot hide
        // the success messages of the next.
        resultFailed = false;
        navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_wait");

        // The three coroutines finish in any order. A failure always overwrites the label and sets
        // the flag; a success writes only while no failure has been seen. For example, if player
        // data returns update_OK, game data returns Key_Error and item data then returns
        // insert_OK, the label ends on the key error message.
        StartCoroutine(DataBackUp_PlayerData());
        StartCoroutine(DataBackUp_GameData());
        StartCoroutine(DataBackUp_ItemData());
    }

    /// <summary>
    /// Uploads the nickname, the ad flag, the three currencies, the mission counters and the
    /// GameStart value.
    /// </summary>
    IEnumerator DataBackUp_PlayerData()
    {
        string userNickName = StatController.instance.GetPrefsString("pvpMyNickName");
        string admobCheck = StatController.instance.GetPrefsString("AdmobCheck");
        int userGold = StatController.instance.GetPrefsInt("SavedGold");
        int userRuby = StatController.instance.GetPrefsInt("SavedRuby");
        int userStone = StatController.instance.GetPrefsInt("SavedStone");

        // Six counters in now/max pairs joined by '|', for example "3|10|0|5|1|2";
        // DataRestore_PlayerData reads them back in the same order.
        string userMission = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
            StatController.instance.GetPrefsInt("evolutionNowAchiv"), StatController.instance.GetPrefsInt("evolutionMaxAchiv"),
            StatController.instance.GetPrefsInt("spawnNowAchiv"), StatController.instance.GetPrefsInt("spawnMaxAchiv"),
            StatController.instance.GetPrefsInt("dungeonPlayNowAchiv"), StatController.instance.GetPrefsInt("dungeonPlayMaxAchiv"));

        int gameStart = StatController.instance.GetPrefsInt("GameStart");

        // The numeric values are inserted without escaping. Key is the MD5 of a fixed salt, ID and
        // the AdmobCheck string.
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type={0}&ID={1}&GID={2}&NICK={3}&Admob={4}&UserGold={5}&UserRuby={6}&UserStone={7}&UserMission={8}&GameStart={9}&Key={10}",
               Uri.EscapeUriString("playerdata_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(GID), Uri.EscapeUriString(userNickName),
            Uri.EscapeUriString(admobCheck), userGold, userRuby, userStone, Uri.EscapeUriString(userMission), gameStart, getMD5("KEY_SALT_PLACEHOLDER" + ID + admobCheck));

        WWW www = new WWW(GetURL);

        yield return www;

        // insert_OK and update_OK are success messages. Key_Error and every other reply, including
        // an empty one after a network error, set resultFailed and show a failure message.
        if (www.text == "insert_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_insertok");
        }

        else if (www.text == "update_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_updateok");
        }

        else if (www.text == "Key_Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }

        else
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
    }

    /// <summary>
    /// Uploads hero, power-up, guardian, boss, slime, god monster, dungeon and rare-hero progress
    /// as 16 values, most of them pipe-joined lists.
    /// </summary>
    IEnumerator DataBackUp_GameData()
    {
        int clearHero = StatController.instance.GetPrefsInt("ClearHeroLevel");

        StringBuilder levelHero = new StringBuilder();
        // Builds "LevelHero1|LevelHero2|..." with no trailing pipe by leaving the separator off
        // the last index. With limitHeroNum 3 and levels 5, 2 and 0 it gives "5|2|0"; a count of
        // zero gives an empty string.
        for (int i = 0; i < heroManagerScript.limitHeroNum; i++)
        {
            if (i == heroManagerScript.limitHeroNum - 1)
            {
                levelHero.Append(StatController.instance.GetPrefsInt("LevelHero" + (i + 1)));
            }
            else
            {
                levelHero.Append(StatController.instance.GetPrefsInt("LevelHero" + (i + 1)) + "|");
            }
        }
        string levelHero_s = levelHero.ToString();

        StringBuilder upgradeLevelHero = new StringBuilder();
        // Its length follows heroesGetNum, so the number of upgrade levels sent changes with how
        // many heroes the player has.
        for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++)
        {
            if (i == HeroInfoManager.Instance.heroesGetNum - 1)
            {
                upgradeLevelHero.Append(StatController.instance.GetPrefsInt("UpgradeLevelHero" + (i + 1)));
            }
            else
            {
                upgradeLevelHero.Append(StatController.instance.GetPrefsInt("UpgradeLevelHero" + (i + 1)) + "|");
            }
        }
        string upgradeLevelHero_s = upgradeLevelHero.ToString();

        StringBuilder rareHeroLevel = new StringBuilder();
        for (int i = 0; i < HeroInfoManager.Instance.rareHeroTypeAmount; i++)
        {
            if (i == HeroInfoManager.Instance.rareHeroTypeAmount - 1)
            {
                rareHeroLevel.Append(StatController.instance.GetPrefsInt("LevelRareHero" + (i + 1)));
            }
            else
            {
                rareHeroLevel.Append(StatController.instance.GetPrefsInt("LevelRareHero" + (i + 1)) + "|");
            }
        }
        string rareHeroLevel_s = rareHeroLevel.ToString();

        // Seven power-up levels in a fixed order that DataRestore_GameData reads back by position.
        string powerUpLevel = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}",
            StatController.instance.GetPrefsInt("powerup_weapon"), StatController.instance.GetPrefsInt("powerup_armor"),
            StatController.instance.GetPrefsInt("powerup_boot"), StatController.instance.GetPrefsInt("powerup_shield"),
            StatController.instance.GetPrefsInt("powerup_ring"), StatController.instance.GetPrefsInt("powerup_arrow"),
            StatController.instance.GetPrefsInt("powerup_gold"));

        StringBuilder guardianLevel = new StringBuilder();
        // Guardian, boss kill, boss reward, god monster, DontEvo and RandomRareHero lists have
        // fixed lengths of 12, 50, 50, 51, 51, 50 and 3, unlike the hero lists above.
        for (int i = 0; i < 12; i++)
        {
            if (i == 11)
            {
                guardianLevel.Append(StatController.instance.GetPrefsInt("guardian_" + (i + 1)));
            }
            else
            {
                guardianLevel.Append(StatController.instance.GetPrefsInt("guardian_" + (i + 1)) + "|");
            }
        }
        string guardianLevel_s = guardianLevel.ToString();

        int bossClear = StatController.instance.GetPrefsInt("bossClear");

        StringBuilder bossKill = new StringBuilder();
        for (int i = 0; i < 50; i++)
        {
            if (i == 49)
            {
                bossKill.Append(StatController.instance.GetPrefsInt("bossKill" + (i + 1)));
            }
            else
            {
                bossKill.Append(StatController.instance.GetPrefsInt("bossKill" + (i + 1)) + "|");
            }
        }
        string bossKill_s = bossKill.ToString();

        StringBuilder bossReward = new StringBuilder();
        for (int i = 0; i < 50; i++)
        {
            if (i == 49)
            {
                bossReward.Append(StatController.instance.GetPrefsInt("bossReward" + (i + 1)));
            }
            else
            {
                bossReward.Append(StatController.instance.GetPrefsInt("bossReward" + (i + 1)) + "|");
            }
        }
        string bossReward_s = bossReward.ToString();

        int slimeClearNum = StatController.instance.GetPrefsInt("slimeClearNumSaved");
        int slimeRewardNum = StatController.instance.GetPrefsInt("slimeRewardNumSaved");

        StringBuilder godMonLevel = new StringBuilder();
        for (int i = 0; i < 51; i++)
        {
            if (i == 50)
            {
                godMonLevel.Append(StatController.instance.GetPrefsInt("godMonsterLevel" + (i + 1)));
            }
            else
            {
                godMonLevel.Append(StatController.instance.GetPrefsInt("godMonsterLevel" + (i + 1)) + "|");
            }
        }
        string godMonLevel_s = godMonLevel.ToString();

        StringBuilder godMonClear = new StringBuilder();
        for (int i = 0; i < 51; i++)
        {
            if (i == 50)
            {
                godMonClear.Append(StatController.instance.GetPrefsInt("godMonsterClear" + (i + 1)));
            }
            else
            {
                godMonClear.Append(StatController.instance.GetPrefsInt("godMonsterClear" + (i + 1)) + "|");
            }
        }
        string godMonClear_s = godMonClear.ToString();

        int clearDungeon = StatController.instance.GetPrefsInt("ClearDungeonStage");

        StringBuilder dontEvo = new StringBuilder();
        for (int i = 0; i < 50; i++)
        {
            if (i == 49)
            {
                dontEvo.Append(StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1)));
            }
            else
            {
                dontEvo.Append(StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1)) + "|");
            }
        }
        string dontEvo_s = dontEvo.ToString();

        StringBuilder randomRareHero = new StringBuilder();
        for (int i = 0; i < 3; i++)
        {
            if (i == 2)
            {
                randomRareHero.Append(StatController.instance.GetPrefsInt("RandomRareHero" + (i + 1)));
            }
            else
            {
                randomRareHero.Append(StatController.instance.GetPrefsInt("RandomRareHero" + (i + 1)) + "|");
            }
        }
        string randomRareHero_s = randomRareHero.ToString();

        // Parameters follow the order DataRestore_GameData indexes, from ClearHero at 0 to
        // RandomRareHero at 15. Key is the MD5 of a fixed salt, ID and ClearHeroLevel, and the
        // type is sent under Type_Game rather than Type.
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type_Game={0}&ID={1}&ClearHero={2}&LevelHero={3}&UpgradeHero={4}&RareHeroLevel={5}&PowerUpLevel={6}" +
            "&GuardianLevel={7}&BossClear={8}&BossKill={9}&BossReward={10}&SlimeClearNum={11}&SlimeRewardNum={12}&GodMonLevel={13}&GodMonClear={14}&ClearDungeon={15}&DontEvo={16}" +
            "&RandomRareHero={17}&Key={18}",
               Uri.EscapeUriString("gamedata_upload"), Uri.EscapeUriString(ID), clearHero,
            Uri.EscapeUriString(levelHero_s), Uri.EscapeUriString(upgradeLevelHero_s), Uri.EscapeUriString(rareHeroLevel_s), Uri.EscapeUriString(powerUpLevel),
            Uri.EscapeUriString(guardianLevel_s), bossClear, Uri.EscapeUriString(bossKill_s), Uri.EscapeUriString(bossReward_s), slimeClearNum, slimeRewardNum,
            Uri.EscapeUriString(godMonLevel_s), Uri.EscapeUriString(godMonClear_s), clearDungeon, Uri.EscapeUriString(dontEvo_s),
            Uri.EscapeUriString(randomRareHero_s), getMD5("KEY_SALT_PLACEHOLDER" + ID + clearHero));

        WWW www = new WWW(GetURL);

        yield return www;

        Debug.Log(www.text);

        // Same reply handling and shared flag as the player data upload.
        if (www.text == "insert_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_insertok");
        }

        else if (www.text == "update_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_updateok");
        }

        else if (www.text == "Key_Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }

        else
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
    }

    /// <summary>
    /// Uploads item upgrade levels, item activation flags, speed and pack purchases, and the review
    /// request flag.
    /// </summary>
    IEnumerator DataBackUp_ItemData()
    {
        // Seven item upgrade levels joined by '|', read back in this order as field 0 of the item
        // restore.
        string itemUpgrade = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}",
            StatController.instance.GetPrefsInt("item_amount"), StatController.instance.GetPrefsInt("item_cooltime"),
            StatController.instance.GetPrefsInt("item_count"), StatController.instance.GetPrefsInt("item_levelup"),
            StatController.instance.GetPrefsInt("item_autospawn"), StatController.instance.GetPrefsInt("item_autoevolution"),
            StatController.instance.GetPrefsInt("item_autoruby"));

        int autoSpawn = StatController.instance.GetPrefsInt("itemActivation_autospawn");
        int autoEvolution = StatController.instance.GetPrefsInt("itemActivation_autoevolution");
        int autoRuby = StatController.instance.GetPrefsInt("itemActivation_autoruby");
        int speedItem = StatController.instance.GetPrefsInt("speedUpInfinite");
        int moveItem = StatController.instance.GetPrefsInt("moveItemActivate");
        int speedPackage = StatController.instance.GetPrefsInt("SpeedPack");

        StringBuilder buyPackage = new StringBuilder();
        // Ten SpecialPack values, from SpecialPack1 to SpecialPack10, joined by '|'.
        for (int i = 0; i < 10; i++)
        {
            if (i == 9)
            {
                buyPackage.Append(StatController.instance.GetPrefsInt("SpecialPack" + (i + 1)));
            }
            else
            {
                buyPackage.Append(StatController.instance.GetPrefsInt("SpecialPack" + (i + 1)) + "|");
            }
        }
        string buyPackage_s = buyPackage.ToString();

        int reviewRequest = StatController.instance.GetPrefsInt("reviewRequestCheck");

        // Key is the MD5 of a fixed salt, ID, autoSpawn and speedItem; the two ints are joined as
        // decimal text, so 1 and 0 add "10" to the hashed string.
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type_Item={0}&ID={1}&ItemUpgrade={2}&AutoSpawn={3}&AutoEvolution={4}&AutoRuby={5}" +
            "&SpeedItem={6}&MoveItem={7}&SpeedPackage={8}&BuyPackage={9}&ReviewRequest={10}&Key={11}",
               Uri.EscapeUriString("itemdata_upload"), Uri.EscapeUriString(ID), Uri.EscapeUriString(itemUpgrade),
            autoSpawn, autoEvolution, autoRuby, speedItem, moveItem, speedPackage, Uri.EscapeUriString(buyPackage_s), reviewRequest, getMD5("KEY_SALT_PLACEHOLDER" + ID + autoSpawn + speedItem));

        WWW www = new WWW(GetURL);

        yield return www;

        // Same reply handling and shared flag as the other two uploads.
        if (www.text == "insert_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_insertok");
        }

        else if (www.text == "update_OK")
        {
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_updateok");
        }

        else if (www.text == "Key_Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }

        else
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
    }

    public void DataRestoreButtonClick()
    {
        // Records "restore" as the popup type before opening the restore confirm popup.
        navigationManagerScript.resultPopType = "restore";
        navigationManagerScript.ServerCheckRestorePopOpen();
    }    

    /// <summary>
    /// Confirm step of a restore: refreshes the ids, clears the failure flag, starts the downloads
    /// and opens the result popup.
    /// </summary>
    public void DataRestoreCheckPop()
    {
        GetAnroidID();
        resultFailed = false;

        // The coroutines run only up to their first yield here and write no message before their
        // reply arrives, so the wait text set next is not overwritten early.
        DataRestore_UserCall();
        navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_wait");
        navigationManagerScript.SuccessSavePopOpen();
    }

    private void DataRestore_UserCall()
    {
        // When offline none of the downloads start; the only message goes to the nickname guide
        // label, and the result popup keeps the wait text.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(DataRestore_PlayerData());
            StartCoroutine(DataRestore_GameData());
            StartCoroutine(DataRestore_ItemData());
        }

        else
        {
            nickNameGuideLabel.text = ScriptLocalization.Get("coupon_checkinternet");
        }
    }

    /// <summary>
    /// Downloads the player fields and writes them into prefs. The nickname is uploaded but is not
    /// part of this reply.
    /// </summary>
    IEnumerator DataRestore_PlayerData() //유저정보 불러오기
    {
        // All three downloads use the same key, the MD5 of a second fixed salt and ID.
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type_Restore_Player={0}&ID={1}&Key={2}",
               Uri.EscapeUriString("playerdata_download"), Uri.EscapeUriString(ID), getMD5("RESTORE_KEY_SALT_PLACEHOLDER" + ID));

        WWW www = new WWW(GetURL);

        yield return www;

        // NoData, "Key Error", a transport error or fewer than six ';' fields each set
        // resultFailed and show their own message; only a reply that passes these checks is
        // parsed.
        if (www.text == "NoData")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_restore_nodata");
        }

        else if (www.text == "Key Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }
        else if (!string.IsNullOrEmpty(www.error) || www.text.Split(';').Length < 6)
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
        else
        {
            // The reply has the form "ad;gold;ruby;stone;mission;gameStart", and each field is
            // stored by position. A non-numeric value makes int.Parse throw, which ends the
            // coroutine after the earlier prefs are written and before any result message.
            char deviceSplit = ';';
            string[] dataDevide = www.text.Split(deviceSplit);

            string adminGet = dataDevide[0];
            // Whatever the first field holds, AdmobCheck is always stored as "off".
            if (adminGet != "off")
            {
                adminGet = "off";
            }

            StatController.instance.SetPrefs("AdmobCheck", adminGet);

            StatController.instance.SetPrefs("SavedGold", int.Parse(dataDevide[1]));
            StatController.instance.SetPrefs("SavedRuby", int.Parse(dataDevide[2]));
            StatController.instance.SetPrefs("SavedStone", int.Parse(dataDevide[3]));

            char majorSplit = '|';
            // Splits the mission field back into the six now/max counters built by
            // DataBackUp_PlayerData.
            string[] dataDevideMajor = dataDevide[4].Split(majorSplit);

            StatController.instance.SetPrefs("evolutionNowAchiv", int.Parse(dataDevideMajor[0]));
            StatController.instance.SetPrefs("evolutionMaxAchiv", int.Parse(dataDevideMajor[1]));
            StatController.instance.SetPrefs("spawnNowAchiv", int.Parse(dataDevideMajor[2]));
            StatController.instance.SetPrefs("spawnMaxAchiv", int.Parse(dataDevideMajor[3]));
            StatController.instance.SetPrefs("dungeonPlayNowAchiv", int.Parse(dataDevideMajor[4]));
            StatController.instance.SetPrefs("dungeonPlayMaxAchiv", int.Parse(dataDevideMajor[5]));

            StatController.instance.SetPrefs("GameStart", int.Parse(dataDevide[5]));

            // Writes the finished message only if no other download has failed, so one failure
            // stays on screen.
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_gameover");
        }
    }

    /// <summary>
    /// Downloads the 16 game data fields and writes them into prefs at the indexes the game data
    /// upload used.
    /// </summary>
    IEnumerator DataRestore_GameData() //게임정보 불러오기
    {
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type_Restore_Game={0}&ID={1}&Key={2}",
               Uri.EscapeUriString("gamedata_download"), Uri.EscapeUriString(ID), getMD5("RESTORE_KEY_SALT_PLACEHOLDER" + ID));

        WWW www = new WWW(GetURL);

        yield return www;

        if (www.text == "NoData")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_restore_nodata");
        }

        else if (www.text == "Key Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }

        else if (!string.IsNullOrEmpty(www.error) || www.text.Split(';').Length < 16)
        {
            // Fewer than 16 ';' fields counts as a failure, while extra fields are ignored.
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
        else
        {
            char deviceSplit = ';';
            string[] dataDevideOne = www.text.Split(deviceSplit);

            StatController.instance.SetPrefs("ClearHeroLevel", int.Parse(dataDevideOne[0]));

            char majorSplit = '|';
            string[] dataLevelHero = dataDevideOne[1].Split(majorSplit);
            // The number of prefs written comes from the reply, not from limitHeroNum. For
            // example, "4|7" sets LevelHero1 to 4 and LevelHero2 to 7 and leaves higher levels
            // untouched.
            for (int i = 0; i < dataLevelHero.Length; i++)
            {
                StatController.instance.SetPrefs("LevelHero" + (i + 1), int.Parse(dataLevelHero[i]));
            }

            string[] dataUpgradeHero = dataDevideOne[2].Split(majorSplit);
            for (int i = 0; i < dataUpgradeHero.Length; i++)
            {
                StatController.instance.SetPrefs("UpgradeLevelHero" + (i + 1), int.Parse(dataUpgradeHero[i]));
            }

            string[] dataRareHeroLevel = dataDevideOne[3].Split(majorSplit);
            for (int i = 0; i < dataRareHeroLevel.Length; i++)
            {
                StatController.instance.SetPrefs("LevelRareHero" + (i + 1), int.Parse(dataRareHeroLevel[i]));
            }

            // Power-ups are read by fixed index, so this field must hold at least seven values.
            string[] dataPowerUpLevel = dataDevideOne[4].Split(majorSplit);
            StatController.instance.SetPrefs("powerup_weapon", int.Parse(dataPowerUpLevel[0]));
            StatController.instance.SetPrefs("powerup_armor", int.Parse(dataPowerUpLevel[1]));
            StatController.instance.SetPrefs("powerup_boot", int.Parse(dataPowerUpLevel[2]));
            StatController.instance.SetPrefs("powerup_shield", int.Parse(dataPowerUpLevel[3]));
            StatController.instance.SetPrefs("powerup_ring", int.Parse(dataPowerUpLevel[4]));
            StatController.instance.SetPrefs("powerup_arrow", int.Parse(dataPowerUpLevel[5]));
            StatController.instance.SetPrefs("powerup_gold", int.Parse(dataPowerUpLevel[6]));

            string[] dataGuardianLevel = dataDevideOne[5].Split(majorSplit);
            for (int i = 0; i < dataGuardianLevel.Length; i++)
            {
                StatController.instance.SetPrefs("guardian_" + (i + 1), int.Parse(dataGuardianLevel[i]));
            }

            StatController.instance.SetPrefs("bossClear", int.Parse(dataDevideOne[6]));

            string[] dataBossKill = dataDevideOne[7].Split(majorSplit);
            for (int i = 0; i < dataBossKill.Length; i++)
            {
                StatController.instance.SetPrefs("bossKill" + (i + 1), int.Parse(dataBossKill[i]));
            }

            string[] dataBossReward = dataDevideOne[8].Split(majorSplit);
            for (int i = 0; i < dataBossReward.Length; i++)
            {
                StatController.instance.SetPrefs("bossReward" + (i + 1), int.Parse(dataBossReward[i]));
            }

            StatController.instance.SetPrefs("slimeClearNumSaved", int.Parse(dataDevideOne[9]));
            StatController.instance.SetPrefs("slimeRewardNumSaved", int.Parse(dataDevideOne[10]));

            string[] dataGodMonLevel = dataDevideOne[11].Split(majorSplit);
            for (int i = 0; i < dataGodMonLevel.Length; i++)
            {
                StatController.instance.SetPrefs("godMonsterLevel" + (i + 1), int.Parse(dataGodMonLevel[i]));
            }

            string[] dataGodMonClear = dataDevideOne[12].Split(majorSplit);
            for (int i = 0; i < dataGodMonClear.Length; i++)
            {
                StatController.instance.SetPrefs("godMonsterClear" + (i + 1), int.Parse(dataGodMonClear[i]));
            }

            StatController.instance.SetPrefs("ClearDungeonStage", int.Parse(dataDevideOne[13]));
                        
            string[] dataDontEvo = dataDevideOne[14].Split(majorSplit);
            for (int i = 0; i < dataDontEvo.Length; i++)
            {
                StatController.instance.SetPrefs("DontEvoHero" + (i + 1), int.Parse(dataDontEvo[i]));
            }

            string[] dataRandomRareHero = dataDevideOne[15].Split(majorSplit);
            for (int i = 0; i < dataRandomRareHero.Length; i++)
            {
                StatController.instance.SetPrefs("RandomRareHero" + (i + 1), int.Parse(dataRandomRareHero[i]));
            }

            // Same rule as the player restore: the finished message appears only while no download
            // has failed.
            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_gameover");
        }
    }

    /// <summary>
    /// Downloads the nine item data fields and writes them into prefs.
    /// </summary>
    IEnumerator DataRestore_ItemData() //아이템 정보 불러오기
    {
        string GetURL = string.Format("https://raldavo.example/heroevo_server.php?Type_Restore_Item={0}&ID={1}&Key={2}",
               Uri.EscapeUriString("itemdata_download"), Uri.EscapeUriString(ID), getMD5("RESTORE_KEY_SALT_PLACEHOLDER" + ID));

        WWW www = new WWW(GetURL);

        yield return www;

        if (www.text == "NoData")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_restore_nodata");
        }

        else if (www.text == "Key Error")
        {
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_nokey");
        }
        else if (!string.IsNullOrEmpty(www.error) || www.text.Split(';').Length < 9)
        {
            // Fewer than nine ';' fields, a transport error, NoData or "Key Error" sets
            // resultFailed and shows the matching message.
            resultFailed = true;
            navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_fail");
        }
        else
        {
            char deviceSplit = ';';
            // Field 0 holds the seven upgrade levels, fields 1 to 6 hold single values, field 7
            // holds the pack list and field 8 holds the review flag, mirroring the order of
            // DataBackUp_ItemData.
            string[] dataDevideOne = www.text.Split(deviceSplit);

            char majorSplit = '|';
            string[] itemUpgrade = dataDevideOne[0].Split(majorSplit);
            StatController.instance.SetPrefs("item_amount", int.Parse(itemUpgrade[0]));
            StatController.instance.SetPrefs("item_cooltime", int.Parse(itemUpgrade[1]));
            StatController.instance.SetPrefs("item_count", int.Parse(itemUpgrade[2]));
            StatController.instance.SetPrefs("item_levelup", int.Parse(itemUpgrade[3]));
            StatController.instance.SetPrefs("item_autospawn", int.Parse(itemUpgrade[4]));
            StatController.instance.SetPrefs("item_autoevolution", int.Parse(itemUpgrade[5]));
            StatController.instance.SetPrefs("item_autoruby", int.Parse(itemUpgrade[6]));

            StatController.instance.SetPrefs("itemActivation_autospawn", int.Parse(dataDevideOne[1]));
            StatController.instance.SetPrefs("itemActivation_autoevolution", int.Parse(dataDevideOne[2]));
            StatController.instance.SetPrefs("itemActivation_autoruby", int.Parse(dataDevideOne[3]));
            StatController.instance.SetPrefs("speedUpInfinite", int.Parse(dataDevideOne[4]));
            StatController.instance.SetPrefs("moveItemActivate", int.Parse(dataDevideOne[5]));
            StatController.instance.SetPrefs("SpeedPack", int.Parse(dataDevideOne[6]));

            string[] buyPackage = dataDevideOne[7].Split(majorSplit);
            // Writes one SpecialPack pref per pipe-separated value, so a shorter list leaves the
            // higher-numbered packs unchanged.
            for (int i = 0; i < buyPackage.Length; i++)
            {
                StatController.instance.SetPrefs("SpecialPack" + (i + 1), int.Parse(buyPackage[i]));
            }

            StatController.instance.SetPrefs("reviewRequestCheck", int.Parse(dataDevideOne[8]));

            if (!resultFailed) navigationManagerScript.resultPopUpMessage.text = ScriptLocalization.Get("server_result_gameover");
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
