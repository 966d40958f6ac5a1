// PvpBattle scene: PvpBattleManager with 10 heroes a side (tags userhero1..10 / opphero1..10, seats 1-5 rare), the
// attack, damage and fire effects, the dragon, the result popup and UnityAdsPvpManager (jobs.md B.7).
using UnityEngine;

public static partial class SceneTable
{
	static partial void PvpBattle()
	{
		PvpBattleManager battle = Add<PvpBattleManager>(Obj("PvpBattleManager"));
		// Each name must be a public field of PvpBattleManager. GetField returns null for any
		// other name, and the SetValue call then throws.
		foreach (string n in ("playerNickLabel oppNickLabel playerRankingLabel oppRankingLabel userHeroAmountLabel oppHeroAmountLabel " +
			"goldLabel rubyLabel stoneLabel fireCountLabel fireCountLabel_used fireReduceLabel").Split(' '))
			typeof(PvpBattleManager).GetField(n).SetValue(battle, Label(n, battle.gameObject));

		// The heroes start hidden; the manager shows both teams at its Start.
		battle.myHeroObject = new GameObject[10];
		battle.opponentHeroObject = new GameObject[10];
		for (int i = 1; i <= 10; i++)
		{
			// Each hero's tag equals its name, so userhero3 can be looked up by the tag
			// "userhero3".
			GameObject u = battle.myHeroObject[i - 1] = Obj("userhero" + i, null, false, "userhero" + i);
			// Seats sit in two rows of five, 1.2 apart. Seat 1 is at x -6 and seat 5 at -1.2, both
			// at y 1.4; seat 6 starts the lower row again at x -6, y 0.1.
			u.transform.position = new Vector3(-6f + (i - 1) % 5 * 1.2f, i <= 5 ? 1.4f : 0.1f, 0f);
			Add<tk2dSprite>(u);
			PVPHeroControlUser user = Add<PVPHeroControlUser>(u);
			user.heroSeatNum = i;
			user.heroType = i <= 5 ? "rare" : "basic";
			(user.heroEnergybar = Add<tk2dUIProgressBar>(u)).Value = 1;

			GameObject o = battle.opponentHeroObject[i - 1] = Obj("opphero" + i, null, false, "opphero" + i);
			// The opponents mirror this layout from x 1.2 to 6.0.
			o.transform.position = new Vector3(1.2f + (i - 1) % 5 * 1.2f, i <= 5 ? 1.4f : 0.1f, 0f);
			Add<tk2dSprite>(o);
			PVPHeroControlOppenent opp = Add<PVPHeroControlOppenent>(o);
			opp.oppSeatNum = i;
			opp.oppType = i <= 5 ? "rare" : "basic";
			(opp.oppEnergybar = Add<tk2dUIProgressBar>(o)).Value = 1;
		}

		GameObject userEffect = battle.userAttackEffect = Prefab("userAttackEffect");
		Add<tk2dSprite>(userEffect);
		Add<PvpAttackUser>(userEffect);
		GameObject oppEffect = battle.oppAttackEffect = Prefab("oppAttackEffect");
		Add<tk2dSprite>(oppEffect);
		Add<PvpAttackOpp>(oppEffect);
		battle.damageEffect = PvpEffect("damageEffect");
		// Five fire effects, fireEffect1..5, share the short-lived effect setup.
		battle.fireEffect = new GameObject[5];
		for (int i = 0; i < 5; i++) battle.fireEffect[i] = PvpEffect("fireEffect" + (i + 1));
		battle.dragonobject = Prefab("dragonobject");
		Add<tk2dSpriteAnimator>(battle.dragonobject);
		Add<Dracarys>(battle.dragonobject);

		// The result popup starts inactive; its face image and labels are children of it.
		battle.resultPopup = Obj("resultPopup", null, false);
		PvpResultPop result = Add<PvpResultPop>(battle.resultPopup);
		result.resultFaceImage = Add<UISprite>(Obj("resultFaceImage", battle.resultPopup));
		result.winningTeamLabel = Label("winningTeamLabel", battle.resultPopup);
		result.pvpScoreLabel = Label("pvpScoreLabel", battle.resultPopup);
		result.resultTextLabel = Label("resultTextLabel", battle.resultPopup);

		Add<UnityAdsPvpManager>(Obj("UnityAdsPvpManager"));
	}

	// A short-lived effect prefab: EffectsInstantiate removes each copy after 0.6 s.
	static GameObject PvpEffect(string name)
	{
		// The Renderer is added alongside the effect script.
		GameObject go = Prefab(name);
		Add<Renderer>(go);
		Add<EffectsInstantiate>(go);
		return go;
	}
}
