/*
 * Keeps one persistent object that owns the game's saved state in ObscuredPrefs and gives other
 * scripts typed read and write helpers through the static instance. On each Awake it reads a
 * launch counter stored under "GameStart". On a fresh install it writes the full set of starting
 * values through ResetAllPrefs; later launches only move the counter up to 3. The SetPrefs
 * overloads write one key and save at once, and the Get methods return 0, 0f or an empty string
 * when a key is missing. The ad managers read and refill "speedUpNowNumSaved" through these
 * helpers.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StatController : MonoBehaviour {

	/// <summary>
	/// Set by the first StatController to wake. Other scripts reach prefs through
	/// StatController.instance, so this object must have woken before they do, or the field is
	/// still null.
	/// </summary>
	public static StatController instance = null;

    /// <summary>
    /// Launch counter read from "GameStart": 0 means never set up, then 1, 2 and 3 on later
    /// launches.
    /// </summary>
    int gameStart;

    void Awake()
    {
        // A copy that arrives with a later scene destroys its own GameObject, so the first object
        // stays the only holder.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Keeps the holder alive across scene loads, so instance stays valid in every scene.
        DontDestroyOnLoad(gameObject);

        // Creating the key with 0 when it is absent makes the read below return 0 on a fresh
        // install, and that 0 triggers the reset.
        if (ObscuredPrefs.HasKey("GameStart")) gameStart = ObscuredPrefs.GetInt("GameStart");
        else ObscuredPrefs.SetInt("GameStart", 00);

        gameStart = ObscuredPrefs.GetInt("GameStart");

        // These tests use the local gameStart, not the value just written, so one launch moves the
        // counter at most one step. Fresh install: 0 leads to a reset and stores 1. Next launch: 1
        // becomes 2, then 2 becomes 3. From then on 3 matches no branch and nothing changes.
        if (gameStart == 00)
        {
            // ResetAllPrefs writes GameStart as 0 itself, so the 1 has to be stored after it
            // returns.
            ResetAllPrefs();
            ObscuredPrefs.SetInt("GameStart", 01);
        }

        if (gameStart == 01)
        {
            ObscuredPrefs.SetInt("GameStart", 02);
        }

        if (gameStart == 02)
        {
            ObscuredPrefs.SetInt("GameStart", 03);
        }
    }

    void Start()
    {      
    }

    /// <summary>
    /// Writes the default value for every key a new player needs and saves once at the end. Keys
    /// written through SetPrefs inside the loops are also saved one at a time.
    /// </summary>
    void ResetAllPrefs()
    {
        ObscuredPrefs.SetInt("GameStart", 00);

        ObscuredPrefs.SetString("AdmobCheck", "off");
        ObscuredPrefs.SetInt("AdmobFullBannerView", 00);

        ObscuredPrefs.SetInt("StarterPack1", 00);
        ObscuredPrefs.SetInt("StarterPack2", 00);
        ObscuredPrefs.SetInt("SpeedPack", 00);
        ObscuredPrefs.SetInt("CrazyPack", 00);
        ObscuredPrefs.SetInt("SpecialPack1", 00);
        ObscuredPrefs.SetInt("SpecialPack2", 00);
        ObscuredPrefs.SetInt("SpecialPack3", 00);
        ObscuredPrefs.SetInt("SpecialPack4", 00);
        ObscuredPrefs.SetInt("SpecialPack5", 00);
        ObscuredPrefs.SetInt("SpecialPack6", 00);
        ObscuredPrefs.SetInt("SpecialPack7", 00);
        ObscuredPrefs.SetInt("SpecialPack8", 00);
        ObscuredPrefs.SetInt("SpecialPack9", 00);
        ObscuredPrefs.SetInt("SpecialPack10", 00);

        ObscuredPrefs.SetInt("MutePreference", 01);  //1이 음악키기 

        ObscuredPrefs.SetInt("AdsAvailables", 01);
        ObscuredPrefs.SetString("lastAdsTime", string.Empty);

        ObscuredPrefs.SetInt("TutorialVillage", 00);
        ObscuredPrefs.SetInt("TutorialStair", 00);

        ObscuredPrefs.SetString("EvoUSERID", string.Empty);
        ObscuredPrefs.SetInt("ClearHeroLevel", 1);
        ObscuredPrefs.SetInt("limitHeroLevel", 30);
        ObscuredPrefs.SetInt("LevelHero1", 2);

        // Skipping i = 0 leaves LevelHero1 at the 2 written above; keys LevelHero2 to LevelHero50
        // get 0. The int literal binds to the int overload of SetPrefs, not the float one.
        for (int i = 0; i < 50; i++)
        {
            if (i != 0) SetPrefs("LevelHero" + (i + 1), 00);
        }

        ObscuredPrefs.SetInt("UpgradeLevelHero1", 1);

        for (int i = 0; i < 50; i++)
        {
            SetPrefs("DontEvoHero" + (i + 1), 00);
        }

        // Keys LevelRareHero1 to LevelRareHero30.
        for (int i = 0; i < 30; i++)
        {
            SetPrefs("LevelRareHero" + (i + 1), 00);
        }

        ObscuredPrefs.SetInt("RandomRareHero1", 00);
        ObscuredPrefs.SetInt("RandomRareHero2", 01);
        ObscuredPrefs.SetInt("RandomRareHero3", 02);

        ObscuredPrefs.SetInt("pvpFirstPlay", 00);
        ObscuredPrefs.SetInt("pvpHeroSit1", 00);                 
        ObscuredPrefs.SetInt("pvpHeroSit2", 00);

        ObscuredPrefs.SetInt("pvpHeroSit3", 00);

        ObscuredPrefs.SetInt("pvpHeroSit4", 00);
        ObscuredPrefs.SetInt("pvpHeroSit5", 00);
        ObscuredPrefs.SetInt("pvpHeroSit6", 00);
        ObscuredPrefs.SetInt("pvpHeroSit7", 00);
        ObscuredPrefs.SetInt("pvpHeroSit8", 00);
        ObscuredPrefs.SetInt("pvpHeroSit9", 00);
        ObscuredPrefs.SetInt("pvpHeroSit10", 00);
        ObscuredPrefs.SetInt("pvpChargeTimeNow", 00);
        ObscuredPrefs.SetInt("pvpChargeTimeMax", 600);

        ObscuredPrefs.SetInt("pvpPlayAvailableNum", 05);       //최대 5회 플레이
        ObscuredPrefs.SetInt("healingAvailableNum", 03);       //최대 3회 사용

        ObscuredPrefs.SetString("opponentHero", string.Empty);
        ObscuredPrefs.SetString("pvpMyNickName", string.Empty);
        ObscuredPrefs.SetInt("nickNameSaved", 0);
        ObscuredPrefs.SetInt("pvpMyRankingNum", 00);
        ObscuredPrefs.SetInt("pvpMyRankingPointNum", 00);
        ObscuredPrefs.SetInt("pvpRecordWinNum", 00);
        ObscuredPrefs.SetInt("pvpRecordLostNum", 00);
        ObscuredPrefs.SetInt("pvpRewardAmount", 00);

        ObscuredPrefs.SetInt("ClearDungeonStage", 00);

        ObscuredPrefs.SetInt("CollectItem1", 01);
        ObscuredPrefs.SetInt("CollectItem2", 00);
        ObscuredPrefs.SetInt("SavedGold", 200000);
        ObscuredPrefs.SetInt("SavedRuby", 4000);
        ObscuredPrefs.SetInt("SavedStone", 500);
        ObscuredPrefs.SetInt("evolutionNowAchiv", 00);
        // Each achievement is a Now counter that starts at 0 and a Max target, for example
        // evolution 0 of 5 and spawn 0 of 50.
        ObscuredPrefs.SetInt("evolutionMaxAchiv", 5);
        ObscuredPrefs.SetInt("spawnNowAchiv", 00);
        ObscuredPrefs.SetInt("spawnMaxAchiv", 50);
        ObscuredPrefs.SetInt("dungeonPlayNowAchiv", 00);
        ObscuredPrefs.SetInt("dungeonPlayMaxAchiv", 03);
        ObscuredPrefs.SetInt("dungeonClearNowAchiv", 00);
        ObscuredPrefs.SetInt("dungeonClearMaxAchiv", 10);
        ObscuredPrefs.SetInt("bossKillNowAchiv", 00);
        ObscuredPrefs.SetInt("bossKillMaxAchiv", 01);
        ObscuredPrefs.SetInt("guardianCallNowAchiv", 00);
        ObscuredPrefs.SetInt("guardianCallMaxAchiv", 01);

        ObscuredPrefs.SetInt("item_amount", 01);
        ObscuredPrefs.SetInt("item_cooltime", 01);
        ObscuredPrefs.SetInt("item_count", 01);
        ObscuredPrefs.SetInt("item_levelup", 01);
        ObscuredPrefs.SetInt("item_autospawn", 00);
        ObscuredPrefs.SetInt("item_autoevolution", 00);
        ObscuredPrefs.SetInt("item_autoruby", 00);

        ObscuredPrefs.SetInt("itemActivation_autospawn", 00);
        ObscuredPrefs.SetInt("itemActivation_autoevolution", 00);
        ObscuredPrefs.SetInt("itemActivation_autoruby", 00);

        ObscuredPrefs.SetInt("itemOnOff_autospawn", 01);
        ObscuredPrefs.SetInt("itemOnOff_autoevolution", 01);
        ObscuredPrefs.SetInt("currentTime_autoruby", 00);
        // The speed-up count starts at 3. The ad managers offer a rewarded ad only once it falls
        // to 0, and then refill it to 3.
        ObscuredPrefs.SetInt("spawnNowNumSaved", 5);
        ObscuredPrefs.SetInt("speedUpNowNumSaved", 3);
        ObscuredPrefs.SetInt("speedUpInfinite", 00);
        ObscuredPrefs.SetInt("UsedSpeedUp", 00);
        ObscuredPrefs.SetInt("moveItemActivate", 00);
        ObscuredPrefs.SetString("moveOnOff", "on");

        ObscuredPrefs.SetInt("reviewRequestCheck", 00);

        ObscuredPrefs.SetInt("powerup_weapon", 00);
        ObscuredPrefs.SetInt("powerup_armor", 00);
        ObscuredPrefs.SetInt("powerup_boot", 00);
        ObscuredPrefs.SetInt("powerup_shield", 00);         
        ObscuredPrefs.SetInt("powerup_ring", 00);
        ObscuredPrefs.SetInt("powerup_arrow", 00);
        ObscuredPrefs.SetInt("powerup_gold", 00);

        ObscuredPrefs.SetInt("guardian_1", 00);
        ObscuredPrefs.SetInt("guardian_2", 00);
        ObscuredPrefs.SetInt("guardian_3", 00);
        ObscuredPrefs.SetInt("guardian_4", 00);
        ObscuredPrefs.SetInt("guardian_5", 00);
        ObscuredPrefs.SetInt("guardian_6", 00);
        ObscuredPrefs.SetInt("guardian_7", 00);
        ObscuredPrefs.SetInt("guardian_8", 00);
        ObscuredPrefs.SetInt("guardian_9", 00);
        ObscuredPrefs.SetInt("guardian_10", 00);
        ObscuredPrefs.SetInt("guardian_11", 00);
        ObscuredPrefs.SetInt("guardian_12", 00);
        ObscuredPrefs.SetInt("bossClear", 0);
        ObscuredPrefs.SetInt("bossCallTimeNow", 0);
        ObscuredPrefs.SetInt("bossCallTimeMax", 600);

        // Keys bossKill1 to bossKill50 and, in the next loop, bossReward1 to bossReward50. These
        // are written directly and not saved per key.
        for (int i = 0; i < 50; i++)
        {
            ObscuredPrefs.SetInt("bossKill" + (i + 1), 00);
        }
        for (int i = 0; i < 50; i++)
        {
            ObscuredPrefs.SetInt("bossReward" + (i + 1), 00);
        }

        ObscuredPrefs.SetInt("slimeClearNumSaved", 0);     //각스테이지 클리어 수
        ObscuredPrefs.SetInt("slimeRewardNumSaved", 0);
        // The bound 50 + 1, with i = 0 skipped, gives keys godMonsterLevel1 to godMonsterLevel50
        // at level 1. The next loop does the same for godMonsterClear with 0.
        for (int i = 0; i < 50 + 1; i++)
        {
            if (i != 0) SetPrefs("godMonsterLevel" + i.ToString(), 01);
        }
        for (int i = 0; i < 50 + 1; i++)
        {
            if (i != 0) SetPrefs("godMonsterClear" + i.ToString(), 00);
        }

        // Commits the direct ObscuredPrefs writes above in one call.
        ObscuredPrefs.Save();     
    }

    /// <summary>
    /// Each overload saves right after writing, so one call persists one value at once, and a run
    /// of calls triggers a save for each.
    /// </summary>
    public void SetPrefs(string PrefsKey, int intValue)
    {
        ObscuredPrefs.SetInt(PrefsKey, intValue);
        ObscuredPrefs.Save();
    }
    public void SetPrefs(string PrefsKey, string strValue)
    {
        ObscuredPrefs.SetString(PrefsKey, strValue);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Because of the default, SetPrefs(key) with no value stores 0f as a float. An int argument
    /// still binds to the int overload.
    /// </summary>
    public void SetPrefs(string PrefsKey, float fltValue = .0f)
    {
        ObscuredPrefs.SetFloat(PrefsKey, fltValue);
        ObscuredPrefs.Save();
    }
    /// <summary>
    /// A missing key and a stored 0 both return 0, so callers can't tell them apart.
    /// </summary>
    public int GetPrefsInt(string PrefsKey)
    {
        int intValue = 0;
        if (ObscuredPrefs.HasKey(PrefsKey)) intValue = ObscuredPrefs.GetInt(PrefsKey);
        return intValue;
    }
    /// <summary>
    /// Returns 0f for a missing key, the same as a stored zero.
    /// </summary>
    public float GetPrefsFloat(string PrefsKey)
    {
        float intValue = 0;
        if (ObscuredPrefs.HasKey(PrefsKey)) intValue = ObscuredPrefs.GetFloat(PrefsKey);
        return intValue;
    }
    /// <summary>
    /// Returns an empty string for a missing key, the same as a stored empty string.
    /// </summary>
    public string GetPrefsString(string PrefsKey)
    {
        string intValue = string.Empty;
        if (ObscuredPrefs.HasKey(PrefsKey)) intValue = ObscuredPrefs.GetString(PrefsKey);
        return intValue;
    }

    /// <summary>
    /// Saves writes made directly through ObscuredPrefs and not through SetPrefs, such as the
    /// GameStart steps in Awake.
    /// </summary>
    public void SaveAllPrefs()
    {
        ObscuredPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
