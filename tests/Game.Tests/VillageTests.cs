// Village jobs of the wallet, hero data and tables (issue 6): currency labels, hero level-up, item upgrades, move item,
// power-ups, guardian call, mission reward, popups and tutorial, and the rules they rest on.
using UnityEngine;
using Xunit;
using static Harness;

public class VillageTests
{
	// Unlike Harness.Village, no relaunch: the prefs are set in Intro, then the guest start goes to the Village.
	static void Village(params string[] prefs) { Start(); SetPrefs(prefs); GoVillage(); }

	[Fact]
	public void CurrencyLabelsShowBalancesWithCommas()
	{
		// 1234567 shows as 1,234,567 and the seeded rubies as 4,000, while 0 has no comma. 2500
		// added stones show as 2,500 after a 0.1 s wait for the label refresh.
		Village("SavedGold", "1234567", "SavedStone", "0");
		NavigationManager nav = Get<NavigationManager>("NavigationManager");
		Assert.Equal("1,234,567", nav.goldLabel.text);
		Assert.Equal("4,000", nav.rubyLabel2.text);
		Assert.Equal("0", nav.stoneLabel.text);
		CoinManager.Instance.AddStones(2500);
		Run("wait 0.1");
		Assert.Equal("2,500", nav.stoneLabel.text);
	}

	[Fact]
	public void WalletWritesThrough()
	{
		Village();
		// 4000 - 10 = 3990 reaches prefs at once with no save step.
		CoinManager.Instance.RemoveRubys(10);
		Assert.Equal("3990", Pref("SavedRuby"));
		// A restore writes the key straight into prefs: the wallet reads it, nothing writes an old value back.
		StatController.instance.SetPrefs("SavedStone", 7);
		Assert.Equal(7, CoinManager.Instance.Stones);
		Restart();
		Assert.Equal("7", Pref("SavedStone"));
	}

	[Fact]
	public void LevelUpAHeroTakesTheCsvPrice()
	{
		Village();
		Run("click NavigationManager LevelupPopOpen");
		// Level 1 to 2 costs 100 gold, so 200000 - 100 = 199900. The row then shows level 2 and
		// the next price 102, and the zero-based heroLevelNum[0] holds 2.
		Run("click levelupList_1 LevelUpAction");
		Assert.Equal("2", Pref("UpgradeLevelHero1"));
		Assert.Equal("199900", Pref("SavedGold"));
		LevelupListItem row = Get<LevelupListItem>("levelupList_1");
		Assert.Equal("2", row.heroLevelLabel.text);
		Assert.Equal("102", row.pointForPurchaseLabel.text);
		Assert.Equal(2, HeroInfoManager.Instance.heroLevelNum[0]);
	}

	[Fact]
	public void LevelUpNeedsGoldAnOwnedHeroAndStopsAt200()
	{
		// 50 gold is too little for hero 1, so nothing changes. Hero 2 at 200 has no level-up
		// button. Hero 3 is beyond ClearHeroLevel 2, so its row shows hero_blank and no button.
		Village("SavedGold", "50", "ClearHeroLevel", "2", "UpgradeLevelHero2", "200");
		Run("click NavigationManager LevelupPopOpen");
		Run("click levelupList_1 LevelUpAction");
		Assert.Equal("1", Pref("UpgradeLevelHero1"));
		Assert.Equal("50", Pref("SavedGold"));
		Assert.False(Get<LevelupListItem>("levelupList_2").btLevelUp.activeSelf);
		Assert.False(Get<LevelupListItem>("levelupList_3").btLevelUp.activeSelf);
		Assert.Equal("hero_blank", Get<LevelupListItem>("levelupList_3").heroSprite.spriteName);
	}

	[Fact]
	public void LevelUpFrom150CostsRubiesByHeroId()
	{
		// From level 150 the price is in rubies and gold is untouched: 4000 - 3988 = 12 rubies for
		// hero 1.
		Village("UpgradeLevelHero1", "150");
		Run("click NavigationManager LevelupPopOpen");
		Run("click levelupList_1 LevelUpAction");
		Assert.Equal("151", Pref("UpgradeLevelHero1"));
		Assert.Equal("3988", Pref("SavedRuby"));
		Assert.Equal("200000", Pref("SavedGold"));
	}

	[Fact]
	public void BuyAnItemUpgradeInGoldOrRubies()
	{
		Village();
		Run("click NavigationManager ItemsPopOpen");
		// One item_amount buy costs 1000 gold (200000 to 199000) and raises the level to 2. Both
		// the row and ItemUpgradeManager then show the value 12.
		Run("click itemList_amount PurchseItem");
		Assert.Equal("2", Pref("item_amount"));
		Assert.Equal("199000", Pref("SavedGold"));
		Assert.Equal("12", Get<ItemListItems>("itemList_amount").nowNumLabel.text);
		Assert.Equal(12, Get<ItemUpgradeManager>("ItemUpgradeManager").itemNowNum_HeroAmount);
		// Ruby rows cost base + add*(L-1): the first buy of autoruby costs 100 - 5.
		Run("click itemList_autoruby PurchseItem");
		Assert.Equal("1", Pref("item_autoruby"));
		Assert.Equal("1", Pref("itemActivation_autoruby"));
		// 4000 - 95 = 3905, and the first buy also sets itemActivation_autoruby to 1.
		Assert.Equal("3905", Pref("SavedRuby"));
	}

