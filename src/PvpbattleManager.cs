/*
 * Runs the PvP battle scene. Start sets the music and name labels, activates both teams, sets each
 * side's hero count to 10, turns on HeroInfoManager.pvpPlayMode after 1.4 s, and prepares the
 * dragon fire button. That button works from fireCount, or without limit when the SpecialPack1
 * prefs value is 1. Each ReduceHeroAmount call lowers one side's count, and when a count reaches
 * zero, GameOver stops play, records the winner and points, opens the result popup after 1 s and
 * returns to the Pvp lounge 3 s later. Update keeps the currency labels current.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PvpBattleManager : MonoBehaviour
{
	public GameObject[] myHeroObject;
	public GameObject[] opponentHeroObject;
		
	public UILabel playerNickLabel;
	public UILabel oppNickLabel;
	public UILabel playerRankingLabel;
	public UILabel oppRankingLabel;

	public GameObject userAttackEffect;
	public GameObject oppAttackEffect;
	public GameObject damageEffect;

	public int userHeroAmount;
	public int oppHeroAmount;

	public UILabel userHeroAmountLabel;
	public UILabel oppHeroAmountLabel;

	public GameObject resultPopup;
	public string resultSide;

	public UILabel goldLabel;
	public UILabel rubyLabel;
	public UILabel stoneLabel;

	public GameObject dragonobject;
	public GameObject[] fireEffect;
	public UILabel fireCountLabel;
	public UILabel fireCountLabel_used;
	public UILabel fireReduceLabel;

	public UISprite buttonSprite;

	public GameObject fireButton;
	public GameObject needAdButton;
	public GameObject firedButtion;
	public GameObject infiniteButton;
	public GameObject infiniteUsed;
	private int ticketDracarys;

	/// <summary>
	/// Copy of the SpecialPack1 prefs value; 1 selects the unlimited fire buttons and 0 the counted
	/// ones.
	/// </summary>
	private int dracarysInfiniteCheck;

	void Start ()
	{
		BgmStater ();

		PlayerLabelSetting ();
		UserTeamSetting ();
		OppenentTeamSetting ();

		dracarysInfiniteCheck = StatController.instance.GetPrefsInt ("SpecialPack1");
		InitializeDracarys ();

		// Each side starts with 10 heroes, and ReduceHeroAmount counts down from here.
		userHeroAmount = 10;
		oppHeroAmount = 10;

		userHeroAmountLabel.text = userHeroAmount.ToString ();
		oppHeroAmountLabel.text = oppHeroAmount.ToString ();

		Invoke ("pvpPlayOn", 1.4f);
		HeroInfoManager.Instance.pvpPlayed = 1;
		HeroInfoManager.Instance.ticketUsed = 1;

		AutoDracarys ();
	}
	
	private void AutoDracarys ()
	{
		if (HeroInfoManager.Instance.pvpAutoPlay == "on") {
			// Auto play fires the dragon 1.5 s in, just after play mode turns on at 1.4 s, when
			// fire is unlimited or at least one charge is left.
			if (dracarysInfiniteCheck == 1 || HeroInfoManager.Instance.fireCount > 0) {
				Invoke ("DracarysRun", 1.5f);
			}
		}
	}
	
	private void BgmStater ()
	{
		SoundManager.Instance.Stop ();
		SoundManager.Instance.PlayMusic (SoundManager.Instance.godBattleBgm, true);
	}
	
	private void PlayerLabelSetting ()
	{
		playerNickLabel.text = HeroInfoManager.Instance.pvpNickNamePlayer;
		oppNickLabel.text = HeroInfoManager.Instance.pvpNickNameOpp;
		oppRankingLabel.text = GetCommaText (HeroInfoManager.Instance.pvpRankingOpp);
		playerRankingLabel.text = GetCommaText (HeroInfoManager.Instance.pvpRankingPlayer);
	}
	
	private void UserTeamSetting ()
	{
		for (int i = 0; i < myHeroObject.Length; i++) {
			myHeroObject [i].SetActive (true); 

		}
	}
	private void OppenentTeamSetting ()
	{
		for (int i = 0; i < myHeroObject.Length; i++) {
			opponentHeroObject [i].SetActive (true);
		}
	}
	
	private void pvpPlayOn ()
	{
		HeroInfoManager.Instance.pvpPlayMode = true;
	}
	
	private void pvpPlayOff ()
	{
		HeroInfoManager.Instance.pvpPlayMode = false;
	}
	
	public void InitializeDracarys ()
	{
		FireCountLabelRefresh ();
		
		// Until the button delay ends, counted mode shows the spent button and unlimited mode the
		// used marker, so no fire button is active before play starts.
		if (dracarysInfiniteCheck == 0) {
			fireButton.SetActive (false);
			needAdButton.SetActive (false);
			firedButtion.SetActive (true);
			infiniteButton.SetActive (false);
			infiniteUsed.SetActive (false);
		} else {
			fireButton.SetActive (false);
			needAdButton.SetActive (false);
			firedButtion.SetActive (false);
			infiniteButton.SetActive (false);
			infiniteUsed.SetActive (true);
		}

		// Uses the same 1.4 s delay as pvpPlayOn, so the usable button appears when play mode
		// begins.
		Invoke ("DracarysButton", 1.4f);
	}
	
	void FireCountLabelRefresh ()
	{
		fireCountLabel.text = HeroInfoManager.Instance.fireCount.ToString ();
		fireCountLabel_used.text = HeroInfoManager.Instance.fireCount.ToString ();
	}
	
	public void DracarysButton ()
	{

		FireCountLabelRefresh ();
		
		if (dracarysInfiniteCheck == 0) {
			// The button opens with one charge in stock or when fireCharge is exactly 5 (an ad refill
			// not yet used); otherwise the ad button is shown.
			if (HeroInfoManager.Instance.fireCount >= 1 || HeroInfoManager.Instance.fireCharge == 5) {
				fireButton.SetActive (true);
				needAdButton.SetActive (false);
				firedButtion.SetActive (false);
				infiniteButton.SetActive (false);
				infiniteUsed.SetActive (false);
			} else {
				fireButton.SetActive (false);
				needAdButton.SetActive (true);
				firedButtion.SetActive (false);
				infiniteButton.SetActive (false);
				infiniteUsed.SetActive (false);
			}
		} else {
			fireButton.SetActive (false);
			needAdButton.SetActive (false);
			firedButtion.SetActive (false);
			infiniteButton.SetActive (true);
			infiniteUsed.SetActive (false);
		}
	}
	
	public void DracarysRun ()
	{
		
		Vector3 fireVector = new Vector3 (-10f, 1.0f, 0f);
		
		Instantiate (dragonobject, fireVector, Quaternion.identity);
		
		SoundManager.Instance.PlaySound (SoundManager.Instance.dragonClip);
		
		// The button swaps to its spent state, so the fire button is gone for the rest of this
		// battle.
		if (dracarysInfiniteCheck == 0) {
			fireButton.SetActive (false);
			firedButtion.SetActive (true);
		} else {
			infiniteButton.SetActive (false);
			infiniteUsed.SetActive (true);
		}
		
		// Only counted mode spends a charge: fireCount drops by one, fireCharge resets to 0 and
		// fireCountReduce is set to 1, so with fireCount 2 the labels show 1.
		if (dracarysInfiniteCheck == 0) {
			HeroInfoManager.Instance.fireCount = HeroInfoManager.Instance.fireCount - 1;
			HeroInfoManager.Instance.fireCharge = 0;
			fireReduceLabel.text = HeroInfoManager.Instance.fireCount.ToString ();
			fireCountLabel.text = HeroInfoManager.Instance.fireCount.ToString ();
			HeroInfoManager.Instance.fireCountReduce = 1;
		}
	}
	
	public void GoToLounge ()
	{
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		
		SceneManager.LoadScene ("Pvp");
	}
	
	public void ReduceHeroAmount (string player)
	{
		// Only "user" and "opp" change a count; any other string just rewrites the labels and
		// re-runs the end check.
		if (player == "user") {
			userHeroAmount--;
		} else if (player == "opp") {
			oppHeroAmount--;
		}
		
		userHeroAmountLabel.text = userHeroAmount.ToString ();
		oppHeroAmountLabel.text = oppHeroAmount.ToString ();
		GameOverCheck ();
	}
	
	
	private void GameOverCheck ()
	{
		// The user's side is checked first, so if both counts are zero the opponent is recorded as
		// the winner.
		if (userHeroAmount <= 0) {
			GameOver ("opp");
		} else if (oppHeroAmount <= 0) {
			GameOver ("user");
		}
	}
	
	private void GameOver (string winner)
	{
		HeroInfoManager.Instance.pvpPlayMode = false;
		
		resultSide = winner;
		
		FireCountLabelRefresh ();
		
		if (dracarysInfiniteCheck == 0) {
			fireButton.SetActive (false);
			needAdButton.SetActive (false);
			firedButtion.SetActive (true);
			infiniteButton.SetActive (false);
			infiniteUsed.SetActive (false);
		} else {
			fireButton.SetActive (false);
			needAdButton.SetActive (false);
			firedButtion.SetActive (false);
			infiniteButton.SetActive (false);
			infiniteUsed.SetActive (true);
		}
		
		// The popup opens after 1 s, and ResultPopOpen returns to the lounge 3 s later, 4 s after
		// the last hero falls.
		Invoke ("ResultPopOpen", 1.0f);
		
		if (winner == "user") {
			// A win gives 50 points when the player's ranking value is at least the opponent's and
			// 30 otherwise; a loss gives -5.
			if (HeroInfoManager.Instance.pvpRankingPlayer >= HeroInfoManager.Instance.pvpRankingOpp) {
				HeroInfoManager.Instance.pvpBattlePoint = 50;
			} else {
				HeroInfoManager.Instance.pvpBattlePoint = 30;
			}
		} else {
			HeroInfoManager.Instance.pvpBattlePoint = -5;
		}
	}
	
	private void ResultPopOpen ()
	{
		resultPopup.SetActive (true);
		Invoke ("GoToLounge", 3f);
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
	
	/// <summary>
	/// Custom format "#,##0" prints "0" for 0, so a zero balance shows as 0;
	/// 1234567 shows as "1,234,567".
	/// </summary>
	public string GetCommaText (int number)
	{
		return string.Format ("{0:#,##0}", number);
	}
	
	void Update ()
	{
		// Labels are rewritten every frame, so balance changes during battle show at once.
		RefreshPointLabel ();
	}
}
