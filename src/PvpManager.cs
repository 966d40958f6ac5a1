/*
 * Runs the PvP lounge. On Awake it builds the ten-seat lineup, with seats 1-5 holding rare hero
 * ids and 6-10 basic ones, saves it to prefs, and copies it and the matching attack, energy and
 * speed values into HeroInfoManager. It then re-enables the seat objects so they redraw. Start
 * plays lounge music, shows the ranking popup and sets the auto-play buttons, and the popup
 * methods switch between ranking, rare picker and basic picker. Entering a match costs a ticket or
 * 50000 coins and loads PvpBattle after a two-second loading cover, while Update refreshes the
 * currency labels every frame and Escape returns to Village.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PvpManager : MonoBehaviour
{
	
	//hero mesh
	public GameObject[] loungeHeroObject;

	//matchingmember info
	public int[] pvpHeroMemberNum;
	/// <summary>
	/// The 1-based seat last tapped in the lineup, written by the seat objects before a picker
	/// opens.
	/// </summary>
	public int nowSelectedSeatNum;

	//arrow
	public GameObject arrowObject;
	//rare hero list remains

	public int[] remainRareHeroMemberNum;

	//basic hero list remains
	public int[] remainBasicHeroMemberNum;

	/// <summary>
	/// Per-seat stats filled by PvpHeroStatLoad, where index i matches seat i+1.
	/// </summary>
	public int[] heroAttackNum;
	public int[] heroEnergyNum;
	public float[] heroSpeedNum;
	public int heroAmountNum;
	
	public int pvpPlayTicket;
	public int pvpScore;
	public int myRankingNum;

	/// <summary>
	/// Set by RandomNumGen to a value from 0 to 9, because Random.Range with int bounds excludes
	/// the upper bound.
	/// </summary>
	public int randomNumSet;
	/// <summary>
	/// Set by RandomFloorNumGen to a value from 50 to 409.
	/// </summary>
	public int randomFloorNumSet;
	
	//back cover img
	public GameObject coverImg;
	public GameObject coverLoader;
	
	//UI
	public UILabel nickNameLabel;
	public UILabel myRankingLabel;
	public UILabel myPvpScoreLabel;
	public UILabel pvpTicketLabel;
	public GameObject popRankingList;
	public GameObject popMemberList_Rare;
	public GameObject popMemberList_Basic;
	public GameObject popRewardInfo;
	public int pvpPlayCostNum;
	public int pvpChargeCostNum;
	public GameObject playBtAvailable;
	public GameObject playBtRuby;
	
	//UI prices
	public UILabel goldLabel;
	public UILabel rubyLabel;
	public UILabel stoneLabel;

	public GameObject autoPlayBtOn;
	public GameObject autoPlayBtOff;
	public GameObject packageAutoPlayNotice;

	/// <summary>
	/// Holds the SpecialPack2 prefs value; auto play can only be switched on when it is 1.
	/// </summary>
	private int autoPurchaseCheck;
	
	//rank List Scroll
	public GameObject[] rankingListObject;
	
	private PvpServerManager pvpServerManagerScript;

	private void Awake ()
	{
		pvpServerManagerScript = GameObject.Find ("PvpServerManager").GetComponent<PvpServerManager> ();

		PvpMemberInitialize ();
	}
	private void Start ()
	{
		BgmStater ();

		// OpenRankingPop calls PvpMemberInitialize again, so the lineup is built twice at scene
		// start; by then the Awake pass has written pvpFirstPlay, so this pass reads the saved
		// seats.
		OpenRankingPop ();

		autoPurchaseCheck = StatController.instance.GetPrefsInt ("SpecialPack2");

		AutoButtonSetting ();
		
	}

	public void AutoPvpPlayRun ()
	{
		// Auto play waits 2.5 s, then uses a ticket if one is left, or otherwise pays 50000 coins
		// when the balance allows; with neither, nothing is scheduled.
		if (HeroInfoManager.Instance.pvpAutoPlay == "on") {
			if (pvpPlayTicket > 0) {
				Invoke ("GoToBattle", 2.5f);
			} else if ((int)CoinManager.Instance.Coins >= 50000 && pvpPlayTicket <= 0) {
				Invoke ("GoToBattleForRuby", 2.5f);

			}
		}
	}

	private void BgmStater ()
	{
		SoundManager.Instance.Stop ();
		SoundManager.Instance.PlayMusic (SoundManager.Instance.pvpLoungeBgm, true);
	}

	private void AutoButtonSetting()
	{
		// Any value other than "off" shows the on button.
		if (HeroInfoManager.Instance.pvpAutoPlay == "off") {
			autoPlayBtOff.SetActive (true);
			autoPlayBtOn.SetActive (false);
		} else {
			autoPlayBtOff.SetActive (false);
			autoPlayBtOn.SetActive (true);
		}
	}

	public void AutoPvpPlayOn ()
	{
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		// Turning auto play off cancels a pending GoToBattle or GoToBattleForRuby call, not a match
		// already paid for and loading.
		CancelInvoke ("GoToBattle");
		CancelInvoke ("GoToBattleForRuby");
		HeroInfoManager.Instance.pvpAutoPlay = "off";
		autoPlayBtOff.SetActive (true);
		autoPlayBtOn.SetActive (false);

	}

	public void AutoPvpPlayOff ()
	{
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		// Without the pack flag, the purchase notice opens instead and the mode stays off.
		if (autoPurchaseCheck == 1) {
			autoPlayBtOff.SetActive (false);
			autoPlayBtOn.SetActive (true);
			HeroInfoManager.Instance.pvpAutoPlay = "on";
			AutoPvpPlayRun ();
		} else {
			PurchaseNeedPopOpen ();
		}
	}

	private void PurchaseNeedPopOpen()
	{
		packageAutoPlayNotice.SetActive (true);
	}

	public void PurchaseNeedPopClose()
	{
		packageAutoPlayNotice.SetActive (false);
	}

	public void UiInfoRefresh ()
	{
		nickNameLabel.text = HeroInfoManager.Instance.pvpNickNamePlayer;
		myPvpScoreLabel.text = GetCommaText (pvpScore);
		pvpTicketLabel.text = pvpPlayTicket.ToString ();
	}
	
	public void RandomNumGen ()
	{
		int tempVal = Random.Range (0, 10);
		randomNumSet = tempVal;
	}
	
	public void RandomFloorNumGen ()
	{
		int tempVal = Random.Range (50, 410);
		randomFloorNumSet = tempVal;
	}
	
	private void PvpMemberInitialize ()
	{
		// A prefs value of 0 means no lineup has been saved yet; any other value loads the seats
		// from "pvpHeroSit1" to "pvpHeroSit10".
		int tempInt = StatController.instance.GetPrefsInt ("pvpFirstPlay");
		
		pvpHeroMemberNum = new int[10];

		HeroInfoManager.Instance.pvpMyHeroMemberNum = new int[10];
		if (tempInt == 0) {
			int rareTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
			int loopCntm = 0;
			// Seats 1-5 take the first five rare heroes with a level above zero, stored as 1-based
			// ids; with owned rares at indices 0, 2 and 3, the seats get 1, 3 and 4.
			for (int i = 0; i < rareTypeAmount; i++) {
				if (loopCntm >= 5) {
					break;
				}
				if (HeroInfoManager.Instance.rareHeroLevelNum [i] > 0) {
					StatController.instance.SetPrefs ("pvpHeroSit" + (loopCntm + 1).ToString (), (i + 1));
					pvpHeroMemberNum [loopCntm] = i + 1;
					HeroInfoManager.Instance.pvpMyHeroMemberNum [loopCntm] = i + 1;
					loopCntm++;
				}
			}

			// Seats 6-10 take basic ids counting down from heroesGetNum, so with 8 heroes they get
			// 8, 7, 6, 5 and 4.
			int hCntm = 0;
			int tCntm = HeroInfoManager.Instance.heroesGetNum;
			int gachaCntm = tCntm;
			for (int h = 0; h < tCntm; h++) {
				if (hCntm >= 5) {
					break;
				}
				StatController.instance.SetPrefs ("pvpHeroSit" + (h + 6).ToString (), gachaCntm);
				
				pvpHeroMemberNum [h + 5] = gachaCntm;
				HeroInfoManager.Instance.pvpMyHeroMemberNum [h + 5] = gachaCntm;
				hCntm++;
				gachaCntm--;
			}
			StatController.instance.SetPrefs ("pvpFirstPlay", 1);
		} else {
			for (int i = 0; i < 10; i++) {
				pvpHeroMemberNum [i] = StatController.instance.GetPrefsInt ("pvpHeroSit" + (i + 1).ToString ());
				HeroInfoManager.Instance.pvpMyHeroMemberNum [i] = pvpHeroMemberNum [i];
			}
			
		}
		
		// Stats are loaded after the ids because PvpHeroStatLoad indexes the stat tables by the
		// seat ids.
		PvpHeroListRefresh ();
		
		PvpHeroStatLoad ();
	}
	
	private void PvpHeroStatLoad ()
	{
		heroAttackNum = new int[10];
		heroEnergyNum = new int[10];
		heroSpeedNum = new float[10];

		HeroInfoManager.Instance.pvpMyHeroAttackNum = new int[10];
		HeroInfoManager.Instance.pvpMyHeroEnergyNum = new int[10];
		HeroInfoManager.Instance.pvpMyHeroSpeedNum = new float[10];

		// Seat ids are 1-based, hence the -1: seats 1-5 read the rare tables and seats 6-10 the
		// basic tables, so seat 6 holding id 8 reads index 7 of heroAttackNum.
		for (int i = 0; i < 10; i++) {
			if (i < 5) {
				heroAttackNum [i] = HeroInfoManager.Instance.rareHeroAttackNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroAttackNum [i] = heroAttackNum [i];

				heroEnergyNum [i] = HeroInfoManager.Instance.rareHeroEnergyNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroEnergyNum [i] = heroEnergyNum [i];

				heroSpeedNum [i] = HeroInfoManager.Instance.rareHeroSpeedNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroSpeedNum [i] = heroSpeedNum [i];
			} else {
				heroAttackNum [i] = HeroInfoManager.Instance.heroAttackNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroAttackNum [i] = heroAttackNum [i];

				heroEnergyNum [i] = HeroInfoManager.Instance.heroEnergyNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroEnergyNum [i] = heroEnergyNum [i];

				heroSpeedNum [i] = HeroInfoManager.Instance.heroSpeedNum [pvpHeroMemberNum [i] - 1];
				HeroInfoManager.Instance.pvpMyHeroSpeedNum [i] = heroSpeedNum [i];
			} 
		}
	}
	
	private void PvpHeroListRefresh ()
	{
		// Turning every seat object off and back on makes Unity call OnDisable and OnEnable again,
		// so OnEnable handlers on those objects run again and pick up the current lineup.
		for (int i = 0; i < 10; i++) {
			loungeHeroObject [i].SetActive (false); 
		}
		
		for (int i = 0; i < 10; i++) {
			loungeHeroObject [i].SetActive (true);
		}
		
	}
	
	public void OpenRankingPop ()
	{
		popRankingList.SetActive (true);
		popMemberList_Basic.SetActive (false);
		popMemberList_Rare.SetActive (false);
		popRewardInfo.SetActive (false);
		
		// Returning to the ranking view reloads the lineup and the seat displays, then removes the
		// selection arrow.
		PvpMemberInitialize ();
		
		GameObject arrow = GameObject.FindGameObjectWithTag ("arrow");
		Destroy (arrow);
	}
	
	public void OpenRareHeroPop ()
	{
		popRankingList.SetActive (false);
		popMemberList_Basic.SetActive (false);
		popMemberList_Rare.SetActive (true);
		popRewardInfo.SetActive (false);

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}
	
	
	public void OpenBasicHeroPop ()
	{
		popRankingList.SetActive (false);
		popMemberList_Basic.SetActive (true);
		popMemberList_Rare.SetActive (false);
		popRewardInfo.SetActive (false);

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}
	
	public void OpenRewerdInfoPop ()
	{
		popRewardInfo.SetActive (true);

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}
	
	public void CloseRewerdInfoPop ()
	{
		popRewardInfo.SetActive (false);

		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}
	
	
	private void LoadingCover ()
	{
		coverImg.SetActive (true);
		coverLoader.SetActive (true);
	}
	
	private void LinkPvpBattle ()
	{
		SceneManager.LoadScene ("PvpBattle");
	}
	
	private void LinkVillage ()
	{
		SceneManager.LoadScene ("Village");
	}
	
	public void PlayBtSelection ()
	{
		// One ticket or more shows the normal play button; zero or less shows the paid button.
		if (pvpPlayTicket >= 1) {
			playBtAvailable.SetActive (true);
			playBtRuby.SetActive (false);
		} else {
			playBtAvailable.SetActive (false);
			playBtRuby.SetActive (true);
		}
	}
	
	public void GoToBattle ()
	{
		if (pvpPlayTicket > 0) { 
			// CancelInvoke with no name cancels every pending Invoke on this component, including
			// a scheduled auto-play call, so no second entry call is left waiting.
			CancelInvoke ();
			SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
			popRewardInfo.SetActive (false);
			LoadingCover ();
			Invoke ("LinkPvpBattle", 2f);
		} 
	}
	
	public void GoToBattleForRuby ()
	{
		// This runs before the balance check, so a tap with too few coins still clears pending
		// auto-play calls and closes the reward popup without starting a match.
		CancelInvoke ();
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		popRewardInfo.SetActive (false);
		
		if ((int)CoinManager.Instance.Coins >= 50000) {
			CoinManager.Instance.RemoveCoins (50000);
			LoadingCover ();
			Invoke ("LinkPvpBattle", 2f);
		}
	}
	
	public void GoToVillage ()
	{
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		popRewardInfo.SetActive (false);
		// Unlike entering battle, the Village scene loads at once, in the same frame as the cover.
		LoadingCover ();
		LinkVillage ();
	}
	
	private void RefreshPointLabel ()
	{
		int tempPoint = (int)CoinManager.Instance.Coins;
		goldLabel.text = GetCommaText (tempPoint);
		
		
		int tempPoint2 = (int)CoinManager.Instance.Rubys;
		rubyLabel.text = GetCommaText (tempPoint2);
		
		
		int tempPoint3 = (int)CoinManager.Instance.Stones;
		stoneLabel.text = GetCommaText (tempPoint3);
	}
	
	public string GetCommaText (int number)
	{
		// Groups thousands with commas: 50000 becomes "50,000" and -5 stays "-5".
		return string.Format ("{0:#,##0}", number);
	}
	
	void Update ()
	{
		// Labels are rewritten every frame, so balance changes from any source show without an
		// explicit refresh call.
		RefreshPointLabel ();
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GoToVillage ();
		}
	}
}
