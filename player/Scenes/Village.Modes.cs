// Village scene, modes part: the dungeon floor list (70 rows, ten floors each) and the god monster list (10 rows).
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageModes()
	{
		GameObject dungeonList = Get("popUpDungeonList");
		// n runs 1, 11, 21 ... 691, which makes 70 rows. Each row's stage number is its first
		// floor: the row for floors 11 to 20 has dungeonStageNum 11.
		for (int n = 1; n <= 691; n += 10)
		{
			DungeonListItem row = Add<DungeonListItem>(Obj("dungeonList" + n, dungeonList));
			row.dungeonStageNum = n;
			// The slime and question sprites start hidden.
			row.slimeSprite = Add<UISprite>(Obj("slimeSprite", row.gameObject, false));
			row.questionSprite = Add<UISprite>(Obj("questionSprite", row.gameObject, false));
			row.floorNumLabel = Label("floorNumLabel", row.gameObject);
		}
		GameObject godList = Get("godBattlePopup");
		for (int n = 1; n <= 10; n++)
		{
			// Ten god rows, battleList1..10, with godListNum 1..10.
			BattleListItem row = Add<BattleListItem>(Obj("battleList" + n, godList));
			row.godListNum = n;
			row.godSprite = Add<UISprite>(Obj("godSprite", row.gameObject));
			row.godLevelNumLabel = Label("godLevelNumLabel", row.gameObject);
			row.battleCostLabel = Label("battleCostLabel", row.gameObject);
			row.playBtObject = Obj("playBtObject", row.gameObject);
		}
	}
}
