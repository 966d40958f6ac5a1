// Battle scene (jobs.md B.3): the god battle. The god monster and the rare heroes are prefabs (blank art, real scripts);
// god attack effects and heroes carry 2D boxes so the attacks reach the heroes.
using UnityEngine;

public static partial class SceneTable
{
	/// <summary>
	/// The stage manager's labels hang under its own object, while its popups, ad-view check and
	/// speed mark are root objects that start inactive.
	/// </summary>
	static partial void Battle()
	{
		GameObject stageObj = Obj("BattleStageManager");
		BattleStageManager stage = Add<BattleStageManager>(stageObj);
		stage.godLevelLabel = Label("godLevelLabel", stageObj);
		stage.goldLabel = Label("goldLabel", stageObj);
		stage.rubyLabel = Label("rubyLabel", stageObj);
		stage.stoneLabel = Label("stoneLabel", stageObj);
		stage.exitPopupObject = Obj("exitPopupObject", null, false);
		stage.adViewCheckPop = Obj("adViewCheckPop", null, false);
		stage.speedPlayMark = Obj("speedPlayMark", null, false);
		stage.bottomUiObject = Obj("bottomUiObject");
		stage.freeSpeedUpBt = Obj("freeSpeedUpBt", stage.bottomUiObject);
		// Only the free speed-up button starts shown; the paid one and its sprite start inactive.
		stage.paidSpeedUpBt = Obj("paidSpeedUpBt", stage.bottomUiObject, false);
		stage.speedUpBtSprite = Add<UISprite>(Obj("speedUpBtSprite", stage.freeSpeedUpBt));
		stage.speedUpBtSprite2 = Add<UISprite>(Obj("speedUpBtSprite2", stage.paidSpeedUpBt));
		stage.speedUpCountNowLabel = Label("speedUpCountNowLabel", stage.bottomUiObject);
		stage.gameOverPopup = Obj("gameOverPopup", null, false);
		// The clear popup's contents are inactive inside an already inactive popup, so both must
		// be switched on before the result shows. BattleClearPopup lives on the contents object,
		// and its labels are children of it.
		stage.gameOverPopupContents = Obj("gameOverPopupContents", stage.gameOverPopup, false);
		BattleClearPopup clear = Add<BattleClearPopup>(stage.gameOverPopupContents);
		clear.resultMonsterSprite = Add<UISprite>(Obj("resultMonsterSprite", clear.gameObject));
		clear.resultMent = Label("resultMent", clear.gameObject);
		clear.resultGetStone = Label("resultGetStone", clear.gameObject);
		clear.resultGetRuby = Label("resultGetRuby", clear.gameObject);

		Add<AdMobBanner>(Obj("AdmobManager"));
		Add<UnityAdsBattleManager>(Obj("UnityAdsBattleManager"));

		GodManager god = Add<GodManager>(Obj("GodManager"));
		god.godEnergySet = Obj("godEnergySet", null, false);
		god.godEnergyBar = Add<tk2dUIProgressBar>(Obj("godEnergyBar", god.godEnergySet));
		// The god's energy bar starts full at 1.
		god.godEnergyBar.Value = 1;
		GameObject mon = Prefab("godMonster");
		Add<Animator>(mon);
		Add<tk2dSprite>(mon);
		// The monster's damage numbers use a separate template prefab whose target type is "god".
		Add<GodBattleControl>(mon).damageNumLabel = DamageLabel("godDamageNum", "god");
		god.godMonsterObject = mon;
		god.godAttackEffect = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three attack effects named godAttackEffect1..3. Each is a trigger box, so it reports
			// overlaps with the heroes' boxes.
			god.godAttackEffect[i] = Prefab("godAttackEffect" + (i + 1));
			Add<BattleAttackGod>(god.godAttackEffect[i]);
			Add<BoxCollider2D>(god.godAttackEffect[i]).isTrigger = true;
		}

		// One character and one attack effect per rare-hero type (BattleHeroManager indexes them by type).
		BattleHeroManager heroes = Add<BattleHeroManager>(Obj("BattleHeroManager"));
		heroes.heroAmountNumLabel = Label("heroAmountNumLabel", heroes.gameObject);
		heroes.heroDamageEffect = Prefab("heroDamageEffect");
		// The count comes from the persistent HeroInfoManager built in BuildPersistent. With 5
		// types, rareHero1..5 are made with sprites nhero1..nhero5.
		int types = HeroInfoManager.Instance.rareHeroTypeAmount;
		heroes.rareHeroCharacter = new GameObject[types];
		heroes.rareHeroAttackEffect = new GameObject[types];
		for (int i = 0; i < types; i++)
		{
			GameObject h = heroes.rareHeroCharacter[i] = Prefab("rareHero" + (i + 1));
			Add<tk2dSprite>(h).SetSprite("nhero" + (i + 1));
			// heroIdNum is 1-based, while the arrays are 0-based: index 0 holds hero 1.
			Add<BattleHeroControl>(h).heroIdNum = i + 1;
			// The box is 0.6 wide and 2 high, the same size as the dungeon hero's box.
			Add<BoxCollider2D>(h).size = new Vector2(0.6f, 2f);
			GameObject e = heroes.rareHeroAttackEffect[i] = Prefab("rareHeroAttackEffect" + (i + 1));
			Add<tk2dSprite>(e);
			Add<BattleAttackHero>(e);
		}
	}

	// The damage number template: a text mesh that rises and goes away (DamageTextObject).
	static tk2dTextMesh DamageLabel(string name, string targetType)
	{
		// The text mesh is returned, not the object, because the fields that take this template
		// hold a tk2dTextMesh.
		GameObject go = Prefab(name);
		Add<DamageTextObject>(go).targetType = targetType;
		return Add<tk2dTextMesh>(go);
	}
}
