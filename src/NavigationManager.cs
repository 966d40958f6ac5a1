/*
 * Drives the main village screen's UI. Awake caches HeroManager, AdMobBanner and SettingManager
 * from objects found by name, starts analytics tracking and writes default ObscuredPrefs values
 * for keys not yet stored. Start then sets the music, the banner and bottom-bar layout, the
 * delayed tutorial, and the timed review and package prompts. Each popup has an Open/Close pair
 * that shows or hides its panel, sets HeroInfoManager.Instance.dontTouchHeroes, closes
 * HeroManager's new-hero popup and sometimes shows the PointViewTop currency bar. Update redraws
 * the currency labels each frame and uses the shared checkPopupOpened flag to route Escape to the
 * exit prompt or to AllPopClose.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;


using System;

using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.UI;

using I2.Loc;

using SA.Common.Pattern;


using UnityEngine.SceneManagement;



/// <summary>
/// Must sit on the GameObject named "NavigationManager", because Awake looks that object up by name
/// to get the AdMobBanner component.
/// </summary>
public class NavigationManager : MonoBehaviour {

	/// <summary>
	/// Each currency has two labels, this one and its "2" twin. RefreshPointLabel writes the same
	/// formatted value to both every frame.
	/// </summary>
	public UILabel goldLabel;

	public UILabel rubyLabel;

	public UILabel stoneLabel;

	public UILabel goldLabel2;

	public UILabel rubyLabel2;

	public UILabel stoneLabel2;


	/// <summary>
	/// Currency bar that some popups show through PointViewTopOpen. Their Close methods hide it
	/// again, and so does AllPopClose.
	/// </summary>
	public GameObject PointViewTop;

	public GameObject popUpLevelUp;

	public GameObject popUpPowerUp;

	public GameObject popUpHeroBook;

	public GameObject popUpGuardian;

	public GameObject detailGuardian;

	public GameObject messageGuardian;

	public GameObject popUpItems;

	public GameObject popUpShop;

	public GameObject popUpPackage;

	public GameObject listPackage;

	public GameObject popUpSetting;

	public GameObject popUpMission;

	public GameObject bottomUiObject;

	public GameObject bottomWallObject;

	public GameObject popUpHeroFull;

	public GameObject popUpDungeonList;

	public GameObject pupUpBossMobList;

	public GameObject listUpgradeEffect;

	public GameObject popUpFinalHero;

	public GameObject tutorialObject;

	public GameObject tuto1Img;

	public GameObject tuto2Img;

	public GameObject reviewPopObject;

	public GameObject ClosePopup;


	/// <summary>
	/// One flag shared by all popups, not a counter: whichever Open or Close call ran last decides
	/// its value. Update reads it to choose between the exit prompt and AllPopClose.
	/// </summary>
	public bool checkPopupOpened;

	public UILabel fullHeroMentLabel;

	/// <summary>
	/// Holds 0 while the full-hero label is free to show and 1 while it is on screen. This keeps
	/// OpenHeroFullPop from starting a second 3-second timer.
	/// </summary>
	private int fullHeroMentNum;

	public GameObject tocLauncher;

	public GameObject tocListObject;

	public GameObject rareHeroPopup;

	public GameObject rareHeroSummonPop;

	public GameObject rareHeroList;

	public GameObject rareHeroDetail;

	public GameObject godBattlePopup;

	/// <summary>
	/// Filled in Awake from scene objects found by name. If any of those objects is missing,
	/// GameObject.Find returns null and the GetComponent call throws.
	/// </summary>
	private HeroManager heroManagerScript;

	private AdMobBanner admobBannerManagerScript;

	private SettingManager settingManagerScript;

	public GameObject nickNamePopup;

	public GameObject dataBackUpPopup;

	public GameObject successSavePop;

	public UILabel resultPopUpMessage;


	public GameObject serverCheckUpdate;

	public GameObject serverCheckRestore;




	public GameObject deviceCheckPopUp;

	public GameObject restoreBtEnable;

	public GameObject restoreBtCharge;

	public GameObject restoreBtDisable;

	public UILabel restoreCoolTimeLabel;

	public GameObject hakingUserPop;

	public GameObject pvpEnterConditionPop;


	public GameObject dailyCouponUI;


	public string resultPopType;

	public GameObject wgirlLink;

	private int bannerId;

	/// <summary>
	/// Last value read from the AdmobCheck pref. AdmobClearCheck and GoDungeon read it again before
	/// each use, and both compare it against "off".
	/// </summary>
	private string adCheck;





	void Awake()

	{

		// Time.timeScale is global and carries over between scene loads, so it is reset here to
		// make this scene run at normal speed.
		Time.timeScale = 1;

		heroManagerScript=GameObject.Find("HeroManager").GetComponent<HeroManager> ();

		admobBannerManagerScript=GameObject.Find("NavigationManager").GetComponent<AdMobBanner> ();

		settingManagerScript=GameObject.Find("SettingManager").GetComponent<SettingManager> ();

        SA.Analytics.Google.Manager.StartTracking();

        // Defaults are seeded in Awake, so the keys already exist when Start methods in this scene
        // read them.
        AddSaveDataCheck ();

	}

	void Start ()

	{

		// Clears the hero-touch lock so the scene starts with no popup blocking hero interaction.
		HeroInfoManager.Instance.dontTouchHeroes = false;

		// init value;

		BgmChanger ();

		checkPopupOpened = false;

		AdmobClearCheck ();

		// The tutorial check runs 2 seconds after start, and TutorialPlayCheck shows the tutorial
		// only while TutorialVillage is still 0.
		Invoke ("TutorialPlayCheck", 2f);




		int reviewCheckValue = StatController.instance.GetPrefsInt ("reviewRequestCheck");

		// The review prompt is scheduled only for players with more than 5 heroes who have not yet
		// been asked. The flag is set only after ReviewPopOpen's 500-second wait ends, so leaving
		// the scene sooner means it is scheduled again next time.
		if (reviewCheckValue == 0 && HeroInfoManager.Instance.heroesGetNum>5) {

			StartCoroutine (ReviewPopOpen ());

		}

		int pkgCheck = StatController.instance.GetPrefsInt ("PackageOpenCount");

		// The package popup is forced only when the count is exactly 5. PackagePopForceOpen raises
		// it to 7 right away, so this check does not match again from that value.
		if (pkgCheck == 5) {

			StartCoroutine (PackagePopForceOpen ());

		}


		fullHeroMentNum = 0;

		string ntoc = LocalizationManager.CurrentLanguageCode;

		// The toc launcher stays visible only when the language code is "ko"; every other code
		// hides it.
		if (ntoc != "ko") {

			tocLauncher.SetActive (false);

		}

		int newSpeedPack = StatController.instance.GetPrefsInt ("SpeedPack");

		int speedeuvi = StatController.instance.GetPrefsInt ("speedUpInfinite");

		// If either speed flag reads 0, both are written as 1, so after Start both read 1.
		if (newSpeedPack == 0 || speedeuvi == 0) {

			StatController.instance.SetPrefs ("SpeedPack", 1);

			StatController.instance.SetPrefs ("speedUpInfinite", 1);

		}

	}



	/// <summary>
	/// Writes a default only where a key is missing, so existing saves keep their values. Several
	/// groups are gated on one marker key: if the marker exists, the whole group is skipped even
	/// when other keys in it are absent.
	/// </summary>
	void AddSaveDataCheck()

	{

		if (!ObscuredPrefs.HasKey ("AdmobFullBannerView")) {

			ObscuredPrefs.SetInt ("AdmobFullBannerView", 0);

		}

		if (!ObscuredPrefs.HasKey ("UsedSpeedUp")) {

			ObscuredPrefs.SetInt ("UsedSpeedUp", 0);

		}

		if(!ObscuredPrefs.HasKey("SoundToggle"))

		{

			ObscuredPrefs.SetInt ("SoundToggle", 1);

		}

		if (!ObscuredPrefs.HasKey ("spawnNowAchiv")) {

			// One check covers both keys: progress starts at 0 against a target of 50.
			ObscuredPrefs.SetInt ("spawnNowAchiv", 0); 

			ObscuredPrefs.SetInt ("spawnMaxAchiv", 50); 

		}

		if(!ObscuredPrefs.HasKey("moveItemActivate"))

		{

			ObscuredPrefs.SetInt ("moveItemActivate", 0);

		}

		if(!ObscuredPrefs.HasKey("moveOnOff"))

		{

			ObscuredPrefs.SetString ("moveOnOff", "on");

		}




		//rarehero

		if (!ObscuredPrefs.HasKey ("RandomRareHero1")) {

			// Because the key uses j+1, this writes LevelRareHero1 through LevelRareHero31 as 0.
			// The three RandomRareHero slots are then seeded with 0, 1 and 2.
			for(int j=0;j<31;j++)

			{

				ObscuredPrefs.SetInt ("LevelRareHero" + (j+1), 0);

			}

			ObscuredPrefs.SetInt ("RandomRareHero1", 0);

			ObscuredPrefs.SetInt ("RandomRareHero2", 1);

			ObscuredPrefs.SetInt ("RandomRareHero3", 2);

		}



		if (!ObscuredPrefs.HasKey ("godMonsterLevel1")) {

			// j runs from 0 to 50 and skips 0, giving godMonsterLevel1 through godMonsterLevel50
			// set to 1. The clear flags below use the same range, set to 0.
			for(int j=0;j<51;j++)

			{

				if(j!=0)

				ObscuredPrefs.SetInt ("godMonsterLevel" + j, 1); 

			}

		}

		if (!ObscuredPrefs.HasKey ("godMonsterClear1")) {

			for(int j=0;j<51;j++)

			{

				if(j!=0)

				ObscuredPrefs.SetInt ("godMonsterClear" + j, 0); 

			}

		}




		if (!ObscuredPrefs.HasKey ("DontEvoHero1")) {

			// With j+1, this writes DontEvoHero1 through DontEvoHero50 as 0.
			for(int j=0;j<50;j++)

			{

				ObscuredPrefs.SetInt ("DontEvoHero" + (j+1), 0); 

			}

		}

		// pvpHeroSit1 gates the whole PvP group: ten seat slots at 0, a charge timer at 0 of 600,
		// 5 plays, 3 heals, an empty opponent string and rank 0.
		if (!ObscuredPrefs.HasKey ("pvpHeroSit1")) {

			ObscuredPrefs.SetInt ("pvpHeroSit1", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit2", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit3", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit4", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit5", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit6", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit7", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit8", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit9", 0); 

			ObscuredPrefs.SetInt ("pvpHeroSit10", 0);

			ObscuredPrefs.SetInt ("pvpChargeTimeNow", 0);

			ObscuredPrefs.SetInt ("pvpChargeTimeMax", 600);

			ObscuredPrefs.SetInt ("pvpPlayAvailableNum", 5);

			ObscuredPrefs.SetInt ("healingAvailableNum", 3);

			ObscuredPrefs.SetString ("opponentHero", string.Empty);

			ObscuredPrefs.SetInt ("pvpMyRankingNum",0);



		}


		// Gated on bossReward30. Both loops start at 27 and add 1, so they write bossKill28
		// through bossKill50 and bossReward28 through bossReward50 as 0.
		if (!ObscuredPrefs.HasKey ("bossReward30")) {


				for(int j=27;j<50;j++)
				{
					ObscuredPrefs.SetInt ("bossKill" + (j+1), 0); 

				}

				for(int a=27;a<50;a++)
				{
					ObscuredPrefs.SetInt ("bossReward" + (a+1), 0);

				}


		}

	}

	void TutorialPlayCheck()

	{

		int tutoPlayCheck = StatController.instance.GetPrefsInt("TutorialVillage");

		if(tutoPlayCheck == 0)

		{

			tutorialObject.SetActive (true);

		}

	}

	/// <summary>
	/// Reopens the tutorial from the settings popup. Settings is closed first, which also hides the
	/// currency bar and clears checkPopupOpened.
	/// </summary>
	public void TutorialPlaySetting()

	{

		SettingPopClose ();

		tutorialObject.SetActive (true);

	}

	/// <summary>
	/// Moves the tutorial from its first image to its second.
	/// </summary>
	public void TutorialStep1()

	{

		tuto1Img.SetActive (false);

		tuto2Img.SetActive (true);

	}

	/// <summary>
	/// Shows the first image again so a later showing starts from page one, and records
	/// TutorialVillage = 1 so TutorialPlayCheck no longer shows the tutorial by itself.
	/// </summary>
	public void TutorialStep2()

	{

		tuto1Img.SetActive (true);

		tuto2Img.SetActive (false);

		StatController.instance.SetPrefs("TutorialVillage",1);

		tutorialObject.SetActive (false);

	}

	public void OpenGPGSLeaderBoard()

	{

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		UM_GameServiceManager.Instance.ShowLeaderBoardsUI ();

	}

	public void OpenGPGSAchievement()

	{

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		UM_GameServiceManager.Instance.ShowAchievementsUI ();

	}

	/// <summary>
	/// When AdmobCheck is "off", this hides the banner and shifts the bottom UI down. Any other
	/// value, including an unset one, shows the banner.
	/// </summary>
	public void AdmobClearCheck()

	{

		adCheck = StatController.instance.GetPrefsString ("AdmobCheck");

		if (adCheck == "off") {

			HideAdmobBanner ();

			BottomUiMoving ();

		} else {

			ShowAdmobBanner ();

		}

	}

	void ShowAdmobBanner()

	{

		admobBannerManagerScript.ShowBanner ();

	}

	void HideAdmobBanner()

	{

		admobBannerManagerScript.HideBanner ();

	}

	public void BottomUiMoving()

	{

		// SetRelative makes both tweens offsets from the current positions: -65 local units for
		// the UI and -0.45 for the wall, linear over 0.5 s. Each call therefore moves them again
		// by the same amount.
		bottomUiObject.transform.DOLocalMove (new Vector3 (0f, -65f, 0f), 0.5f).SetEase (Ease.Linear).SetRelative ();

		bottomWallObject.transform.DOLocalMove (new Vector3 (0f, -0.45f, 0f), 0.5f).SetEase (Ease.Linear).SetRelative ();

	}

	public void PurchaseItemForAdmobClear()

	{

		// This local variable hides the adCheck field; the field is updated inside
		// AdmobClearCheck.
		string adCheck = StatController.instance.GetPrefsString ("AdmobCheck");

		// Acts only when the stored value is "on". It flips the value to "off" and reuses
		// AdmobClearCheck, so a second call finds "off" and leaves the layout alone.
		if (adCheck == "on") {

			StatController.instance.SetPrefs ("AdmobCheck", "off");

			AdmobClearCheck ();

		}

	}

	/// <summary>
	/// When an interstitial closes or fails to load, the ad manager's registered actions are reset;
	/// a successful load is only logged.
	/// </summary>
	void HandleOnInterstitialClosed()

	{

		Debug.Log ("Interstitial Ad was closed");

		UM_AdManager.ResetActions ();

	}

	void HandleOnInterstitialLoadFail()

	{

		Debug.Log ("Interstitial is failed to load");

		UM_AdManager.ResetActions ();

	}



	void HandleOnInterstitialLoaded()

	{

		Debug.Log ("Interstitial ad content ready");

	}




	public void BgmChanger()

	{

		StartCoroutine (BgmStater());

	}

	/// <summary>
	/// Waits 0.5 s, stops whatever is playing, then picks a main BGM clip. Random.Range with int
	/// bounds leaves out the upper bound, so bgmNum is 0 or 1.
	/// </summary>
	IEnumerator BgmStater()

	{
		yield return new WaitForSeconds (0.5f);

		SoundManager.Instance.Stop ();

		int bgmNum = UnityEngine.Random.Range (0, 2);

		SoundManager.Instance.PlayMusic (SoundManager.Instance.mainBgmClip [bgmNum], true);

	}

	void RefreshPointLabel()

	{

		// Each CoinManager balance is cast to int before formatting. This runs every frame from
		// Update.
		int xGold=(int)CoinManager.Instance.Coins;

		goldLabel.text=GetCommaText(xGold);

		goldLabel2.text=GetCommaText(xGold);



		int xRuby=(int)CoinManager.Instance.Rubys;

		rubyLabel.text=GetCommaText(xRuby);

		rubyLabel2.text=GetCommaText(xRuby);




		int xStone=(int)CoinManager.Instance.Stones;

		stoneLabel.text=GetCommaText(xStone);

		stoneLabel2.text=GetCommaText(xStone);




	}


	void PointViewTopOpen()

	{

		PointViewTop.SetActive (true);

	}

	void PointViewTopClose()

	{

		PointViewTop.SetActive (false);

	}

	/// <summary>
	/// string.Format with no provider uses the current culture, so the group separator can differ
	/// from a comma in some locales.
	/// </summary>
	public string GetCommaText(int number) {



		// With "#,##0", zero formats as "0", so a zero balance shows 0;
		// 1234567 shows as "1,234,567".
		return string.Format("{0:#,##0}", number);

	}

	public void GoPvp()

	{
		
		SceneManager.LoadScene("Pvp");

	}

	public void GoDungeon()

	{

		adCheck = StatController.instance.GetPrefsString ("AdmobCheck");

		if (adCheck == "off") {

			SceneManager.LoadScene("Dungeon");

		} else {

			int admobFullBannerCheck = StatController.instance.GetPrefsInt ("AdmobFullBannerView");

			// With ads on, AdmobFullBannerView counts dungeon entries. A stored 0, 1 or 2 is
			// raised by one and the scene loads. The entry that finds 3 resets it to 0 and asks
			// for an interstitial first, so that happens on every fourth entry. With ads off, the
			// counter is left alone.
			if (admobFullBannerCheck >= 3) {

				admobFullBannerCheck = 0;

				StatController.instance.SetPrefs ("AdmobFullBannerView", admobFullBannerCheck);

				UM_AdManager.ShowInterstitialAd();

				SceneManager.LoadScene("Dungeon");

			} else {

				admobFullBannerCheck++;

				StatController.instance.SetPrefs ("AdmobFullBannerView", admobFullBannerCheck);

				SceneManager.LoadScene("Dungeon");

			}

		}

	}

	public void GoDefecse()

	{

		SceneManager.LoadScene("Defense");

	}

	// rare hero pop

	public void RareHeroPopOpen()

	{

		// Most Open methods follow this pattern: show the panel, lock hero touches, close
		// HeroManager's new-hero popup, play the click sound and set checkPopupOpened. Some also
		// show the currency bar.
		rareHeroPopup.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void RareHeroPopClose()

	{

		// Most Close methods follow this pattern: hide the panel, unlock hero touches and clear
		// checkPopupOpened. Popups that showed the currency bar also hide it.
		rareHeroPopup.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;




	}


	// level up

	public void LevelupPopOpen()

	{



		popUpLevelUp.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void LevelupPopClose()

	{
		popUpLevelUp.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;



	}

	// item

	public void ItemsPopOpen()

	{

		popUpItems.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void ItemsPopClose()

	{

		popUpItems.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;



	}

	public void PowerUpPopOpen()

	{

		popUpPowerUp.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void PowerUpPopClose()

	{

		popUpPowerUp.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;



	}





	// guardianPop

	public void GuardianPopOpen()

	{

		popUpGuardian.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void GuardianPopClose()

	{

		popUpGuardian.SetActive (false);

		messageGuardian.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		// Also destroys the first object found with the big_guardian tag, looked up by tag when
		// the popup closes.
		GameObject guard1 = GameObject.FindGameObjectWithTag("big_guardian");

		Destroy(guard1);

		PointViewTopClose ();



		checkPopupOpened = false;

	}

	public void DetailGuardianPopOpen()

	{

		// Opens over the guardian popup without changing dontTouchHeroes or the currency bar.
		detailGuardian.SetActive (true);

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}


	public void DetailGuardianPopClose()

	{
		// Leaves checkPopupOpened and the hero lock as they were, so the guardian popup underneath
		// still counts as open.
		detailGuardian.SetActive (false);



	}


	public void HeroBookPopOpen()

	{
		popUpHeroBook.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void HeroBookPopClose()

	{

		popUpHeroBook.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

	}

	public void DungeonPopOpen()

	{

		popUpDungeonList.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void DungeonPopClose()

	{

		popUpDungeonList.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

	}


	public void GodBattlePopOpen()

	{

		godBattlePopup.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void GodBattlePopClose()

	{

		godBattlePopup.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

		PointViewTopClose ();

	}


	public void DefensePopOpen()

	{

		pupUpBossMobList.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void DefensePopClose()

	{

		pupUpBossMobList.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

	}




	public void ShopPopOpen()

	{

		popUpShop.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		PointViewTopOpen ();

	}

	public void ShopPopClose()

	{

		popUpShop.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;

	}

	public void PackagePopOpen()

	{

		// Closes the shop first, which hides the currency bar and clears checkPopupOpened before
		// this popup sets the flag again.
		ShopPopClose ();

		popUpPackage.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

		// The package list inside the panel appears 0.4 s after the panel.
		Invoke ("PackageListOpen", 0.4f);

	}

	void PackageListOpen()

	{

		listPackage.SetActive (true);

	}

	public void PackagePopClose()

	{


		// The list is hidden along with the panel, so the next open starts without it until the
		// delayed PackageListOpen runs.
		listPackage.SetActive (false);
		popUpPackage.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

	}


	// evo animation
	public void ListUpgradeEffect()

	{

		Vector3 effectOpenPosition=new Vector3(0f,0f,0f);

		// Spawns a new copy of the effect prefab at the world origin on every call; nothing in
		// this class destroys it.
		Instantiate (listUpgradeEffect, effectOpenPosition,Quaternion.identity);



	}


	// setting

	public void SettingPopOpen()

	{

		popUpSetting.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		PointViewTopOpen ();
		checkPopupOpened = true;

	}

	public void SettingPopClose()

	{

		popUpSetting.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;

	}






	// Mission

	public void MissionPopOpen()

	{

		popUpMission.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		PointViewTopOpen ();

		checkPopupOpened = true;

	}

	public void MissionPopClose()

	{

		popUpMission.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;

	}

	// toc

	public void TocPopOpen()

	{

		// Closes the shop first, then shows the toc list with the currency bar.
		ShopPopClose ();

		tocListObject.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		PointViewTopOpen ();

		checkPopupOpened = true;

	}

	public void TocPopClose()

	{

		tocListObject.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		PointViewTopClose ();

		checkPopupOpened = false;

	}



	public void ServerCheckUploadPopOpen()

	{

		// The server, nickname, backup, save-result and device-check popups call AllPopClose first
		// so each appears alone. AllPopClose ends with the click sound, so SuccessSavePopOpen and
		// DeviceCheckOpen still play one even without their own call.
		AllPopClose ();

		serverCheckUpdate.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void ServerCheckUploadPopClose()

	{

		serverCheckUpdate.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}


	public void ServerCheckRestorePopOpen()

	{

		AllPopClose ();

		serverCheckRestore.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;



	}

	public void ServerCheckRestorePopClose()

	{

		serverCheckRestore.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}


	public void NickNamePopOpen()

	{

		AllPopClose ();

		nickNamePopup.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void NickNamePopClose()

	{

		nickNamePopup.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}

	public void DataBackupPopOpen()

	{

		AllPopClose ();

		dataBackUpPopup.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;

	}

	public void DataBackupPopClose()

	{

		dataBackUpPopup.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}

	public void SuccessSavePopOpen()

	{

		AllPopClose ();

		successSavePop.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		checkPopupOpened = true;

	}

	public void SuccessSavePopClose()

	{

		successSavePop.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}




	public void DeviceCheckOpen()

	{

		AllPopClose ();

		deviceCheckPopUp.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		checkPopupOpened = true;

	}

	public void DeviceCheckClose()

	{

		deviceCheckPopUp.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;

		checkPopupOpened = false;

	}

	public void DeviceCheckCancel()

	{

		// Declining the device check quits the application.
		Application.Quit();

	}

	public void DailyCouponPopOpen()

	{

		dailyCouponUI.SetActive (true);

		HeroInfoManager.Instance.dontTouchHeroes = true;

		heroManagerScript.NewHeroPopupClose ();

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

		checkPopupOpened = true;




	}

	public void DailyCouponPopClose()

	{

		dailyCouponUI.SetActive (false);

		HeroInfoManager.Instance.dontTouchHeroes = false;



		checkPopupOpened = false;

	}

	public void AllPopClose()

	{
		
		// Calls every Close method whether or not its popup is open. Each one clears
		// dontTouchHeroes and checkPopupOpened, so the order does not change the end state.
		LevelupPopClose ();
		ItemsPopClose ();
		PowerUpPopClose ();

		ShopPopClose ();

		GuardianPopClose ();

		DetailGuardianPopClose ();

		HeroBookPopClose ();

		PackagePopClose ();

		DefensePopClose ();

		DungeonPopClose ();



		CloseGameExit ();

		CloseHeroFullPop ();

		SettingPopClose ();

		MissionPopClose ();

		CloseReviewPop ();

		CloseFinalHeroPop ();

		TocPopClose ();

		NickNamePopClose ();

		DataBackupPopClose ();



		RareHeroPopClose ();

		GodBattlePopClose ();

		PointViewTopClose ();

		DailyCouponPopClose ();


		ServerCheckUploadPopClose();

		ServerCheckRestorePopClose();




		// TutorialStep2 also writes TutorialVillage = 1, so only a tutorial on screen is closed and
		// marked as finished; one not yet shown still shows.
		if (tutorialObject.activeSelf) TutorialStep2 ();



		// Tagged effect objects are removed separately. FindGameObjectWithTag returns only one
		// match per tag, so any further objects with the same tag remain.
		GameObject bgEffect1 = GameObject.FindGameObjectWithTag ("CallBgEffect");

		Destroy (bgEffect1);



		GameObject guard1 = GameObject.FindGameObjectWithTag("big_guardian");

		Destroy(guard1);





		checkPopupOpened = false;

		// The click sound plays here on every call, including the AllPopClose calls made by the
		// Open methods above.
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

	}


	public void GameExit ()

	{

		Application.Quit ();

	}

	public void OpenGameExit ()

	{



		// The exit prompt sets checkPopupOpened, so a second Escape goes to AllPopClose, which
		// hides the prompt again through CloseGameExit.
		ClosePopup.SetActive (true);

		checkPopupOpened = true;



	}

	public void CloseGameExit ()

	{

		ClosePopup.SetActive (false);

		checkPopupOpened = false;

	}

	IEnumerator ReviewPopOpen()

	{

		// Waits 500 seconds of scaled time. The asked flag is written only after the wait, just
		// before the prompt shows.
		yield return new WaitForSeconds(500f);

		StatController.instance.SetPrefs ("reviewRequestCheck", 1);

		OpenReviewPop ();



	}

	public void OpenReviewPop()

	{

		reviewPopObject.SetActive (true);

		checkPopupOpened = true;

	}

	public void GoReview()

	{

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.raldavo.heroevosp");

		// Opens the store page and hides the prompt. checkPopupOpened stays set until a later
		// close.
		reviewPopObject.SetActive (false);

	}

	public void GoHe2()

	{

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.raldavo.herodefense");

	}

	public void CloseReviewPop()

	{

		reviewPopObject.SetActive (false);

		checkPopupOpened = false;

	}

	public void OpenHeroFullPop()

	{



		// Shows only the brief full-hero label, not popUpHeroFull. Calls made within the 3 seconds
		// are ignored until FullHeroLabelClose resets fullHeroMentNum to 0.
		if (fullHeroMentNum == 0) {

			fullHeroMentNum = 1;

			fullHeroMentLabel.gameObject.SetActive (true);

			Invoke ("FullHeroLabelClose", 3f);

		}


	}

	void FullHeroLabelClose()

	{

		fullHeroMentLabel.gameObject.SetActive (false);

		fullHeroMentNum = 0;



	}

	public void CloseHeroFullPop()

	{

		popUpHeroFull.SetActive (false);

		checkPopupOpened = false;

	}

	public void OpenFinalHeroPop()

	{

		popUpFinalHero.SetActive (true);

		checkPopupOpened = true;

	}


	public void CloseFinalHeroPop()

	{

		popUpFinalHero.SetActive (false);

		checkPopupOpened = false;

	}

	public void GoWeaponGirl()

	{

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.raldavo.weapongirl");

	}

	IEnumerator PackagePopForceOpen()

	{

		// Reads and writes ObscuredPrefs directly and adds 2 before the 5-second wait. A start
		// that found 5 leaves 7 stored even if the scene changes before the popup opens.
		int countNum = ObscuredPrefs.GetInt ("PackageOpenCount");

		int sumNum = countNum + 2;

		ObscuredPrefs.SetInt ("PackageOpenCount", sumNum);

		yield return new WaitForSeconds (5f);

		PackagePopOpen ();



	}




	public void HackUserCheck()
	{

		// Shows the notice and quits through GameExit 8 seconds later; nothing in this class
		// cancels that Invoke.
		hakingUserPop.SetActive (true);
		Invoke ("GameExit", 8f);

	}


	public void OpenPvpCondition()

	{

		pvpEnterConditionPop.SetActive (true);

		checkPopupOpened = true;



	}

	public void ClosePvpCondition()

	{

		pvpEnterConditionPop.SetActive (false);

		checkPopupOpened = false;

	}

	// Update is called once per frame

	void Update ()
	{

		// The labels are rebuilt every frame rather than when a balance changes.
		RefreshPointLabel ();

		// Escape with the flag clear opens the exit prompt. With it set, Escape closes everything,
		// including the exit prompt.
		if (Input.GetKeyDown (KeyCode.Escape) && checkPopupOpened == false) {

			OpenGameExit ();

		} else if (Input.GetKeyDown (KeyCode.Escape) && checkPopupOpened == true) {

			AllPopClose ();

		}

	}

}
