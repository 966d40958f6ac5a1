// Village hero jobs (issues 7, 16): summon, auto-evolution and the new-hero popup, evolution by drag, auto-spawn, auto-ruby, the hero-count label,
// and the village heroes wandering inside the walls; with the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class HeroTests
{
	/// <summary>
	/// Seeds the prefs as an earlier save, relaunches, enters the Village and returns the scene's
	/// HeroManager.
	/// </summary>
	static HeroManager Village(params string[] prefs) { Harness.Village(prefs); return Get<HeroManager>("HeroManager"); }
	/// <summary>
	/// Counts the heroes of a tier by tag; for example, tier 3 looks up "hero3".
	/// </summary>
	static int Heroes(int tier) { return GameObject.FindGameObjectsWithTag("hero" + tier).Length; }
	/// <summary>
	/// The label holds the number of summons left in the bank.
	/// </summary>
	static string SpawnBank() { return GameObject.Find("spawnNowAvailibleNumLabel").GetComponent<UILabel>().text; }

	[Fact]
	public void SummonAHero()
	{
		HeroManager heroes = Village();
		// A new save starts with 2 tier-1 heroes, a 2/10 label and 5 summons. One summon gives 3
		// heroes, LevelHero1 of 3, 4 summons and a spawn achievement count of 1.
		Assert.Equal(2, Heroes(1));
		Assert.Equal("2/10", heroes.heroCountLabel.text);
		Assert.Equal("5", SpawnBank());
		Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal(3, Heroes(1));
		Assert.Equal("3", Pref("LevelHero1"));
		Assert.Equal("3/10", heroes.heroCountLabel.text);
		Assert.Equal("4", SpawnBank());
		Assert.Equal("1", Pref("spawnNowAchiv"));
	}

	[Fact]
	public void SavedHeroesArePlacedByTier()
	{
		// LevelHero<tier> is the count per tier, and a ClearHeroLevel of 3 is expected to give a
		// limit of 30.
		HeroManager heroes = Village("LevelHero1", "1", "LevelHero3", "2", "ClearHeroLevel", "3");
		Assert.Equal(1, Heroes(1));
		Assert.Equal(2, Heroes(3));
		Assert.Equal(3, heroes.heroAmountNow);
		Assert.Equal(30, heroes.limitHeroNum);
	}

	[Fact]
	public void AtTheCapTheHeroFullNoticeShowsInstead()
	{
		// At 10 of 10, the summon shows the full notice and leaves the bank and the achievement
		// untouched.
		Village("LevelHero1", "10");
		Run("click HeroSpawnManager HeroSpawnAction");
		Assert.True(GameObject.Find("fullHeroMentLabel") != null);
		Assert.Equal("10", Pref("LevelHero1"));
		Assert.Equal("5", SpawnBank());
		Assert.Equal("0", Pref("spawnNowAchiv"));
	}

	[Fact]
	public void AnEmptyBankSummonsNothingUntilTheCooldownRefillsIt()
	{
		// With an empty bank the click adds nothing. The 5-second cooldown then refills exactly
		// one summon, which the next click uses up.
		Village("spawnNowNumSaved", "0");
		Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal("2", Pref("LevelHero1"));
		Assert.Equal("0", Pref("spawnNowAchiv"));
		Run("wait 5");
		Assert.Equal("1", SpawnBank());
		Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal("3", Pref("LevelHero1"));
		Assert.Equal("0", SpawnBank());
	}

	[Fact]
	public void AutoEvolutionMakesANewHeroAndOpensThePopup()
	{
		// Both the activation pref and the item pref are set. Within 10 seconds the two tier-1
		// heroes merge into one tier-2 hero, ClearHeroLevel rises to 2 and the popup opens for the
		// new tier.
		HeroManager heroes = Village("itemActivation_autoevolution", "1", "item_autoevolution", "1");
		Run("wait 10");
		Assert.Equal(0, Heroes(1));
		Assert.Equal(1, Heroes(2));
		Assert.Equal("0", Pref("LevelHero1"));
		Assert.Equal("1", Pref("LevelHero2"));
		Assert.Equal("2", Pref("ClearHeroLevel"));
		Assert.Equal("1", Pref("UpgradeLevelHero2"));
		Assert.Equal(2, HeroInfoManager.Instance.heroesGetNum);
		Assert.Equal("1", Pref("evolutionNowAchiv"));
		Assert.Equal("1/10", heroes.heroCountLabel.text);
		Assert.True(Active("NewHeroPopUp"));
		// Any popup opening closes it.
		Run("click NavigationManager ItemsPopOpen");
		Assert.False(Active("NewHeroPopUp"));
	}

	[Fact]
	public void EvolutionKeepsAnOddHeroAndAKnownTierOpensNoPopup()
	{
		// Three tier-1 heroes merge one pair and keep the third. ClearHeroLevel was already 3, so
		// tier 2 is known and no popup opens.
		HeroManager heroes = Village("itemActivation_autoevolution", "1", "item_autoevolution", "1", "LevelHero1", "3",
			"ClearHeroLevel", "3");
		Run("wait 10");
		Assert.Equal(1, Heroes(1));
		Assert.Equal(1, Heroes(2));
		Assert.Equal("1", Pref("LevelHero1"));
		Assert.Equal("1", Pref("LevelHero2"));
		Assert.Equal("3", Pref("ClearHeroLevel"));
		Assert.Equal(2, heroes.heroAmountNow);
		Assert.False(Active("NewHeroPopUp"));
	}

	[Fact]
	public void DragAHeroOntoAnotherOfItsTierToEvolveThem()
	{
		Village();
		// While the items popup is open, dragging merges nothing. After it closes, the same drag
		// evolves the pair.
		Run("click NavigationManager ItemsPopOpen");
		Run("drag Hero1(Clone) Hero1(Clone)");
		Assert.Equal(2, Heroes(1));
		Assert.Equal("2", Pref("LevelHero1"));
		Run("click NavigationManager ItemsPopClose");
		Run("drag Hero1(Clone) Hero1(Clone)");
		Assert.Equal(0, Heroes(1));
		Assert.Equal(1, Heroes(2));
		Assert.Equal("0", Pref("LevelHero1"));
		Assert.Equal("1", Pref("LevelHero2"));
		Assert.Equal("2", Pref("ClearHeroLevel"));
		Assert.True(Active("NewHeroPopUp"));
		Assert.Equal("1", Pref("evolutionNowAchiv"));
	}

	// Another tier's hero is no target; a third hero of the tier stays counted; the last tier opens the final popup.
	[Fact]
	public void ADragMergesOnlyAPairBelowTheLastTier()
	{
		HeroManager heroes = Village("LevelHero1", "3", "LevelHero2", "1", "LevelHero30", "2", "ClearHeroLevel", "30");
		// Set before the heroes are placed by hand, so the position checks below see them where
		// they were put.
		HeroInfoManager.Instance.moveCheck = "off";
		Run("wait 1.5");
		GameObject[] tier1 = GameObject.FindGameObjectsWithTag("hero1");
		// The three tier-1 heroes sit at x -1, 0 and 1, and the tier-2 hero sits at (0, 1).
		for (int i = 0; i < 3; i++) tier1[i].transform.position = new Vector3(i - 1, 0, 0);
		GameObject.Find("Hero2(Clone)").transform.position = new Vector3(0, 1, 0);
		Run("drag Hero1(Clone) Hero2(Clone)");
		// After a drag onto the tier-2 hero, the first tier-1 hero is expected at (0, 1) and all
		// three tier-1 heroes remain.
		Assert.Equal((0f, 1f), (tier1[0].transform.position.x, tier1[0].transform.position.y));
		Assert.Equal(3, Heroes(1));
		Run("drag Hero1(Clone) Hero1(Clone)");
		// One merge turns the counts 3, 1 into 1, 2, and the total drops from 6 to 5.
		Assert.Equal("1", Pref("LevelHero1"));
		Assert.Equal("2", Pref("LevelHero2"));
		Assert.Equal(5, heroes.heroAmountNow);
		// Tier 30 is the last: the drag opens the final popup and both heroes stay.
		Run("drag Hero30(Clone) Hero30(Clone)");
		Assert.True(Active("popUpFinalHero"));
		Assert.Equal(2, Heroes(30));
		Assert.Equal("2", Pref("LevelHero30"));
	}

	[Fact]
	public void ABlockedTierIsSkippedAndTheToggleStopsEvolution()
	{
		// DontEvoHero1 blocks tier 1, so only the tier-2 pair evolves, into tier 3. After the
		// toggle saves 0, unblocking tier 1 still merges nothing.
		Village("itemActivation_autoevolution", "1", "item_autoevolution", "1", "LevelHero2", "2", "ClearHeroLevel", "2",
			"DontEvoHero1", "1");
		Run("wait 10");
		Assert.Equal("2", Pref("LevelHero1"));
		Assert.Equal("1", Pref("LevelHero3"));
		Assert.Equal("3", Pref("ClearHeroLevel"));
		Run("click ItemUpgradeManager AutoEvolutionOnOff");
		Assert.Equal("0", Pref("itemOnOff_autoevolution"));
		StatController.instance.SetPrefs("DontEvoHero1", 0);
		Run("wait 10");
		Assert.Equal("2", Pref("LevelHero1"));
	}

	[Fact]
	public void AutoSpawnAddsHeroesUntilSwitchedOff()
	{
		// Auto-spawn adds one hero in 10 seconds, taking the count from 2 to 3, without counting
		// toward the spawn achievement. Switching it off stops further spawns.
		Village("itemActivation_autospawn", "1", "item_autospawn", "1");
		Run("wait 10");
		Assert.Equal("3", Pref("LevelHero1"));
		Assert.Equal(3, Heroes(1));
		Assert.Equal("0", Pref("spawnNowAchiv"));
		Run("click ItemUpgradeManager AutoSpawnOnOff");
		Assert.Equal("0", Pref("itemOnOff_autospawn"));
		Run("wait 10");
		Assert.Equal("3", Pref("LevelHero1"));
	}

	[Fact]
	public void AutoSpawnStopsAtTheCap()
	{
		// Auto-spawn adds nothing at the cap of 10.
		Village("itemActivation_autospawn", "1", "item_autospawn", "1", "LevelHero1", "10");
		Run("wait 10");
		Assert.Equal("10", Pref("LevelHero1"));
	}

	[Fact]
	public void TheAutoRubyRewardGivesRubiesAndAStone()
	{
		Village("itemActivation_autoruby", "1", "item_autoruby", "1");
		// After 30 seconds a reward object is expected to appear. Tapping it leaves 4003 or 4004
		// rubies and 501 stones, and removes every reward_ruby object.
		Run("wait 30");
		Run("tap autoRubyReward(Clone)");
		Run("wait 1");
		int rubies = int.Parse(Pref("SavedRuby"));
		Assert.InRange(rubies, 4003, 4004);
		Assert.Equal("501", Pref("SavedStone"));
		Assert.Null(GameObject.FindWithTag("reward_ruby"));
	}

	[Fact]
	public void TheCountLabelFollowsAnAmountPurchase()
	{
		HeroManager heroes = Village();
		Run("click NavigationManager ItemsPopOpen");
		// The amount purchase raises the hero limit from 10 to 12, and the label follows.
		Run("click itemList_amount PurchseItem");
		Assert.Equal(12, heroes.heroAmountMax);
		Assert.Equal("2/12", heroes.heroCountLabel.text);
	}

	[Fact]
	public void HeroesWanderOnlyWhileMoveIsOnAndWallsPushThemBack()
	{
		Village();
		GameObject[] heroes = GameObject.FindGameObjectsWithTag("hero1");
		Vector3[] before = heroes.Select(h => h.transform.position).ToArray();
		Run("wait 5");
		// Position arrays are compared element by element. The later snapshot is taken 2 seconds
		// after the switch, so only motion after it counts.
		Assert.NotEqual(before, heroes.Select(h => h.transform.position).ToArray());
		Run("click MoveManager MoveOnOff");
		Run("wait 2");
		before = heroes.Select(h => h.transform.position).ToArray();
		Run("wait 5");
		Assert.Equal(before, heroes.Select(h => h.transform.position).ToArray());
		// A hero touching the right wall is pushed back inside.
		heroes[0].transform.position = new Vector3(2.6f, 0, 0);
		Run("wait 1");
		// From x 2.6, one second is expected to bring the hero back to between 1.8 and 2.3.
		Assert.InRange(heroes[0].transform.position.x, 1.8f, 2.3f);
		Assert.Equal(new Vector3(0, 2.4f, 0), GameObject.Find("Wall_top").transform.position);
		Assert.Equal(new Vector3(-2.8f, 0, 0), GameObject.Find("Wall_left").transform.position);
	}

	[Fact]
	public void SpentSummonsStayGoneAfterARestart()
	{
		Village();
		Run("click HeroSpawnManager HeroSpawnAction");
		Run("click HeroSpawnManager HeroSpawnAction");
		// Two summons take the bank from 5 to 3. That value is saved, so the relaunched Village
		// shows 3.
		Assert.Equal("3", Pref("spawnNowNumSaved"));
		Restart();
		GoVillage();
		Assert.Equal("3", SpawnBank());
	}
}
