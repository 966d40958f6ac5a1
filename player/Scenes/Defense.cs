// Defense scene (jobs.md B.5): the hero in the middle, enemies from both sides, the two hit boxes and the walls.
// EnemyManager spawns right enemies at x 7 and left ones at x -8.2; each walks 8 units toward the hero.
using UnityEngine;

public static partial class SceneTable
{
	static partial void Defense()
	{
		// The cover and game-over popups start inactive.
		DefenseStageManager stage = Add<DefenseStageManager>(Obj("DefenseStageManager"));
		stage.goldLabel = Label("goldLabel", stage.gameObject);
		stage.rubyLabel = Label("rubyLabel", stage.gameObject);
		stage.coverObject = Obj("coverObject", null, false);
		stage.gameOverPopup = Obj("gameOverPopup", null, false);

		EnemyManager enemies = Add<EnemyManager>(Obj("EnemyManager"));
		// Each side gets a single enemy template, tagged EnemyRight or EnemyLeft, with its side in
		// enemyType.
		enemies.defenseEnemyRightSet = new GameObject[] { Enemy("enemyRight", "EnemyRight", "right") };
		enemies.defenseEnemyLeftSet = new GameObject[] { Enemy("enemyLeft", "EnemyLeft", "left") };
		// The destroy effects carry the side they belong to in destroyType.
		GameObject r = Prefab("enemyDestroyRight"), l = Prefab("enemyDestroyLeft");
		Add<EnemyDestroyEffect>(r).destroyType = "right";
		Add<EnemyDestroyEffect>(l).destroyType = "left";
		enemies.enemyDestroyRight = new GameObject[] { r };
		enemies.enemyDestroyLeft = new GameObject[] { l };
		enemies.attackEffectRight = Prefab("attackEffectRight");
		enemies.attackEffectLeft = Prefab("attackEffectLeft");
		enemies.attackEffectAdd = Prefab("attackEffectAdd");

		HeroDefenseManager hero = Add<HeroDefenseManager>(Obj("HeroDefenseManager"));
		// The hero stands at x -0.6, y -0.2; the hit boxes share that y.
		hero.transform.position = new Vector3(-0.6f, -0.2f, 0);
		hero.heroSprite = Add<tk2dSprite>(Obj("heroSprite", hero.gameObject));
		hero.heroSprite.SetSprite("hero1");
		hero.attackLeftBt = Obj("attackLeftBt");
		hero.attackRightBt = Obj("attackRightBt");
		hero.heroDamageEffect = Prefab("heroDamageEffect");
		// Each hit box is 1.2 wide and centered 1.2 from the hero. The right one spans x 0..1.2
		// and the left one spans -2.4..-1.2, leaving a gap around the hero.
		HitBox<AttackRight>("AttackRight", 0.6f);
		HitBox<AttackLeft>("AttackLeft", -1.8f);

		string[] walls = { "top", "bottom", "left", "right" };
		// The four walls are trigger boxes of default size at y 4 and -4 and at x -12 and 11,
		// outside the enemies' spawn points at 7 and -8.2.
		float[] x = { 0, 0, -12, 11 }, y = { 4, -4, 0, 0 };
		for (int i = 0; i < 4; i++)
		{
			GameObject w = Obj("wall_" + walls[i]);
			w.transform.position = new Vector3(x[i], y[i], 0);
			Add<WallManager>(w).wallName = walls[i];
			Add<BoxCollider2D>(w).isTrigger = true;
		}
	}

	static GameObject Enemy(string name, string tag, string type)
	{
		GameObject go = Prefab(name, tag);
		Add<EnemyObjectControll>(go).enemyType = type;
		Add<BoxCollider2D>(go).size = new Vector2(0.6f, 0.8f);
		// Besides its box, each enemy carries a Rigidbody2D.
		Add<Rigidbody2D>(go);
		return go;
	}

	static void HitBox<T>(string name, float x) where T : Component
	{
		GameObject go = Obj(name);
		go.transform.position = new Vector3(x, -0.2f, 0);
		Add<T>(go);
		Add<BoxCollider2D>(go).size = new Vector2(1.2f, 1f);
		go.GetComponent<BoxCollider2D>().isTrigger = true;
	}
}
