// Pvp scene, the lounge: PvpManager with its 10 seats, the rare and basic member lists, the ranking popup with 50 rows,
// and PvpServerManager (jobs.md B.6, B.10).
using UnityEngine;

public static partial class SceneTable
{
	static partial void Pvp()
	{
		PvpManager pvp = Add<PvpManager>(Obj("PvpManager"));
		Add<PvpServerManager>(Obj("PvpServerManager"));
		pvp.arrowObject = Prefab("arrow", "arrow");
		foreach (string n in "nickNameLabel myRankingLabel myPvpScoreLabel pvpTicketLabel goldLabel rubyLabel stoneLabel".Split(' '))
			typeof(PvpManager).GetField(n).SetValue(pvp, Label(n, pvp.gameObject));

		// Seats 1-5 hold rare heroes, 6-10 basic ones; the seat's sprite shows the hero.
		pvp.loungeHeroObject = new GameObject[10];
		for (int i = 1; i <= 10; i++)
		{
			GameObject seat = pvp.loungeHeroObject[i - 1] = Obj("loungeHero" + i);
			PvpHeroListObj s = Add<PvpHeroListObj>(seat);
			s.pvpHeroSitNum = i;
			s.pvpHeroType = i <= 5 ? "rare" : "basic";
			s.pvpHeroSprite = Add<UISprite>(seat);
		}

		pvp.popRankingList = Obj("popRankingList", null, false);
		Add<PvpRanking>(pvp.popRankingList);
		pvp.rankingListObject = new GameObject[50];
		for (int i = 1; i <= 50; i++)
		{
			GameObject row = pvp.rankingListObject[i - 1] = Obj("rankingList" + i, pvp.popRankingList, false);
			PvpRankingList r = Add<PvpRankingList>(row);
			r.rankingListNum = i;
			r.rankerIcon = Add<UISprite>(Obj("rankerIcon" + i, row, false));
			r.rankingNumLabel = Label("rankingNum" + i, row);
			r.userNickLabel = Label("rankingNick" + i, row);
			r.pvpScoreLabel = Label("rankingScore" + i, row);
		}

		pvp.popMemberList_Rare = Obj("popMemberList_Rare", null, false);
		Add<PvpMemberPopRare>(pvp.popMemberList_Rare).remainHeroObject = PvpMemberRows<MemberListRare>(pvp.popMemberList_Rare, "rareMember", 25);
		pvp.popMemberList_Basic = Obj("popMemberList_Basic", null, false);
		Add<PvpMemberPopBasic>(pvp.popMemberList_Basic).remainHeroObject = PvpMemberRows<MemberListBasic>(pvp.popMemberList_Basic, "basicMember", 45);
	}

	// The rows of a member list (30 rare and 50 basic types, 5 of each seated); the row's sprite shows the hero.
	static GameObject[] PvpMemberRows<T>(GameObject pop, string name, int n) where T : Component
	{
		GameObject[] rows = new GameObject[n];
		for (int i = 1; i <= n; i++)
		{
			rows[i - 1] = Obj(name + i, pop, false);
			T row = Add<T>(rows[i - 1]);
			typeof(T).GetField("memberListNum").SetValue(row, i);
			typeof(T).GetField("heroSprite").SetValue(row, Add<UISprite>(rows[i - 1]));
		}
		return rows;
	}
}
