using UnityEngine;
using Xunit;

public class BattleTests
{
	// A new save owning rare hero 1 at the given level, god 1 at godLevel, in the Village with the god list open.
	static void ToGodList(int heroLevel, int godLevel)
	{
		Harness.Start();
		StatController.instance.SetPrefs("LevelRareHero1", heroLevel);
		StatController.instance.SetPrefs("godMonsterLevel1", godLevel);
		HeroInfoManager.Instance.HeroStatLoad();
		Harness.GoVillage();
		Harness.Run("click NavigationManager GodBattlePopOpen");
	}

	// Runs the battle until the result popup opens (at most 120 s).
	static string Fight()
	{
		for (int i = 0; i < 120 && !Harness.Run("show gameOverPopupContents").StartsWith("gameOverPopupContents active"); i++)
			Harness.Run("wait 1");
		return Harness.Run("show gameOverPopupContents");
	}

	static BattleStageManager Stage() { return GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>(); }

	[Fact]
	public void GodBattleWonPaysStonesRaisesTheLevelAndReturns()
	{
		ToGodList(1, 1);
		int gold = CoinManager.Instance.Coins, stones = CoinManager.Instance.Stones, rubys = CoinManager.Instance.Rubys;
		Assert.Contains("battleCostLabel active text=\"10000\"", Harness.Run("show battleList1"));
		Harness.Run("click battleList1 GoGodBattle");
		Assert.Equal("Battle", Harness.Run("scene"));
		Assert.Equal(gold - 10000, CoinManager.Instance.Coins);
		Assert.Contains("You Win!", Fight());
		Assert.Equal("win", Stage().battleResult);
		Assert.Equal(stones + 6, CoinManager.Instance.Stones);
		Assert.Equal(rubys, CoinManager.Instance.Rubys);
		Assert.Equal("2", Harness.Run("prefs godMonsterLevel1"));
		Assert.Equal("0", Harness.Run("prefs godMonsterClear1"));
		Assert.Equal("1", Harness.Run("prefs bossKillNowAchiv"));
		Harness.Run("wait 6");
		Assert.Equal("Village", Harness.Run("scene"));
	}

	[Fact]
	public void FirstWinAtLevel30PaysRubiesAndClearsThenOnlyTheSmallReward()
	{
		ToGodList(300, 30);
		int stones = CoinManager.Instance.Stones, rubys = CoinManager.Instance.Rubys;
		Harness.Run("click battleList1 GoGodBattle");
		Assert.Contains("resultGetRuby active text=\"100\"", Fight());
		Assert.Equal(stones + 35, CoinManager.Instance.Stones);
		Assert.Equal(rubys + 100, CoinManager.Instance.Rubys);
		Assert.Equal("30", Harness.Run("prefs godMonsterLevel1"));
		Assert.Equal("1", Harness.Run("prefs godMonsterClear1"));

		Harness.Run("wait 6");
		Harness.Run("click NavigationManager GodBattlePopOpen");
		Assert.Contains("battleCostLabel active text=\"1000\"", Harness.Run("show battleList1"));
		Harness.Run("click battleList1 GoGodBattle");
		stones = CoinManager.Instance.Stones;
		Assert.Contains("You Win!", Fight());
		Assert.Equal(stones + Stage().DefeatStonePoint, CoinManager.Instance.Stones);
		Assert.Equal(rubys + 100, CoinManager.Instance.Rubys);
	}

	[Fact]
	public void GodBattleLostKeepsTheLevel()
	{
		ToGodList(1, 1);
		int stones = CoinManager.Instance.Stones;
		Harness.Run("click battleList10 GoGodBattle");
		Assert.Contains("You Lost~", Fight());
		Assert.Equal("lose", Stage().battleResult);
		Assert.Equal(stones + Stage().DefeatStonePoint, CoinManager.Instance.Stones);
		Assert.InRange(Stage().DefeatStonePoint, 1, 3);
		Assert.Equal("1", Harness.Run("prefs godMonsterLevel10"));
		Assert.Contains("heroAmountNumLabel active text=\"0\"", Harness.Run("show BattleHeroManager"));
	}

	[Fact]
	public void SpeedUpSpendsAChargeAndLeaving()
	{
		ToGodList(1, 1);
		Harness.Run("click battleList1 GoGodBattle");
		Harness.Run("wait 1");
		Harness.Run("click BattleStageManager SpeedUpStart");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("2", Harness.Run("prefs speedUpNowNumSaved"));
		Harness.Run("click BattleStageManager SpeedUpStart");
		Assert.Equal("2", Harness.Run("prefs speedUpNowNumSaved"));
		Harness.Run("click BattleStageManager ExitBattleStage");
		Assert.Equal("Village", Harness.Run("scene"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheFirstWatchedAdRefillsChargesToThree()
	{
		ToGodList(1, 1);
		StatController.instance.SetPrefs("speedUpNowNumSaved", 0);
		Harness.Run("click battleList1 GoGodBattle");
		Harness.Run("wait 1");
		Harness.Run("key escape");
		Assert.StartsWith("exitPopupObject active", Harness.Run("show exitPopupObject"));
		Harness.Run("click BattleStageManager SpeedUpStart");
		Assert.StartsWith("adViewCheckPop active", Harness.Run("show adViewCheckPop"));
		Harness.Run("click BattleStageManager ClickChageSpeedUp");
		Harness.Run("wait 0.1");
		Assert.Equal("3", Harness.Run("prefs speedUpNowNumSaved"));
		Assert.Equal("3", Harness.Run("show speedUpCountNowLabel").Split('"')[1]);
		Assert.Equal(1f, Time.timeScale);
	}
}
