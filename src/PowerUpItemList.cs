/*
 * Drives one row of the power-up shop. BaseDataLoad copies this item's base, step, max and cost
 * values from PowerUpManager's arrays at powerUpListNum-1. RefreshItemListInfo reads the saved
 * level under "powerup_" plus the item name, computes the current and next stat, writes the
 * current stat into HeroInfoManager, picks which panel to show and prices the next level.
 * PurchseItem checks nowCost against the chosen currency's balance and takes the payment;
 * PurchaseAction then saves level + 1, refreshes the row and asks PowerUpManager to recompute
 * every stat. PowerUpManager fills its arrays in its own Start, and they must be filled before
 * this row reads them.
 */
using UnityEngine;

public class PowerUpItemList : MonoBehaviour {
	private PowerUpManager powerUpManagerScript;
	/// <summary>
	/// 1-based item number. It indexes PowerUpManager's arrays and also builds the localization
	/// keys and the icon name.
	/// </summary>
	public int powerUpListNum;
	/// <summary>
	/// Used both as the saved-level key suffix and as the switch selector. Only the seven names in
	/// the switch produce a computed stat.
	/// </summary>
	public string powerUpListName;
	public string powerUpNumDataType;
	private int powerUpLevelNum;
	private int baseData;
	private int upgradeData;
	/// <summary>
	/// When the current stat equals this value, the row switches to the max panel.
	/// </summary>
	private int maxData;
	private float maxFloatData;
	private int baseCost;
	private int addCost;
	/// <summary>
	/// Cost of the next level from the last refresh; PurchseItem charges exactly this value.
	/// </summary>
	private int nowCost;
	private int nowItemStatNum;
	private int upgradeItemStatNum;
	public string purchsePointType;
	public UISprite powerupListIcon;
	public UILabel powerupListName;
	public UILabel powerupListInfo;
	public UISprite costTypeIcon;
	public UILabel beforePurchase;
	public GameObject itemInfo;
	public GameObject purchaseBtObject;
	public GameObject maxLevelInfo;
	public UILabel maxLevelInfoLabel;
	public UILabel nowNumLabel;
	public UILabel upgradeNumLabel;
	public UILabel upgradeCostLabel;
	private NavigationManager navigationManagerScript;

	private void OnEnable(){
		// The lookups happen here so both references exist before RefreshFunction runs below.
		powerUpManagerScript = GameObject.Find("PowerUpManager").GetComponent<PowerUpManager>();
		navigationManagerScript = GameObject.Find ("NavigationManager").GetComponent<NavigationManager>();

		RefreshFunction();
		TextInfoLabelLoad();
	}

	// Use this for initialization
	void Start () {
		RefreshFunction();
		TextInfoLabelLoad();
	}

	private void RefreshFunction(){
		// Base data must be loaded before RefreshItemListInfo, because its formulas use those
		// values.
		BaseDataLoad ();
		RefreshItemListInfo();
	}

	private void TextInfoLabelLoad(){
		powerupListName.text = I2.Loc.ScriptLocalization.Get("PowerUp/equipment_name" + powerUpListNum);
		powerupListInfo.text = I2.Loc.ScriptLocalization.Get("PowerUp/equipment_info" + powerUpListNum);
		powerupListIcon.spriteName = "powerup_icon" + powerUpListNum.ToString();
		// Any value other than "gold" shows the ruby icon.
		if(purchsePointType == "gold"){
			
			costTypeIcon.spriteName = "icon_small_gold";
			
		}else{
			
			costTypeIcon.spriteName = "icon_small_ruby";
			
		}

	}

	private void BaseDataLoad(){
		// Get Base StatData from PowerUpManager;
		baseData = powerUpManagerScript.powerUpBaseNum[powerUpListNum-1];
		upgradeData = powerUpManagerScript.powerUpUpgradeNum[powerUpListNum-1];
		maxData = powerUpManagerScript.powerUpMaxNum[powerUpListNum-1];
		baseCost = powerUpManagerScript.baseCostNum[powerUpListNum-1];
		addCost = powerUpManagerScript.addCostNum[powerUpListNum-1];
	}

