/*
 * Drives god battles through the harness on a new save. ToGodList writes hero and god levels as
 * prefs after boot, reloads hero stats, then opens the Village's god list. Each test clicks a
 * battle entry, runs Fight to the result popup, and compares CoinManager totals and prefs read
 * with the "prefs" command against values taken before the battle. Stage looks up
 * BattleStageManager by name on each call, so it only works while the Battle scene is loaded.
 */
using UnityEngine;
using Xunit;
using static Harness;

public class BattleTests
{
	// A new save owning rare hero 1 at the given level, god 1 at godLevel, in the Village with the god list open.
	static void ToGodList(int heroLevel, int godLevel)
	{
		Start();
		StatController.instance.SetPrefs("LevelRareHero1", heroLevel);
		StatController.instance.SetPrefs("godMonsterLevel1", godLevel);
		// Start has already booted, so the hero stats are reloaded here to pick up the rare hero
		// level just written.
		HeroInfoManager.Instance.HeroStatLoad();
		GoVillage();
		Run("click NavigationManager GodBattlePopOpen");
	}

	// Runs the battle until the result popup opens (at most 120 s).
	static string Fight()
	{
		// Polls at most 120 times and waits one second after each miss. The check is on the prefix
		// because the show reply begins with the object's name and its state, followed by the
		// labels beneath it.
		for (int i = 0; i < 120 && !Run("show gameOverPopupContents").StartsWith("gameOverPopupContents active"); i++)
			Run("wait 1");
		return Run("show gameOverPopupContents");
	}

	static BattleStageManager Stage() { return GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>(); }

	[Fact]
	public void GodBattleWonPaysStonesRaisesTheLevelAndReturns()
	{
		ToGodList(1, 1);
		// Balances are captured before entering, so every later assert checks a change from these
		// values.
		int gold = CoinManager.Instance.Coins, stones = CoinManager.Instance.Stones, rubys = CoinManager.Instance.Rubys;
		Assert.Contains("battleCostLabel active text=\"10000\"", Run("show battleList1"));
		Run("click battleList1 GoGodBattle");
		Assert.Equal("Battle", Run("scene"));
		// The 10000 fee is already gone once the scene is Battle, before any fighting.
		Assert.Equal(gold - 10000, CoinManager.Instance.Coins);
		Assert.Contains("You Win!", Fight());
		Assert.Equal("win", Stage().battleResult);
		// A level-1 win is expected to pay 6 stones and no rubies, raise the god level to 2 and
		// leave the clear flag at 0.
		Assert.Equal(stones + 6, CoinManager.Instance.Stones);
		Assert.Equal(rubys, CoinManager.Instance.Rubys);
		Assert.Equal("2", Pref("godMonsterLevel1"));
		Assert.Equal("0", Pref("godMonsterClear1"));
		Assert.Equal("1", Pref("bossKillNowAchiv"));
		// No click follows, so the return to the Village is expected to happen on its own within
		// these 6 seconds.
		Run("wait 6");
		Assert.Equal("Village", Run("scene"));
	}

	[Fact]
	public void FirstWinAtLevel30PaysRubiesAndClearsThenOnlyTheSmallReward()
	{
		ToGodList(300, 30);
		int stones = CoinManager.Instance.Stones, rubys = CoinManager.Instance.Rubys;
		Run("click battleList1 GoGodBattle");
		// The first win at level 30 is expected to pay 100 rubies and 35 stones, keep the level at
		// 30 and set the clear flag.
		Assert.Contains("resultGetRuby active text=\"100\"", Fight());
		Assert.Equal(stones + 35, CoinManager.Instance.Stones);
		Assert.Equal(rubys + 100, CoinManager.Instance.Rubys);
		Assert.Equal("30", Pref("godMonsterLevel1"));
		Assert.Equal("1", Pref("godMonsterClear1"));

		Run("wait 6");
		Run("click NavigationManager GodBattlePopOpen");
		// Once cleared, the same entry costs 1000 instead of 10000.
		Assert.Contains("battleCostLabel active text=\"1000\"", Run("show battleList1"));
		Run("click battleList1 GoGodBattle");
		stones = CoinManager.Instance.Stones;
		Assert.Contains("You Win!", Fight());
		// A repeat win pays only DefeatStonePoint stones, and rubies stay at the +100 from the
		// first win.
		Assert.Equal(stones + Stage().DefeatStonePoint, CoinManager.Instance.Stones);
		Assert.Equal(rubys + 100, CoinManager.Instance.Rubys);
	}

	[Fact]
	public void GodBattleLostKeepsTheLevel()
	{
		ToGodList(1, 1);
		int stones = CoinManager.Instance.Stones;
		// Entry 10 with a level-1 rare hero is the losing case.
		Run("click battleList10 GoGodBattle");
		Assert.Contains("You Lost~", Fight());
		Assert.Equal("lose", Stage().battleResult);
		Assert.Equal(stones + Stage().DefeatStonePoint, CoinManager.Instance.Stones);
		// A loss pays 1 to 3 stones, keeps god 10 at level 1 and shows no heroes left.
		Assert.InRange(Stage().DefeatStonePoint, 1, 3);
		Assert.Equal("1", Pref("godMonsterLevel10"));
		Assert.Contains("heroAmountNumLabel active text=\"0\"", Run("show BattleHeroManager"));
	}

	[Fact]
	public void SpeedUpSpendsAChargeAndLeaving()
	{
		ToGodList(1, 1);
		Run("click battleList1 GoGodBattle");
		Run("wait 1");
		Run("click BattleStageManager SpeedUpStart");
		// The first click doubles time and spends one charge. The second click leaves the saved
		// count at 2.
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("2", Pref("speedUpNowNumSaved"));
		Run("click BattleStageManager SpeedUpStart");
		Assert.Equal("2", Pref("speedUpNowNumSaved"));
		Run("click BattleStageManager ExitBattleStage");
		Assert.Equal("Village", Run("scene"));
		// Leaving the battle puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheFirstWatchedAdRefillsChargesToThree()
	{
		ToGodList(1, 1);
		// With no charges left, SpeedUpStart has to go through the ad prompt.
		StatController.instance.SetPrefs("speedUpNowNumSaved", 0);
		Run("click battleList1 GoGodBattle");
		Run("wait 1");
		// Escape opens the exit popup, and the speed-up button still reaches the ad prompt while
		// it is open.
		Run("key escape");
		Assert.StartsWith("exitPopupObject active", Run("show exitPopupObject"));
		Run("click BattleStageManager SpeedUpStart");
		Assert.StartsWith("adViewCheckPop active", Run("show adViewCheckPop"));
		Run("click BattleStageManager ClickChageSpeedUp");
		// The short wait lets the refill land. The time scale stays at 1 because a refill does not
		// start a speed-up.
		Run("wait 0.1");
		Assert.Equal("3", Pref("speedUpNowNumSaved"));
		// A reply such as speedUpCountNowLabel active text="3" splits on quotes into three parts,
		// and index 1 is "3".
		Assert.Equal("3", Run("show speedUpCountNowLabel").Split('"')[1]);
		Assert.Equal(1f, Time.timeScale);
	}
}
