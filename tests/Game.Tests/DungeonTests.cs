using UnityEngine;
using Xunit;

public class DungeonTests
{
	// A new save in the Village with the floor list open.
	static void ToFloorList()
	{
		Harness.Start();
		Harness.GoVillage();
		Harness.Run("click NavigationManager DungeonPopOpen");
	}

	static DungeonStageManager Stage() { return GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>(); }

	[Fact]
	public void FloorClearedPaysGoldWithTheBonusAndStartsTheNextFloor()
	{
		ToFloorList();
		HeroInfoManager.Instance.powerUpNowNum_Gold = 10;
		HeroInfoManager.Instance.guardianNowNum_4 = 20;
		int gold = CoinManager.Instance.Coins;
		Harness.Run("click dungeonList1 GoDungeon");
		Assert.Equal("Dungeon", Harness.Run("scene"));
		for (int i = 0; i < 90 && Stage().floorNum == 1; i++) Harness.Run("wait 1");
		Assert.Equal(2, Stage().floorNum);
		Assert.Equal(gold + 650, CoinManager.Instance.Coins);
		Assert.Equal(650, Stage().sumGoldNum);
		Assert.Equal("1", Harness.Run("prefs ClearDungeonStage"));
		Assert.Equal(1, StageInfoManager.Instance.clearFloorNum);
		Assert.Equal("1", Harness.Run("prefs dungeonClearNowAchiv"));
		Harness.Run("wait 1");
		Assert.Equal("play", Stage().dungeonCondition);
		Assert.Contains("text=\"2\"", Harness.Run("show floorNumLabel"));
		Assert.Contains("heroCountNumLabel active text=\"1\"", Harness.Run("show bottomUiObject"));
	}

	[Fact]
	public void OnlyFloorsUpToOnePastTheHighestClearedOpen()
	{
		ToFloorList();
		Assert.Contains("questionSprite active", Harness.Run("show dungeonList11"));
		Harness.Run("click dungeonList11 GoDungeon");
		Assert.Equal("Village", Harness.Run("scene"));

		StatController.instance.SetPrefs("ClearDungeonStage", 10);
		Harness.Restart();
		Harness.GoVillage();
		Harness.Run("click NavigationManager DungeonPopOpen");
		Assert.Contains("slimeSprite active sprite=slime2", Harness.Run("show dungeonList11"));
		Assert.Contains("questionSprite active", Harness.Run("show dungeonList21"));
		Harness.Run("click dungeonList11 GoDungeon");
		Assert.Equal("Dungeon", Harness.Run("scene"));
		Assert.Equal(11, Stage().floorNum);
	}

	[Fact]
	public void TeamFallsGameOverAndBackToTheVillage()
	{
		ToFloorList();
		HeroInfoManager.Instance.heroEnergyNum[0] = 1;
		Harness.Run("click dungeonList1 GoDungeon");
		for (int i = 0; i < 30 && Stage().dungeonCondition != "stop"; i++) Harness.Run("wait 1");
		Assert.StartsWith("gameOverPopup active", Harness.Run("show gameOverPopup"));
		Assert.Equal(0, GameObject.Find("HeroTeamManager").GetComponent<HeroTeamManager>().heroAmount);
		Assert.Equal("1", Harness.Run("prefs dungeonPlayNowAchiv"));
		Assert.Equal("0", Harness.Run("prefs ClearDungeonStage"));
		Harness.Run("click DungeonStageManager GoVillage");
		Assert.Equal("Village", Harness.Run("scene"));
	}

	[Fact]
	public void ExitPopupAndSpeedUpWithAnAdRefill()
	{
		ToFloorList();
		StatController.instance.SetPrefs("speedUpNowNumSaved", 0);
		Harness.Run("click dungeonList1 GoDungeon");
		Harness.Run("wait 1");
		Harness.Run("click DungeonStageManager SpeedUpStart");
		Assert.StartsWith("adViewCheckPop active", Harness.Run("show adViewCheckPop"));
		Harness.Run("click DungeonStageManager ClickChageSpeedUp");
		Harness.Run("wait 0.1");
		Assert.Equal("3", Harness.Run("prefs speedUpNowNumSaved"));
		Harness.Run("click DungeonStageManager SpeedUpStart");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("2", Harness.Run("prefs speedUpNowNumSaved"));
		Harness.Run("click DungeonStageManager OpenExitPopUp");
		Assert.StartsWith("exitPopUp active", Harness.Run("show exitPopUp"));
		Harness.Run("click DungeonStageManager GoVillage");
		Assert.Equal("Village", Harness.Run("scene"));
		Assert.Equal(1f, Time.timeScale);
	}
}