	private void RefreshItemListInfo(){

		// Player`s PowerUpItem Level
		powerUpLevelNum = StatController.instance.GetPrefsInt("powerup_" + powerUpListName);

		switch(powerUpListName){
		    case "weapon":
				// At level 1 the stat equals baseData, and each level adds upgradeData. Example:
				// base 10, upgrade 2, level 4 give 10 + 2*3 = 16, and the next level is shown as
				// 18.
				HeroInfoManager.Instance.powerUpNowNum_Weapon = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Weapon;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "armor":	
				HeroInfoManager.Instance.powerUpNowNum_Armor = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Armor;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "boot":
				HeroInfoManager.Instance.powerUpNowNum_Boot = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Boot;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "shield":
				HeroInfoManager.Instance.powerUpNowNum_Shield = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Shield;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "ring":
				HeroInfoManager.Instance.powerUpNowNum_Ring = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Ring;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "arrow":
				HeroInfoManager.Instance.powerUpNowNum_Arrow = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Arrow;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			case "gold":
				HeroInfoManager.Instance.powerUpNowNum_Gold = baseData + upgradeData * (powerUpLevelNum - 1);
				nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Gold;
				upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
			
			
			// For a name outside the list, both stat fields keep their previous values.
			default:
			break;
		}

		nowNumLabel.text = nowItemStatNum.ToString();
		upgradeNumLabel.text = upgradeItemStatNum.ToString();

		// UI Setting =========
		if(powerUpLevelNum == 0){
			// before Purchase..
			beforePurchase.gameObject.SetActive(true);
			// Level 0 means the item has not been bought, so only the before-purchase label is
			// shown. The purchase button is left as it is.
			maxLevelInfo.SetActive(false);
			itemInfo.SetActive(false);
		} else if (nowItemStatNum == maxData){
			// when Reach max Data..
			beforePurchase.gameObject.SetActive(false);
			// The purchase button is hidden only in this max branch.
			maxLevelInfo.SetActive(true);
			itemInfo.SetActive(false);
			purchaseBtObject.SetActive(false);
		}else {
			beforePurchase.gameObject.SetActive(false);
			maxLevelInfo.SetActive(false);
			itemInfo.SetActive(true);
		}

		// Claculate Cost ========
		if(powerUpLevelNum == 0){
			// The first purchase costs baseCost, whatever the currency.
			nowCost = baseCost;
		}else if(purchsePointType == "gold" && powerUpLevelNum != 0){
			// Gold cost grows quadratically. Example: base 100, add 20, level 3 give 100 + 20*2*3
			// = 220; at level 1 the cost is 100.
			nowCost = baseCost + addCost * (powerUpLevelNum-1) * powerUpLevelNum;
		}else if(purchsePointType == "ruby" && powerUpLevelNum != 0){
			// Ruby cost grows linearly. Example: base 5, add 2, level 3 give 5 + 2*2 = 9.
			nowCost = baseCost + addCost * (powerUpLevelNum-1);
		}	
		upgradeCostLabel.text = nowCost.ToString();
		maxLevelInfoLabel.text = maxData.ToString();

	}

		// PURCHSE =========
		public void PurchseItem(){
				
			// If the type is gold but the coins fall short, the ruby test also fails on type, so
			// the else branch runs.
			if(nowCost <= (int)CoinManager.Instance.Coins && purchsePointType == "gold"){

				CoinManager.Instance.RemoveCoins(nowCost);
				PurchaseAction();
				
			} else if(nowCost <= (int)CoinManager.Instance.Rubys && purchsePointType == "ruby"){

				CoinManager.Instance.RemoveRubys(nowCost);
				PurchaseAction();
				
			}else {
				Debug.Log ("No Points~~!!!");
				SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
			}
				
		}
				
		private void PurchaseAction(){
			
			// Uses the level cached by the last refresh rather than reading it again.
			int nowLevel = powerUpLevelNum;
			int changedLevel = nowLevel + 1;
			
			StatController.instance.SetPrefs("powerup_" + powerUpListName, changedLevel);

			// The refresh reads the saved level again, so the row shows the new stat and cost.
			// ReloadPowerUpData below then recomputes all seven stats.
			RefreshFunction();
			navigationManagerScript.ListUpgradeEffect();
			powerUpManagerScript.ReloadPowerUpData();
			SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);

		}

	// Update is called once per frame
	void Update () {
	
	}	
}