	[Fact]
	public void ItemUpgradeStopsAtMaxAndNeedsTheCost()
	{
		// item_amount 11 and item_cooltime 24 are at max, so their rows show max info with no buy
		// button. With 999 gold the count buy is refused, leaving level 1 and the gold.
		Village("item_amount", "11", "item_cooltime", "24", "SavedGold", "999");
		Run("click NavigationManager ItemsPopOpen");
		ItemListItems amount = Get<ItemListItems>("itemList_amount");
		Assert.True(amount.maxLevelInfo.activeSelf);
		Assert.False(amount.purchaseBtObject.activeSelf);
		Assert.True(Get<ItemListItems>("itemList_cooltime").maxLevelInfo.activeSelf);
		Run("click itemList_count PurchseItem");
		Assert.Equal("1", Pref("item_count"));
		Assert.Equal("999", Pref("SavedGold"));
	}

	[Fact]
	public void BuyTheMoveItemAndToggleWandering()
	{
		Village();
		Assert.False(Active("iconMoveController"));
		Run("click NavigationManager ItemsPopOpen");
		// The move item is a single buy for 5000 gold that shows the move icon and the purchased
		// label. Each MoveOnOff click flips both moveOnOff and moveCheck between on and off.
		Run("click itemList_move PurchaseMoveControl");
		Assert.Equal("1", Pref("moveItemActivate"));
		Assert.Equal("195000", Pref("SavedGold"));
		Assert.True(Active("iconMoveController"));
		Assert.True(Get<ItemListItems_Once>("itemList_move").purchasedLabel.activeSelf);
		Run("click MoveManager MoveOnOff");
		Assert.Equal("off", Pref("moveOnOff"));
		Assert.Equal("off", HeroInfoManager.Instance.moveCheck);
		Assert.Equal("icon_move_off", Get<MoveManager>("MoveManager").iconSprite.spriteName);
		Run("click MoveManager MoveOnOff");
		Assert.Equal("on", HeroInfoManager.Instance.moveCheck);
	}

	[Fact]
	public void BuyAPowerUpRecomputesTheHeroValue()
	{
		Village();
		Run("click NavigationManager PowerUpPopOpen");
		Assert.Equal(0, HeroInfoManager.Instance.powerUpNowNum_Weapon);
		// Three weapon buys cost 1200 gold in total (200000 to 196800) and give a value of 30, and
		// the next buy costs 1600. The gold power-up costs 10 rubies for a value of 5.
		Run("click powerUpList_weapon PurchseItem");
		Run("click powerUpList_weapon PurchseItem");
		Run("click powerUpList_weapon PurchseItem");
		Assert.Equal("3", Pref("powerup_weapon"));
		Assert.Equal("196800", Pref("SavedGold"));
		Assert.Equal(30, HeroInfoManager.Instance.powerUpNowNum_Weapon);
		Assert.Equal("1600", Get<PowerUpItemList>("powerUpList_weapon").upgradeCostLabel.text);
		Run("click powerUpList_gold PurchseItem");
		Assert.Equal("3990", Pref("SavedRuby"));
		Assert.Equal(5, HeroInfoManager.Instance.powerUpNowNum_Gold);
		// HeroInfoManager's own reload agrees with PowerUpManager and adds the weapon to the attack.
		HeroInfoManager.Instance.HeroStatLoad();
		Assert.Equal(30, HeroInfoManager.Instance.powerUpNowNum_Weapon);
		Assert.Equal(5, HeroInfoManager.Instance.powerUpNowNum_Gold);
		// The weapon's 30 is part of hero 1's attack of 45.
		Assert.Equal(10 + 5 + 30, HeroInfoManager.Instance.heroAttackNum[0]);
	}

	[Fact]
	public void PowerUpStopsAtMax()
	{
		// Armor at level 10 is max: its row shows max info without a buy button, and the armor
		// value is 200.
		Village("powerup_armor", "10");
		Run("click NavigationManager PowerUpPopOpen");
		PowerUpItemList armor = Get<PowerUpItemList>("powerUpList_armor");
		Assert.True(armor.maxLevelInfo.activeSelf);
		Assert.False(armor.purchaseBtObject.activeSelf);
		Assert.Equal(200, HeroInfoManager.Instance.powerUpNowNum_Armor);
	}

