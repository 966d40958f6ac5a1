// Dungeon scene (jobs.md B.4): the floor run. Slime and team heroes are prefabs (blank art, real scripts); slime
// attack effects and heroes carry 2D boxes so the attacks reach the heroes.
using UnityEngine;

public static partial class SceneTable
{
	static partial void Dungeon()
	{
		// The stage labels are children of the manager. The popups, speed mark and cover start
		// inactive.
		GameObject stageObj = Obj("DungeonStageManager");
		DungeonStageManager stage = Add<DungeonStageManager>(stageObj);
		stage.floorNumLabel = Label("floorNumLabel", stageObj);
		stage.goldLabel = Label("goldLabel", stageObj);
		stage.rubyLabel = Label("rubyLabel", stageObj);
		stage.stoneLabel = Label("stoneLabel", stageObj);
		stage.coverObject = Obj("coverObject", null, false);
		// The popup's floor label sits inside the inactive cover, so it shows only while the cover
		// is shown.
		stage.popFloorNumLabel = Label("popFloorNumLabel", stage.coverObject);
		stage.gameOverPopup = Obj("gameOverPopup", null, false);
		stage.exitPopUp = Obj("exitPopUp", null, false);
		stage.adViewCheckPop = Obj("adViewCheckPop", null, false);
		stage.speedPlayMark = Obj("speedPlayMark", null, false);
		stage.bottomUiObject = Obj("bottomUiObject");
		stage.freeSpeedUpBt = Obj("freeSpeedUpBt", stage.bottomUiObject);
		// Only the free speed-up button starts shown; the paid one starts inactive.
		stage.paidSpeedUpBt = Obj("paidSpeedUpBt", stage.bottomUiObject, false);
		stage.speedUpBtSprite = Add<UISprite>(Obj("speedUpBtSprite", stage.freeSpeedUpBt));
		stage.speedUpBtSprite2 = Add<UISprite>(Obj("speedUpBtSprite2", stage.paidSpeedUpBt));
		stage.speedUpCountNowLabel = Label("speedUpCountNowLabel", stage.bottomUiObject);
		stage.heroCountNumLabel = Label("heroCountNumLabel", stage.bottomUiObject);
		stage.addGoldNumLabel = Label("addGoldNumLabel", stage.bottomUiObject);

		Add<AdMobBanner>(Obj("AdmobManager"));
		Add<UnityAdsManager>(Obj("UnityAdsManager"));

		SlimeManager slime = Add<SlimeManager>(Obj("SlimeManager"));
		GameObject s = slime.slimeObject = Prefab("slime");
		Add<tk2dSprite>(s);
		// The slime's damage numbers use a template whose target type is "slime".
		Add<EnemyControl>(s).damageNumLabel = DamageLabel("slimeDamageNum", "slime");
		slime.slimeAttackEffect = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three attack effects named slimeAttackEffect1..3. Each is a trigger box, so it
			// reports overlaps with the hero's box.
			slime.slimeAttackEffect[i] = Prefab("slimeAttackEffect" + (i + 1));
			Add<AttackEffectRival>(slime.slimeAttackEffect[i]);
			Add<BoxCollider2D>(slime.slimeAttackEffect[i]).isTrigger = true;
		}
		slime.damageEffect = Prefab("damageEffect");

		HeroTeamManager team = Add<HeroTeamManager>(Obj("HeroTeamManager"));
		// One hero template serves the whole team. Its 0.6 by 2 box is what the slime effects hit.
		GameObject h = team.heroObject = Prefab("dungeonHero");
		Add<tk2dSprite>(h);
		Add<DungeonHeroControl>(h);
		Add<BoxCollider2D>(h).size = new Vector2(0.6f, 2f);
		// AttackEffect goes on the hero attack effect prefab, which is assigned in the same
		// expression.
		Add<AttackEffect>(team.heroAttackEffect = Prefab("heroAttackEffect"));
		team.heroDamageEffect = Prefab("heroDamageEffect");
	}
}
