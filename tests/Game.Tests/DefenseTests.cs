/*
 * Checks the defense scene on a new save, entered from the Village. Swing polls until an enemy of
 * a tag stands within 0.4 of a hit box on x, clicks the matching attack action once, and reports
 * whether that enemy was destroyed.
 */
using UnityEngine;
using Xunit;
using static Harness;

public class DefenseTests
{
	static void ToDefense()
	{
		Start();
		GoVillage();
		Run("click NavigationManager GoDefecse");
		Assert.Equal("Defense", Run("scene"));
	}

	// Waits for an enemy of the tag to walk into the hit box, swings, and tells whether the swing killed it.
	static bool Swing(string tag, string box, string action)
	{
		float x = GameObject.Find(box).transform.position.x;
		// Up to 300 polls, 0.03 s apart, which is about 9 seconds of game time before giving up
		// with false.
		for (int i = 0; i < 300; i++)
		{
			foreach (GameObject e in GameObject.FindGameObjectsWithTag(tag))
				if (Mathf.Abs(e.transform.position.x - x) < 0.4f)
				{
					Run("click HeroDefenseManager " + action);
					// Unity's == reports a destroyed object as null, so this is true only when the
					// click killed the enemy.
					return e == null;
				}
			Run("wait 0.03");
		}
		return false;
	}

	[Fact]
	public void EachSwingKillsTheEnemyOnItsSide()
	{
		ToDefense();
		Assert.True(Swing("EnemyLeft", "AttackLeft", "AttackLeftAction"));
		Assert.NotNull(EngineHost.FindAny("enemyDestroyLeft(Clone)"));
		Assert.True(Swing("EnemyRight", "AttackRight", "AttackRightAction"));
		Assert.NotNull(EngineHost.FindAny("enemyDestroyRight(Clone)"));
		// An enemy in the left box survives a right-side swing.
		Assert.False(Swing("EnemyLeft", "AttackLeft", "AttackRightAction"));
	}

	[Fact]
	public void EnemyReachingTheHeroHurtsIt()
	{
		ToDefense();
		Assert.Null(EngineHost.FindAny("heroDamageEffect(Clone)"));
		// Doing nothing for 3 seconds is expected to let an enemy reach the hero.
		Run("wait 3");
		Assert.NotNull(EngineHost.FindAny("heroDamageEffect(Clone)"));
	}

	[Fact]
	public void GameOverAndBackToTheVillage()
	{
		ToDefense();
		Run("click DefenseStageManager GameOverOpen");
		Assert.StartsWith("gameOverPopup active", Run("show gameOverPopup"));
		Run("click DefenseStageManager GoVillage");
		Assert.Equal("Village", Run("scene"));
	}
}
