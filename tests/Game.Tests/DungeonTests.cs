/*
 * Checks dungeon floors on a new save, entered from the Village's floor list. Stage finds
 * DungeonStageManager anew on each call. Floor progress, gold and the game-over state are polled
 * one second at a time up to a bound, and then checked against saved prefs and manager fields.
 */
using UnityEngine;
using Xunit;
using static Harness;

public class DungeonTests
{
	// A new save in the Village with the floor list open.
	static void ToFloorList()
	{
		Start();
		GoVillage();
		Run("click NavigationManager DungeonPopOpen");
	}

	static DungeonStageManager Stage() { return GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>(); }

	[Fact]
	public void FloorClearedPaysGoldWithTheBonusAndStartsTheNextFloor()
	{
		ToFloorList();
		// Both bonuses are set before entering, because the 650 gold expected for floor 1 assumes
		// them.
		HeroInfoManager.Instance.powerUpNowNum_Gold = 10;
		HeroInfoManager.Instance.guardianNowNum_4 = 20;
		int gold = CoinManager.Instance.Coins;
		Run("click dungeonList1 GoDungeon");
		Assert.Equal("Dungeon", Run("scene"));
		// Waits up to 90 seconds for the floor number to leave 1.
		for (int i = 0; i < 90 && Stage().floorNum == 1; i++) Run("wait 1");
		Assert.Equal(2, Stage().floorNum);
		Assert.Equal(gold + 650, CoinManager.Instance.Coins);
		Assert.Equal(650, Stage().sumGoldNum);
		Assert.Equal("1", Pref("ClearDungeonStage"));
		Assert.Equal(1, StageInfoManager.Instance.clearFloorNum);
		Assert.Equal("1", Pref("dungeonClearNowAchiv"));
		// One more second is needed before the next floor is back in the play state.
		Run("wait 1");
		Assert.Equal("play", Stage().dungeonCondition);
		Assert.Contains("text=\"2\"", Run("show floorNumLabel"));
		Assert.Contains("heroCountNumLabel active text=\"1\"", Run("show bottomUiObject"));
	}

	[Fact]
	public void OnlyFloorsUpToOnePastTheHighestClearedOpen()
	{
		ToFloorList();
		// With nothing cleared, floor 11 is locked and clicking it leaves the scene in the
		// Village.
		Assert.Contains("questionSprite active", Run("show dungeonList11"));
		Run("click dungeonList11 GoDungeon");
		Assert.Equal("Village", Run("scene"));

		StatController.instance.SetPrefs("ClearDungeonStage", 10);
		// Restart saves the prefs and relaunches, so the cleared count of 10 opens floor 11 while
		// floor 21 stays locked.
		Restart();
		GoVillage();
		Run("click NavigationManager DungeonPopOpen");
		Assert.Contains("slimeSprite active sprite=slime2", Run("show dungeonList11"));
		Assert.Contains("questionSprite active", Run("show dungeonList21"));
		Run("click dungeonList11 GoDungeon");
		Assert.Equal("Dungeon", Run("scene"));
		Assert.Equal(11, Stage().floorNum);
	}

	[Fact]
	public void TeamFallsGameOverAndBackToTheVillage()
	{
		ToFloorList();
		// The first hero gets energy 1 so the team falls quickly, and the loop waits up to 30
		// seconds for the stop state.
		HeroInfoManager.Instance.heroEnergyNum[0] = 1;
		Run("click dungeonList1 GoDungeon");
		for (int i = 0; i < 30 && Stage().dungeonCondition != "stop"; i++) Run("wait 1");
		Assert.StartsWith("gameOverPopup active", Run("show gameOverPopup"));
		Assert.Equal(0, GameObject.Find("HeroTeamManager").GetComponent<HeroTeamManager>().heroAmount);
		Assert.Equal("1", Pref("dungeonPlayNowAchiv"));
		// A lost run leaves the cleared floor count at 0.
		Assert.Equal("0", Pref("ClearDungeonStage"));
		Run("click DungeonStageManager GoVillage");
		Assert.Equal("Village", Run("scene"));
	}

	[Fact]
	public void ExitPopupAndSpeedUpWithAnAdRefill()
	{
		ToFloorList();
		StatController.instance.SetPrefs("speedUpNowNumSaved", 0);
		Run("click dungeonList1 GoDungeon");
		Run("wait 1");
		// With no charges, the first click opens the ad prompt. The refill brings the count to 3,
		// the next click spends one and doubles time, and leaving through the exit popup restores
		// it to 1.
		Run("click DungeonStageManager SpeedUpStart");
		Assert.StartsWith("adViewCheckPop active", Run("show adViewCheckPop"));
		Run("click DungeonStageManager ClickChageSpeedUp");
		Run("wait 0.1");
		Assert.Equal("3", Pref("speedUpNowNumSaved"));
		Run("click DungeonStageManager SpeedUpStart");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("2", Pref("speedUpNowNumSaved"));
		Run("click DungeonStageManager OpenExitPopUp");
		Assert.StartsWith("exitPopUp active", Run("show exitPopUp"));
		Run("click DungeonStageManager GoVillage");
		Assert.Equal("Village", Run("scene"));
		Assert.Equal(1f, Time.timeScale);
	}
}