	[Fact]
	public void CallAGuardianFor200Rubies()
	{
		Village();
		Run("click NavigationManager GuardianPopOpen");
		// The call takes 200 rubies (4000 to 3800) and raises exactly one of guardian_1 to 7 from
		// 0 to 1, found by summing the levels. Its row, the detail, the big guardian (gone once
		// the popup closes) and the guardianCall mission at 1 / 1 all follow.
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.True(Active("messageGuardian"));
		Run("click Pop_Guardian ClickCallButton");
		Assert.Equal("3800", Pref("SavedRuby"));
		int called = 0, sum = 0;
		for (int n = 1; n <= 7; n++)
		{
			int level = int.Parse(Pref("guardian_" + n));
			sum += level;
			if (level == 1) called = n;
		}
		Assert.Equal(1, sum);
		Assert.Equal("1", Get<GuardianListItem>("guardianList_" + called).nowLevelLabel.text);
		Assert.True(Active("detailGuardian"));
		Run("wait 1");
		Assert.NotNull(GameObject.FindWithTag("big_guardian"));
		Run("click NavigationManager GuardianPopClose");
		Assert.True(GameObject.FindWithTag("big_guardian") == null);
		Run("click NavigationManager MissionPopOpen");
		MissionItemList row = Get<MissionItemList>("missionList_guardianCall");
		Assert.Equal("1 / 1", row.missionCounter.text);
		Assert.True(row.bt_rewardOn.activeSelf);
	}

	[Fact]
	public void GuardianCallNeedsRubiesAndAGuardianBelowMax()
	{
		// 199 is one ruby short of 200, so the confirm message does not open.
		Village("SavedRuby", "199");
		Run("click NavigationManager GuardianPopOpen");
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.False(Active("messageGuardian"));
		// With 1 to 5 at max, the call goes to 6 or 7; with all seven at max, there is none.
		Village("guardian_1", "3", "guardian_2", "3", "guardian_3", "3", "guardian_4", "3", "guardian_5", "3");
		Run("click NavigationManager GuardianPopOpen");
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.True(Active("messageGuardian"));
		Run("click Pop_Guardian ClickCallButton");
		Assert.Equal(1, int.Parse(Pref("guardian_6")) + int.Parse(Pref("guardian_7")));
		Assert.True(Get<GuardianListItem>("guardianList_4").maxLevelInfo.activeSelf);
		// At level 3, guardian 4 shows max info and its value is 15.
		Assert.Equal(15, HeroInfoManager.Instance.guardianNowNum_4);
		Village("guardian_1", "3", "guardian_2", "3", "guardian_3", "3", "guardian_4", "3", "guardian_5", "3", "guardian_6", "3",
			"guardian_7", "3");
		Run("click NavigationManager GuardianPopOpen");
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.False(Active("messageGuardian"));
	}

	[Fact]
	public void ClaimAMissionReward()
	{
		// 50 spawns meet the spawn mission. Claiming pays 30 rubies (4000 to 4030), raises the
		// target to 100 and hides the button, leaving 50 / 100.
		Village("spawnNowAchiv", "50");
		Run("click NavigationManager MissionPopOpen");
		MissionItemList row = Get<MissionItemList>("missionList_spawn");
		Assert.True(row.bt_rewardOn.activeSelf);
		Assert.False(Get<MissionItemList>("missionList_evolution").bt_rewardOn.activeSelf);
		Run("click missionList_spawn GetAchiveReward");
		Assert.Equal("4030", Pref("SavedRuby"));
		Assert.Equal("100", Pref("spawnMaxAchiv"));
		Assert.False(row.bt_rewardOn.activeSelf);
		Assert.Equal("50 / 100", row.missionCounter.text);
	}

	[Fact]
	public void VillagePopupsOpenAndClose()
	{
		Village();
		// Each pair is the NavigationManager method stem and the popup it opens. dontTouchHeroes
		// is set while any of them is open, and escape closes the items popup like its close
		// button.
		foreach (string p in new[] { "Levelup:popUpLevelUp", "Items:popUpItems", "PowerUp:popUpPowerUp", "Guardian:popUpGuardian",
			"Mission:popUpMission", "HeroBook:popUpHeroBook", "Setting:popUpSetting" })
		{
			string[] v = p.Split(':');
			Run("click NavigationManager " + v[0] + "PopOpen");
			Assert.True(Active(v[1]));
			Assert.True(HeroInfoManager.Instance.dontTouchHeroes);
			Run("click NavigationManager " + v[0] + "PopClose");
			Assert.False(Active(v[1]));
			Assert.False(HeroInfoManager.Instance.dontTouchHeroes);
		}
		Run("click NavigationManager ItemsPopOpen");
		Run("key escape");
		Assert.False(Active("popUpItems"));
	}

	[Fact]
	public void TutorialShowsOnceAndSteps()
	{
		Village();
		// The tutorial shows 2 s after the Village loads. Step 1 swaps image 1 for image 2, and
		// step 2 closes it and stores TutorialVillage.
		Run("wait 2");
		Assert.True(Active("tutorialObject"));
		Run("click NavigationManager TutorialStep1");
		Assert.True(Active("tuto2Img"));
		Assert.False(Active("tuto1Img"));
		Run("click NavigationManager TutorialStep2");
		Assert.False(Active("tutorialObject"));
		Assert.Equal("1", Pref("TutorialVillage"));
	}
}
