/*
 * Shows one hero's portrait, name, level, stats and next level-up price in a list row, and
 * performs the level-up purchase. RefreshHeroLevelInfo reads HeroInfoManager's per-hero arrays,
 * picks gold or ruby as the currency from the hero's level, and caches the price. LevelUpAction
 * checks that cached price against the CoinManager balance, saves level + 1 through
 * StatController, takes the payment and refreshes the row. Because LevelUpAction relies on values
 * from the last refresh, a refresh has to run first, and OnEnable and Start both do one.
 */
using UnityEngine;

public class LevelupListItem : MonoBehaviour {
	/// <summary>
	/// 1-based hero number. Every per-hero array is read at heroIdNum-1, and the hero counts as
	/// owned when heroesGetNum &gt;= heroIdNum.
	/// </summary>
	public int heroIdNum;
	public UISprite heroSprite;
	public UISprite pointSprite;
	public UILabel heroNameLabel;
	public UILabel heroLevelLabel;
	private int nowHeroLevel;
	public UILabel statAttackLabel;
	public UILabel statEnergyLabel;
	public UILabel statSpeedLabel;
	public GameObject btLevelUp;
	/// <summary>
	/// Either "gold" or "ruby". It is assigned only for owned heroes, and LevelUpAction reads it to
	/// choose the balance to check.
	/// </summary>
	public string purchsePointType;
	public UILabel pointForPurchaseLabel;
	/// <summary>
	/// Gold price cached by the last refresh and paid by LevelUpAction.
	/// </summary>
	private int priceForLevelUp;
	private int priceForLevelUpByRuby;
	private NavigationManager navigationManagerScript;

	private void OnEnable(){
		// The NavigationManager reference is needed later so LevelUpAction can play
		// ListUpgradeEffect.
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		RefreshHeroLevelInfo();
	}

	// Use this for initialization
	void Start () {
		RefreshHeroLevelInfo();
	}

	private void RefreshHeroLevelInfo(){

		// Hidden first, so the button stays hidden for unowned heroes and for heroes at level 200
		// or higher.
		btLevelUp.SetActive(false);

		HeroInfoManager.Instance.HeroStatLoad();

		if(HeroInfoManager.Instance.heroesGetNum >= heroIdNum){

			// Level 150 or above switches the currency to ruby. For example, level 149 pays gold
			// and level 150 pays ruby.
			if(HeroInfoManager.Instance.heroLevelNum[heroIdNum-1] >= 150){
				purchsePointType = "ruby";
				pointSprite.spriteName = "icon_small_ruby";
			}else{
				purchsePointType = "gold";
				pointSprite.spriteName = "icon_small_gold";
			}	
		}


		if(HeroInfoManager.Instance.heroesGetNum >= heroIdNum) {
			heroNameLabel.gameObject.SetActive(true);
			heroNameLabel.text = I2.Loc.ScriptLocalization.Get("HeroInfo/heroname" + heroIdNum.ToString());
			heroSprite.spriteName = "hero"+ heroIdNum.ToString();
			nowHeroLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum-1];
			heroLevelLabel.text = nowHeroLevel.ToString();
			statAttackLabel.text = HeroInfoManager.Instance.heroAttackNum[heroIdNum-1].ToString();
			statEnergyLabel.text = HeroInfoManager.Instance.heroEnergyNum[heroIdNum-1].ToString();
			statSpeedLabel.text = HeroInfoManager.Instance.heroSpeedNum[heroIdNum-1].ToString();
			if(purchsePointType == "gold"){
				int basicPrice = (int)CsvLoader.Instance.levelUpData[heroIdNum-1]["BasicPrice"];
				int addPrice = (int)CsvLoader.Instance.levelUpData[heroIdNum-1]["AddPrice"];
				// Example: BasicPrice 100, AddPrice 10 and level 3 give 100 + 2*10*3 = 160. At
				// level 1 the price is just BasicPrice.
				priceForLevelUp = basicPrice + (nowHeroLevel-1) * addPrice * nowHeroLevel;
				pointForPurchaseLabel.text = priceForLevelUp.ToString();
			}else{
				// Ruby price goes by hero number band: 1–10 costs 12, 11–20 costs 17, 21–30 costs
				// 25 and above 30 costs 30. Numbers of 10 or less land in the else branch.
				if(heroIdNum > 10 && heroIdNum <= 20){
					priceForLevelUpByRuby = 17;
				}else if(heroIdNum > 20 && heroIdNum <= 30){
					priceForLevelUpByRuby = 25;
				}else if(heroIdNum > 30){
					priceForLevelUpByRuby = 30;
				}else{
					priceForLevelUpByRuby = 12;
				}
				pointForPurchaseLabel.text = priceForLevelUpByRuby.ToString();
			}
			if(nowHeroLevel < 200){
				btLevelUp.SetActive(true);
			}
		}else{
			// For an unowned hero only the sprite changes; the labels keep whatever text they had.
			heroSprite.spriteName = "hero_blank";
		}

	}

	public void LevelUpAction(){
		
		// The balance is cast to int before the comparison. Both the currency type and the balance
		// must match for a branch to run.
		if(purchsePointType == "gold" && priceForLevelUp <= (int)CoinManager.Instance.Coins){
			
			int nowHeroLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum-1];
			int changedHeroLevel = nowHeroLevel + 1;

			// The new level is stored under "UpgradeLevelHero" plus the hero number. The refresh
			// after the payment shows what HeroInfoManager then reports.
			StatController.instance.SetPrefs("UpgradeLevelHero"+heroIdNum.ToString(), changedHeroLevel);

			CoinManager.Instance.RemoveCoins(priceForLevelUp);
			RefreshHeroLevelInfo();
			navigationManagerScript.ListUpgradeEffect();
			SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);		
		}else if(purchsePointType == "ruby" && priceForLevelUpByRuby <= (int)CoinManager.Instance.Rubys){
			
			int nowHeroLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum-1];
			int changedHeroLevel = nowHeroLevel + 1;
			
			StatController.instance.SetPrefs("UpgradeLevelHero"+heroIdNum.ToString(), changedHeroLevel);
			
			CoinManager.Instance.RemoveRubys(priceForLevelUpByRuby);
			RefreshHeroLevelInfo();
			navigationManagerScript.ListUpgradeEffect();
			SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);		
		}else{
			// Reached when the balance is too low or no currency type was set. Nothing is saved or
			// charged; only the button sound plays.
			Debug.Log ("No Coins~~!!!");
			SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		}
		
	}
		
	// Update is called once per frame
	void Update () {
		
	}
}
