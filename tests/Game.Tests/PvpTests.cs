// PvP jobs (issue 12) through the player, against the server stand-in: entering the lounge, choosing the team, a match
// for a ticket or for gold, the dragon, auto play; then the rules (opponent, ranking, ticket recharge, match result).
using System;
using UnityEngine;
using Xunit;
using static Harness;

public class PvpTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own server with no coupon
	/// file. Dispose stops that server and also clears the PLAYER_ID that Lounge sets.
	/// </summary>
	IDisposable server = ServerTests.StartServer(null);

	public void Dispose() { ServerTests.StopServer(server); }

	static string Sprite(string name) { return Get<UISprite>(name).spriteName; }
	static HeroInfoManager Info { get { return HeroInfoManager.Instance; } }

	// A player owning 8 basic and 6 rare heroes enters PvP from the Village, registering the nickname on the way.
	static void Lounge(string nick = "Bob", string player = null, params string[] prefs)
	{
		// PLAYER_ID is set before Start, so it picks the id the server sees. A null value clears
		// it. Two Lounge calls with different ids therefore register two players on the same
		// server.
		Environment.SetEnvironmentVariable("PLAYER_ID", player);
		Start();
		// Clearing hero level 8 and LevelRareHero1 to 6 at 1 make the owned heroes. HeroStatLoad
		// rereads the prefs so HeroInfoManager has them before the Village loads.
		StatController.instance.SetPrefs("ClearHeroLevel", 8);
		for (int i = 1; i <= 6; i++) StatController.instance.SetPrefs("LevelRareHero" + i, 1);
		// Extra prefs come as key/value pairs and are applied after the defaults, so they can
		// override them, for example pvpPlayAvailableNum 0.
		SetPrefs(prefs);
		Info.HeroStatLoad();
		GoVillage();
		// The first HeroCountCheck finds no nickname and opens the nickname popup. After
		// NickNameSave and the 3.1 s wait, the second HeroCountCheck enters the Pvp scene.
		Run("click PvpLauncher HeroCountCheck");
		Run("wait 0.1");
		Run("type nickNameInput " + nick);
		Run("click ServerDataManager NickNameSave");
		Run("wait 3.1");
		Run("click PvpLauncher HeroCountCheck");
		Run("wait 1");
		Assert.Equal("Pvp", Run("scene"));
	}

	// Plays the loaded PvpBattle to its result popup, then back to the lounge.
	static void PlayToLounge()
	{
		// Waits in 1 s steps, up to 300 s of game time, for the result popup. The assert after the
		// loop fails the test if the match never ends.
		for (int i = 0; i < 300 && !Active("resultPopup"); i++) Run("wait 1");
		Assert.True(Active("resultPopup"));
		// 3.1 s after the result the game is back in Pvp. The extra second lets the lounge apply
		// the match before the caller checks it.
		Run("wait 3.1");
		Assert.Equal("Pvp", Run("scene"));
		Run("wait 1");
	}

	[Fact]
	public void EnteringShowsNicknameScoreTicketsAndRanking()
	{
		Lounge();
		Assert.Equal("Bob", Text("nickNameLabel"));
		Assert.Equal("5", Text("pvpTicketLabel"));
		Assert.Equal("1", Text("myRankingLabel"));
		Assert.True(Active("rankingList1"));
		Assert.False(Active("rankingList2"));
		Assert.Equal("Bob", Text("rankingNick1"));
		Assert.Equal("pvp_rankingicon1", Sprite("rankerIcon1"));
		Assert.True(Active("playBtAvailable"));
	}

	[Fact]
	public void ChoosingTheTeamChangesTheSeat()
	{
		Lounge();
		// Seat 6 starts with hero8, the highest basic hero owned. Picking basicMember1 stores 1 in
		// pvpHeroSit6. Rare hero 6 in seat 2 stores 6 in pvpHeroSit2 and in the zero-based
		// pvpMyHeroMemberNum[1].
		Assert.Equal("hero8", Sprite("loungeHero6"));
		Run("click loungeHero6 HeroMemberChange");
		Assert.True(Active("popMemberList_Basic"));
		Assert.Equal("hero1", Sprite("basicMember1"));
		Run("click basicMember1 MemberChageAction");
		Assert.Equal("1", Pref("pvpHeroSit6"));
		Assert.Equal("hero1", Sprite("loungeHero6"));
		Run("click loungeHero2 HeroMemberChange");
		Assert.Equal("nhero6", Sprite("rareMember1"));
		Run("click rareMember1 MemberChageAction");
		Assert.Equal("6", Pref("pvpHeroSit2"));
		Assert.Equal("nhero6", Sprite("loungeHero2"));
		Assert.Equal(6, Info.pvpMyHeroMemberNum[1]);
	}

	[Fact]
	public void ATicketMatchPlaysToAResultAndCountsBackInTheLounge()
	{
		Lounge();
		Run("click PvpManager GoToBattle");
		Run("wait 2.1");
		Assert.Equal("PvpBattle", Run("scene"));
		Assert.Equal("Bob", Text("playerNickLabel"));
		PlayToLounge();
		// One ticket is spent, so 5 becomes 4, and exactly one of the win or loss records counts
		// the match. A blank ranking score cell is read as 0.
		Assert.Equal("4", Pref("pvpPlayAvailableNum"));
		Assert.Equal("4", Text("pvpTicketLabel"));
		Assert.Equal(1, int.Parse(Pref("pvpRecordWinNum")) + int.Parse(Pref("pvpRecordLostNum")));
		Assert.Equal(Pref("pvpMyRankingPointNum"), Text("rankingScore1") == "" ? "0" : Text("rankingScore1"));
		Assert.Equal(0, Info.pvpPlayed);
	}

	[Fact]
	public void AGoldMatchCosts50000AndNoTicket()
	{
		// With no ticket and 60000 gold, GoToBattle stays in Pvp. GoToBattleForRuby takes 50000,
		// so 60000 - 50000 = 10000, and the ticket count stays 0.
		Lounge("Bob", null, "pvpPlayAvailableNum", "0", "SavedGold", "60000");
		Assert.True(Active("playBtRuby"));
		Run("click PvpManager GoToBattle");
		Run("wait 2.1");
		Assert.Equal("Pvp", Run("scene"));
		Run("click PvpManager GoToBattleForRuby");
		Assert.Equal("10000", Pref("SavedGold"));
		// Auto play switched off while the paid match loads does not stop it.
		Run("click PvpManager AutoPvpPlayOn");
		Run("wait 2.1");
		Assert.Equal("PvpBattle", Run("scene"));
		PlayToLounge();
		Assert.Equal("0", Pref("pvpPlayAvailableNum"));
	}

	[Fact]
	public void DracarysBurnsEveryOpponentAndUsesACharge()
	{
		Lounge();
		// With two charges, DracarysRun uses one, leaving 1, and counts it in fireCountReduce. 1.1
		// s later all ten opponent health bars are below 0.95.
		Info.fireCount = 2;
		Run("click PvpManager GoToBattle");
		Run("wait 3.6");
		Assert.True(Active("fireButton"));
		Run("click PvpBattleManager DracarysRun");
		Assert.Equal(1, Info.fireCount);
		Assert.Equal(1, Info.fireCountReduce);
		Run("wait 1.1");
		for (int i = 1; i <= 10; i++) Assert.True(Get<tk2dUIProgressBar>("opphero" + i).Value < 0.95f);
		// The five charges of an ad, all spent: the next match offers the ad again.
		Info.fireCharge = 5;
		Info.fireCount = 1;
		Run("click PvpBattleManager DracarysRun");
		// With count 1 and charge 5, using the last charge makes DracarysButton hide fireButton
		// and show needAdButton.
		Run("click PvpBattleManager DracarysButton");
		Assert.False(Active("fireButton"));
		Assert.True(Active("needAdButton"));
	}

	[Fact]
	public void AutoPlayNeedsPackTwo()
	{
		Lounge();
		// Without SpecialPack2, the click shows the pack notice and pvpAutoPlay stays off. With
		// the pack, the same click turns it on: a match starts within 5 s, and after the return
		// another starts by itself within 4.6 s.
		Run("click PvpManager AutoPvpPlayOff");
		Assert.True(Active("packageAutoPlayNotice"));
		Assert.Equal("off", Info.pvpAutoPlay);
		Lounge("Bob", null, "SpecialPack2", "1");
		Run("click PvpManager AutoPvpPlayOff");
		Assert.Equal("on", Info.pvpAutoPlay);
		Run("wait 5");
		Assert.Equal("PvpBattle", Run("scene"));
		PlayToLounge();
		Run("wait 4.6");
		Assert.Equal("PvpBattle", Run("scene"));
	}

	[Fact]
	public void TheOpponentIsAnotherPlayerRankedByScore()
	{
		// Ann enters first as player2 with 100 points and becomes Bob's opponent. Bob, with 0
		// points, ranks second. The opponent's sixth seat, index 5, holds hero 8.
		Lounge("Ann", "player2", "pvpMyRankingPointNum", "100");
		Assert.Equal("Ann", Info.pvpNickNameOpp);
		Lounge();
		Assert.Equal("Ann", Info.pvpNickNameOpp);
		Assert.Equal(1, Info.pvpRankingOpp);
		Assert.Equal(2, Info.pvpRankingPlayer);
		Assert.Equal("2", Text("myRankingLabel"));
		Assert.Equal("Ann", Text("rankingNick1"));
		Assert.Equal("100", Text("rankingScore1"));
		Assert.Equal("Bob", Text("rankingNick2"));
		Assert.Equal(8, Info.pvpOpponentHeroMemberNum[5]);
	}

	[Fact]
	public void TicketsRechargeOnePerChargeTimeUpToFive()
	{
		// Three tickets and a timer at 595: the 5 s wait adds one, so 3 becomes 4. The next 600 s
		// adds the fifth, and a further 600 s leaves it at 5.
		Lounge("Bob", null, "pvpPlayAvailableNum", "3", "pvpChargeTimeNow", "595");
		Run("wait 5");
		Assert.Equal("4", Text("pvpTicketLabel"));
		Assert.Equal("4", Pref("pvpPlayAvailableNum"));
		Run("wait 600");
		Assert.Equal("5", Pref("pvpPlayAvailableNum"));
		Run("wait 600");
		Assert.Equal("5", Text("pvpTicketLabel"));
	}

	[Fact]
	public void TheLastMatchIsAppliedOnReturn()
	{
		// Sets the fields a finished match leaves in HeroInfoManager and reloads Pvp. With
		// SpecialPack4, a 50-point win is stored as 100, with one win and a spent ticket (5 to 4).
		// Then a -5 result from 3 points stops at 0, counts a loss, keeps 0 tickets at 0 and
		// clears pvpPlayed.
		Lounge("Bob", null, "SpecialPack4", "1");
		Info.pvpPlayed = Info.ticketUsed = 1;
		Info.pvpBattlePoint = 50;
		EngineHost.LoadScene("Pvp");
		Run("wait 1");
		Assert.Equal("100", Pref("pvpMyRankingPointNum"));
		Assert.Equal("100", Text("myPvpScoreLabel"));
		Assert.Equal("1", Pref("pvpRecordWinNum"));
		Assert.Equal("4", Pref("pvpPlayAvailableNum"));
		StatController.instance.SetPrefs("pvpPlayAvailableNum", 0);
		StatController.instance.SetPrefs("pvpMyRankingPointNum", 3);
		Info.pvpPlayed = Info.ticketUsed = 1;
		Info.pvpBattlePoint = -5;
		EngineHost.LoadScene("Pvp");
		Run("wait 1");
		Assert.Equal("0", Pref("pvpMyRankingPointNum"));
		Assert.Equal("1", Pref("pvpRecordLostNum"));
		Assert.Equal("0", Pref("pvpPlayAvailableNum"));
		Assert.Equal(0, Info.pvpPlayed);
	}
}
