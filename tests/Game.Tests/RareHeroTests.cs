// Village rare-hero jobs (issue 8): summon for stones, shuffle and place the three town heroes, and the god-battle
// messages; with the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class RareHeroTests
{
	/// <summary>
	/// Builds key/value prefs that mark rare heroes 1 to count as owned at level 1. For example,
	/// Owned(2) gives LevelRareHero1, 1, LevelRareHero2, 1.
	/// </summary>
	static string[] Owned(int count)
	{
		return Enumerable.Range(1, count).SelectMany(n => new[] { "LevelRareHero" + n, "1" }).ToArray();
	}

	static string Town(string slot) { return Get<tk2dSprite>("townHero_" + slot).spriteName; }

	[Fact]
	public void SummonARareHeroForFiftyStones()
	{
		// No prefs are given, so the seeded 500 stones apply, and one summon at 50 leaves 450.
		Village();
		RareHeroManager rare = Get<RareHeroManager>("RareHeroManager");
		Run("click NavigationManager RareHeroPopOpen");
		Run("click RareHeroPopUp ClickSummonButton");
		Run("wait 0.3");
		Assert.Equal("450", Pref("SavedStone"));
		// Single finds the one hero among 1 to 30 whose level became 1, and fails if there are
		// none or several. The popup name, sprite, list row and zero-based rareHeroLevelNum[n - 1]
		// are all checked against that n.
		int n = Enumerable.Range(1, 30).Single(i => Pref("LevelRareHero" + i) == "1");
		Assert.True(Active("rareHeroSummonPop"));
		Assert.Equal(I2.Loc.ScriptLocalization.Get("RareHero/r_heroname" + n), Get<UILabel>("summonHeroNameLabel").text);
		Assert.Equal("nhero" + n, Get<UISprite>("summonHeroSprite").spriteName);
		Assert.Equal("1", Get<RareHeroListItem>("rareHeroList_" + n).nowLevelLabel.text);
		Assert.Equal(1, rare.activatedHeroAmount);
		Assert.Equal(new[] { n }, rare.activatedHeroCheck);
		Assert.Equal(1, HeroInfoManager.Instance.rareHeroLevelNum[n - 1]);
		Run("click RareHeroPopUp ResultPopUpClose");
		// Keeps summoning until activatedHeroAmount reaches 2. The first two owned heroes then
		// fill Center and Left in activatedHeroCheck order.
		while (rare.activatedHeroAmount < 2)
		{
			Run("click RareHeroPopUp ClickSummonButton");
			Run("wait 0.3");
			Run("click RareHeroPopUp ResultPopUpClose");
		}
		Assert.True(Active("townHero_Center") && Active("townHero_Left"));
		Assert.Equal("nhero" + rare.activatedHeroCheck[0], Town("Center"));
		Assert.Equal("nhero" + rare.activatedHeroCheck[1], Town("Left"));
	}

	[Fact]
	public void WithoutFiftyStonesTheLackMessageShowsAndNothingIsSpent()
	{
		// 49 is one short of 50. The lack message shows, no stone is taken, every rare hero stays
		// at level 0, and the message hides after 2.1 s.
		Village("SavedStone", "49");
		Run("click NavigationManager RareHeroPopOpen");
		Run("click RareHeroPopUp ClickSummonButton");
		Assert.True(Active("mentLackStone"));
		Assert.Equal("49", Pref("SavedStone"));
		Assert.DoesNotContain(Enumerable.Range(1, 30), i => Pref("LevelRareHero" + i) != "0");
		Run("wait 2.1");
		Assert.False(Active("mentLackStone"));
	}

	[Fact]
	public void ShuffleTheTownHeroes()
	{
		// With five owned, the shuffle writes three distinct heroes from 1 to 5 into
		// RandomRareHero1 to 3. These map to the Center, Left and Right town sprites in that
		// order, and the Left one also sets inGameHeroSprite_Left.
		Village(Owned(5));
		Run("click NavigationManager RareHeroPopOpen");
		Assert.True(Active("bt_shuffle_enable"));
		Run("click RareHeroPopUp ShuffleHeroSet");
		int[] slots = { int.Parse(Pref("RandomRareHero1")), int.Parse(Pref("RandomRareHero2")), int.Parse(Pref("RandomRareHero3")) };
		Assert.Equal(3, slots.Distinct().Count());
		Assert.All(slots, s => Assert.InRange(s, 1, 5));
		Assert.Equal("nhero" + slots[0], Town("Center"));
		Assert.Equal("nhero" + slots[1], Town("Left"));
		Assert.Equal("nhero" + slots[2], Town("Right"));
		Assert.Equal("nhero" + slots[1], Get<UISprite>("inGameHeroSprite_Left").spriteName);
		Assert.NotNull(GameObject.Find("summonEffect(Clone)"));
	}

	[Fact]
	public void FewerThanFourOwnedFillTheTownInOrderAndCannotShuffle()
	{
		// Owning only heroes 2 and 4, the town fills Center then Left in ascending order and hides
		// Right. The shuffle button is shown disabled.
		Village("LevelRareHero2", "1", "LevelRareHero4", "1");
		Assert.Equal("nhero2", Town("Center"));
		Assert.Equal("nhero4", Town("Left"));
		Assert.False(Active("townHero_Right"));
		Run("click NavigationManager RareHeroPopOpen");
		Assert.False(Active("bt_shuffle_enable"));
		Assert.True(Active("bt_shuffle_disable"));
	}

	[Fact]
	public void PlaceARareHeroInASlot()
	{
		// Heroes 1 to 5 are owned and 1, 2 and 3 are placed. Unplaced hero 5 gets the position
		// selector, and picking Left writes 5 into RandomRareHero2 and closes the detail.
		Village(Owned(5).Concat(new[] { "RandomRareHero1", "1", "RandomRareHero2", "2", "RandomRareHero3", "3" }).ToArray());
		Assert.Equal("nhero2", Town("Left"));
		Run("click NavigationManager RareHeroPopOpen");
		Run("click rareHeroList_5 OnClick");
		Assert.True(Active("rareHeroDetail"));
		Assert.True(Active("heroImg5"));
		Assert.Equal("1", Get<UILabel>("d_heroLevelLabel").text);
		Assert.True(Active("rareHeroPositionSelector"));
		Run("click positionLeft PositionSelection");
		Assert.Equal("5", Pref("RandomRareHero2"));
		Assert.Equal("nhero5", Town("Left"));
		Assert.Equal("nhero1", Town("Center"));
		Assert.Equal("nhero5", Get<UISprite>("inGameHeroSprite_Left").spriteName);
		Assert.False(Active("rareHeroDetail"));
	}

	[Fact]
	public void APlacedHeroHasNoSelectorAndAnUnownedOneNoDetail()
	{
		Village(Owned(5).Concat(new[] { "RandomRareHero1", "1", "RandomRareHero2", "2", "RandomRareHero3", "3" }).ToArray());
		Run("click NavigationManager RareHeroPopOpen");
		// Hero 6 is not owned, so its row opens no detail. Hero 1 is placed, so its detail has no
		// selector.
		Run("click rareHeroList_6 OnClick");
		Assert.False(Active("rareHeroDetail"));
		Run("click rareHeroList_1 OnClick");
		Assert.True(Active("rareHeroDetail"));
		Assert.False(Active("rareHeroPositionSelector"));
	}

	[Fact]
	public void AGodBattleWithoutGoldOrARareHeroShowsItsMessage()
	{
		// With 0 gold, the gold message shows first and hides after 2.1 s. With gold but no rare
		// hero, the no-hero message shows, nothing is spent and the scene stays Village.
		Village("SavedGold", "0");
		Run("click NavigationManager GodBattlePopOpen");
		Run("click battleList1 GoGodBattle");
		Assert.True(Active("mentLackGold"));
		Assert.False(Active("mentNoHero"));
		Run("wait 2.1");
		Assert.False(Active("mentLackGold"));
		Assert.Equal("Village", Run("scene"));

		Village();
		Run("click NavigationManager GodBattlePopOpen");
		Run("click battleList1 GoGodBattle");
		Assert.True(Active("mentNoHero"));
		Assert.Equal("200000", Pref("SavedGold"));
		Run("wait 0.5");
		Assert.Equal("Village", Run("scene"));
	}
}
