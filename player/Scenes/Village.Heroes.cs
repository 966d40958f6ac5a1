// Village scene, heroes part: HeroManager with one hero prefab per tier (blank art), HeroSpawnManager, the new-hero
// popup and the four walls of the hero field (issue 7). The auto-ruby reward prefab is made by the items part.
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageHeroes()
	{
		HeroManager heroes = Add<HeroManager>(Obj("HeroManager"));
		heroes.heroCountLabel = Label("heroCountLabel", heroes.gameObject);
		heroes.newHeroPopup = Obj("NewHeroPopUp", null, false);
		Add<NewHeroPopUp>(heroes.newHeroPopup);
		// Tiers 1..limitHeroLevel (30); a hero of tier n is tagged hero{n}.
		heroes.heroPrefab = new GameObject[30];
		for (int i = 0; i < 30; i++)
		{
			GameObject hero = Prefab("Hero" + (i + 1), "hero" + (i + 1));
			Add<HeroControl>(hero);
			Add<BoxCollider2D>(hero).size = new Vector2(0.4f, 0.4f);
			heroes.heroPrefab[i] = hero;
		}

		HeroSpawnManager spawn = Add<HeroSpawnManager>(Obj("HeroSpawnManager"));
		spawn.summonerSprite = Add<UISprite>(Obj("summonerSprite", spawn.gameObject));
		spawn.spawnNowAvailibleNumLabel = Label("spawnNowAvailibleNumLabel", spawn.gameObject);
		spawn.spawnMaxAvailibleNumLabel = Label("spawnMaxAvailibleNumLabel", spawn.gameObject);
		spawn.heroSpawnCountSlider = Add<UISlider>(Obj("heroSpawnCountSlider", spawn.gameObject));

		// Heroes are placed within x -2..2, y -1.5..1.5; the walls lie just outside and do not touch each other,
		// since a wall pushes whatever it touches.
		Wall("top", 0, 2.4f, 4.8f, 0.6f);
		Wall("bottom", 0, -2.4f, 4.8f, 0.6f);
		Wall("left", -2.8f, 0, 0.6f, 5.4f);
		Wall("right", 2.8f, 0, 0.6f, 5.4f);
	}

	static void Wall(string wallName, float x, float y, float w, float h)
	{
		GameObject wall = Obj("Wall_" + wallName);
		wall.transform.position = new Vector3(x, y, 0);
		Add<WallManager>(wall).wallName = wallName;
		BoxCollider2D box = Add<BoxCollider2D>(wall);
		box.size = new Vector2(w, h);
		box.isTrigger = true;
	}
}
