// Village scene, rare-hero part: RareHeroManager with the three town heroes and the god-battle messages, and the
// RareHeroPopUp inside the core's rareHeroPopup: list rows (tag rarehero_list), detail view, position selectors and
// the summon result (issue 8).
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageRare()
	{
		NavigationManager nav = Get("NavigationManager").GetComponent<NavigationManager>();
		// The number of rare-hero types comes from the persistent HeroInfoManager, so this needs
		// it to exist.
		int types = HeroInfoManager.Instance.rareHeroTypeAmount;

		RareHeroManager rare = Add<RareHeroManager>(Obj("RareHeroManager"));
		rare.summonEffect = Prefab("summonEffect");
		rare.summonEffect2 = Prefab("summonEffect2");
		rare.townHero_Center = Add<tk2dSprite>(Obj("townHero_Center"));
		rare.townHero_Left = Add<tk2dSprite>(Obj("townHero_Left"));
		rare.townHero_Right = Add<tk2dSprite>(Obj("townHero_Right"));
		// Both warning texts sit inside the god-battle popup and start hidden.
		rare.mentLackGold = Label("mentLackGold", nav.godBattlePopup, "Not enough gold.").gameObject;
		rare.mentLackGold.SetActive(false);
		rare.mentNoHero = Label("mentNoHero", nav.godBattlePopup, "You need a rare hero.").gameObject;
		rare.mentNoHero.SetActive(false);

		RareHeroPopUp pop = Add<RareHeroPopUp>(Obj("RareHeroPopUp", nav.rareHeroPopup));
		// The popup reuses the navigation object's list, detail and summon views rather than
		// making new ones. Its new children are therefore added under those views.
		GameObject list = pop.rareHeroListView = nav.rareHeroList;
		GameObject detail = pop.rareHeroDetailView = nav.rareHeroDetail;
		GameObject result = pop.rareHeroResultView = nav.rareHeroSummonPop;
		pop.summonHeroSprite = Add<UISprite>(Obj("summonHeroSprite", result));
		pop.summonHeroNameLabel = Label("summonHeroNameLabel", result);
		pop.summonHeroInfoLabel = Label("summonHeroInfoLabel", result);
		// The stone warning sits in the rare-hero popup and starts hidden.
		pop.mentLackStone = Label("mentLackStone", nav.rareHeroPopup, "Not enough stones.").gameObject;
		pop.mentLackStone.SetActive(false);
		pop.bt_shuffle_enable = Obj("bt_shuffle_enable", list);
		pop.bt_shuffle_disable = Obj("bt_shuffle_disable", list);
		pop.inGameHeroSprite_Center = Add<UISprite>(Obj("inGameHeroSprite_Center", list));
		pop.inGameHeroSprite_Left = Add<UISprite>(Obj("inGameHeroSprite_Left", list));
		pop.inGameHeroSprite_Right = Add<UISprite>(Obj("inGameHeroSprite_Right", list));
		for (int i = 1; i <= types; i++)
		{
			// Rows are numbered 1..types and tagged rarehero_list. Each has its own sprite, name
			// label and level label.
			RareHeroListItem row = Add<RareHeroListItem>(Obj("rareHeroList_" + i, list, true, "rarehero_list"));
			row.rareHeroListNum = i;
			row.rareHeroSprite = Add<UISprite>(Obj("rareHeroSprite", row.gameObject));
			row.rareHeroNameLabel = Label("rareHeroNameLabel", row.gameObject);
			row.nowLevelLabel = Label("nowLevelLabel", row.gameObject);
		}

		pop.heroImgSet = new UISprite[types];
		for (int i = 0; i < types; i++)
		{
			// One hidden image per type, with sprite names nhero1, nhero2 and so on. These are the
			// same names the battle scene gives its rare-hero sprites.
			pop.heroImgSet[i] = Add<UISprite>(Obj("heroImg" + (i + 1), detail, false));
			pop.heroImgSet[i].spriteName = "nhero" + (i + 1);
		}
		pop.d_heroLevelLabel = Label("d_heroLevelLabel", detail);
		pop.d_heroAttackLabel = Label("d_heroAttackLabel", detail);
		pop.d_heroEnergyLabel = Label("d_heroEnergyLabel", detail);
		pop.d_heroSpeedLabel = Label("d_heroSpeedLabel", detail);
		pop.d_heroNameLabel = Label("d_heroNameLabel", detail);
		pop.d_heroInfoLabel = Label("d_heroInfoLabel", detail);
		// selectedPosNum follows the screen: 1 left, 2 center, 3 right.
		pop.rareHeroPositionSelector = Obj("rareHeroPositionSelector", detail, false);
		string[] pos = { "Left", "Center", "Right" };
		for (int i = 0; i < 3; i++)
			Add<RareHeroPositionSelector>(Obj("position" + pos[i], pop.rareHeroPositionSelector)).selectedPosNum = i + 1;
	}
}
