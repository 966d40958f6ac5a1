// Server jobs (issue 5) through the player, against the server stand-in started in-process on a free loopback port:
// nickname, backup, restore-button state, restore, device check and change, coupons, shop data and receipt,
// ServerTest, offline; then the rules (taken nickname, used coupon, no backup).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using I2.Loc;
using UnityEngine;
using Xunit;
using static Harness;

public class ServerTests : IDisposable
{
	/// <summary>
	/// Static, because PvpTests also calls StartServer. It holds the base address of the last
	/// server started, which Get reads.
	/// </summary>
	static string url;
	IDisposable server;

	// The stand-in on a free 127.0.0.1 port, with GAME_SERVER pointing at it.
	internal static IDisposable StartServer(string coupons)
	{
		// Port 0 makes the OS choose a free port. The listener is stopped right after reading it
		// so GameServerHost can bind the same port.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		// GAME_SERVER is set before the game starts so its scripts reach this server.
		Environment.SetEnvironmentVariable("GAME_SERVER", url);
		return GameServerHost.Start(url, coupons);
	}

	internal static void StopServer(IDisposable server)
	{
		// Clearing the three variables keeps one test's server address, player id or device id
		// from carrying into the next test.
		server.Dispose();
		foreach (string v in new[] { "GAME_SERVER", "PLAYER_ID", "DEVICE_ID" }) Environment.SetEnvironmentVariable(v, null);
	}

	public ServerTests()
	{
		// Each instance writes its own coupon file to a temp path. The DAY1 line's 300;20 matches
		// the 300 rubies and 20 stones DailyAndLongCouponsGrantOnce expects.
		string coupons = Path.GetTempFileName();
		File.WriteAllText(coupons, "# test codes\nheroevo_dailycoupon DAY1 300;20\nblue_hero1_coupon1 LONGCOUPONCODE01 b5\n" +
			"blue_coupon5 PRE1 b1\nblue_coupon2 COM1 bb6\nblue_coupon3 OLD1 bbb3\n");
		server = StartServer(coupons);
	}

	public void Dispose() { StopServer(server); }

	/// <summary>
	/// Takes a player id rather than prefs, and a null id clears PLAYER_ID.
	/// </summary>
	static void Village(string player = null)
	{
		Environment.SetEnvironmentVariable("PLAYER_ID", player);
		Start();
		GoVillage();
	}

	static string T(string term) { return ScriptLocalization.Get(term); }
	static int Rubys { get { return (int)CoinManager.Instance.Rubys; } }
	static int Stones { get { return (int)CoinManager.Instance.Stones; } }
	/// <summary>
	/// Reads a reply straight from the server, bypassing the game. .Result blocks until the GET
	/// ends and throws if it fails.
	/// </summary>
	static string Get(string query) { using (HttpClient c = new HttpClient()) return c.GetStringAsync(url + query).Result; }

	// A backup without a nickname opens the nickname popup; a free name is saved and followed by the full backup.
	static void Register(string nick)
	{
		Run("click ServerDataManager DataBackUpCheckPop");
		Run("type nickNameInput " + nick);
		Run("click ServerDataManager NickNameSave");
		// The short wait lets the server reply reach the labels before the caller checks them.
		Run("wait 0.1");
	}

	static void Coupon(string input, string button, string code)
	{
		Run("type " + input + " " + code);
		Run("click " + button);
		Run("wait 0.1");
	}

	// A restore asked for and cancelled first: the nickname's backup still only closes its result.
	[Fact]
	public void AFreeNicknameIsSavedAndBackedUp()
	{
		Village();
		Run("click ServerDataManager DataRestoreButtonClick");
		Run("click NavigationManager ServerCheckRestorePopClose");
		Register("Bob");
		Assert.Equal("Bob", Pref("pvpMyNickName"));
		Assert.Equal(T("server_nickcheck_save"), Text("nickNameGuideLabel"));
		Assert.True(Active("successSavePop"));
		Assert.Equal(T("server_result_insertok"), Text("resultPopUpMessage"));
		// 3.1 s later the success popup has closed, and unlike a restore, no quit is requested.
		Run("wait 3.1");
		Assert.False(Active("successSavePop"));
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void TakenEmptyAndSpecialNicknamesAreRefused()
	{
		// player2 takes Bob first, so the default player's Bob is refused as repeated. The empty
		// name and Bo!b are refused too, leaving pvpMyNickName empty, and then Ann is saved.
		Village("player2");
		Register("Bob");
		Village();
		Register("Bob");
		Assert.Equal(T("server_nickcheck_rep"), Text("nickNameGuideLabel"));
		Register("");
		Assert.Equal(T("server_nickcheck_null"), Text("nickNameGuideLabel"));
		Register("Bo!b");
		Assert.Equal(T("server_nickcheck_spcha"), Text("nickNameGuideLabel"));
		Assert.Equal("", Pref("pvpMyNickName"));
		Register("Ann");
		Assert.Equal("Ann", Pref("pvpMyNickName"));
	}

	[Fact]
	public void BackUpStoresTheThreeUploadsForTheId()
	{
		Village();
		Register("Bob");
		Run("wait 3.1");
		// A second backup of a registered id asks for confirmation in serverCheckUpdate and
		// reports an update rather than an insert.
		CoinManager.Instance.AddCoins(5);
		Run("click ServerDataManager DataBackUpButton");
		Assert.True(Active("serverCheckUpdate"));
		Run("click ServerDataManager DataBackUpCheckPop");
		Run("wait 0.1");
		Assert.Equal(T("server_result_updateok"), Text("resultPopUpMessage"));
		// The download queries carry the id and the MD5 of a fixed prefix joined to the id. The
		// player reply has gold as its second ;-separated field, the game reply starts with
		// ClearHeroLevel, and the item reply has nine fields.
		string key = "&ID=player1&Key=" + ServerDataManager.getMD5("RESTORE_KEY_SALT_PLACEHOLDER" + "player1");
		Assert.Equal(Pref("SavedGold"), Get("/heroevo_server.php?Type_Restore_Player=playerdata_download" + key).Split(';')[1]);
		Assert.StartsWith(Pref("ClearHeroLevel") + ";", Get("/heroevo_server.php?Type_Restore_Game=gamedata_download" + key));
		Assert.Equal(9, Get("/heroevo_server.php?Type_Restore_Item=itemdata_download" + key).Split(';').Length);
	}

	[Fact]
	public void WithoutANicknameBackupAndPvpAskForOne()
	{
		Village();
		Run("click ServerDataManager DataBackUpCheckPop");
		Run("wait 0.1");
		Assert.True(Active("nickNamePopup"));
		Run("click NavigationManager NickNamePopClose");
		Run("click ServerDataManager PvpEnterButton");
		Run("wait 0.1");
		Assert.True(Active("nickNamePopup"));
		Assert.Equal("Village", Run("scene"));
	}

	[Fact]
	public void RestoreButtonIsEnabledOnlyWithABackup()
	{
		Village();
		Run("click NavigationManager DataBackupPopOpen");
		Run("wait 0.1");
		Assert.True(Active("restoreBtDisable"));
		Assert.False(Active("restoreBtEnable"));
		Register("Bob");
		Run("click NavigationManager DataBackupPopOpen");
		Run("wait 0.1");
		Assert.True(Active("restoreBtEnable"));
		Assert.False(Active("restoreBtDisable"));
	}

	[Fact]
	public void RestoreBringsBackTheBackedUpValuesThenQuits()
	{
		Village();
		Register("Bob");
		Run("wait 3.1");
		// The five values are recorded and changed (gold by -1000, the others to 9), then restored
		// and compared. The restore also sets AdmobCheck off and requests a quit 3 s later.
		string[] keys = { "SavedGold", "UpgradeLevelHero1", "LevelRareHero2", "item_amount", "SpecialPack3" };
		string[] saved = Array.ConvertAll(keys, Pref);
		CoinManager.Instance.RemoveCoins(1000);
		for (int i = 1; i < keys.Length; i++) StatController.instance.SetPrefs(keys[i], 9);
		Run("click ServerDataManager DataRestoreButtonClick");
		Assert.True(Active("serverCheckRestore"));
		Run("click ServerDataManager DataRestoreCheckPop");
		Run("wait 0.1");
		Assert.Equal(saved, Array.ConvertAll(keys, Pref));
		Assert.Equal("off", Pref("AdmobCheck"));
		Assert.Equal(T("server_result_gameover"), Text("resultPopUpMessage"));
		Run("wait 3");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void RestoreWithoutBackupOrServerChangesNothing()
	{
		// The id nobody has no backup, so the restore reports no data. With the server disposed,
		// the same restore reports a failure. Gold is unchanged in both cases.
		Village("nobody");
		string gold = Pref("SavedGold");
		Run("click ServerDataManager DataRestoreCheckPop");
		Run("wait 0.1");
		Assert.Equal(T("server_result_restore_nodata"), Text("resultPopUpMessage"));
		Assert.Equal(gold, Pref("SavedGold"));
		server.Dispose();
		Run("click ServerDataManager DataRestoreCheckPop");
		Run("wait 0.1");
		Assert.Equal(T("server_result_fail"), Text("resultPopUpMessage"));
		Assert.Equal(gold, Pref("SavedGold"));
	}

	// The device check runs 5 s after the Village loads: another device than the backup's opens the popup.
	[Fact]
	public void DeviceChangeMovesTheIdToThisDevice()
	{
		// Registering from oldphone stores that device, so its own check stays closed. newphone
		// then sees the popup, and DeviceChangeRun moves the id there, so newphone no longer sees
		// it and oldphone does.
		Environment.SetEnvironmentVariable("DEVICE_ID", "oldphone");
		Village();
		Register("Bob");
		Run("wait 5");
		Assert.False(Active("deviceCheckPopUp"));
		Environment.SetEnvironmentVariable("DEVICE_ID", "newphone");
		Village();
		Run("wait 5");
		Assert.True(Active("deviceCheckPopUp"));
		Run("click ServerDataManager DeviceChangeRun");
		Assert.False(Active("deviceCheckPopUp"));
		Village();
		Run("wait 5");
		Assert.False(Active("deviceCheckPopUp"));
		Environment.SetEnvironmentVariable("DEVICE_ID", "oldphone");
		Village();
		Run("wait 5");
		Assert.True(Active("deviceCheckPopUp"));
	}

	// Offline, the scripts' own branches answer: nothing is granted or sent.
	[Fact]
	public void OfflineACouponAndABackupShowTheInternetMessage()
	{
		// Clearing GAME_SERVER before the game starts leaves it with no server address.
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		Village();
		int ruby = Rubys, stone = Stones;
		Run("click NavigationManager DailyCouponPopOpen");
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "DAY1");
		Assert.Equal(T("coupon_checkinternet"), Text("dailyCouponMessage"));
		Assert.Equal(ruby, Rubys);
		Assert.Equal(stone, Stones);
		Run("click ServerDataManager DataBackUpCheckPop");
		Assert.Equal(T("coupon_checkinternet"), Text("nickNameGuideLabel"));
	}

	[Fact]
	public void DailyAndLongCouponsGrantOnce()
	{
		Village();
		int ruby = Rubys, stone = Stones;
		Run("click NavigationManager DailyCouponPopOpen");
		// DAY1 grants 300 rubies and 20 stones once, and a reuse reports used. Lowercase day1 is
		// unknown, and an empty code asks for input. The long code matches in lowercase and adds
		// 4000 rubies and 500 stones, for totals of 4300 and 520.
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "DAY1");
		Assert.Equal(T("DailyCoupon_reward"), Text("dailyCouponMessage"));
		Assert.Equal(ruby + 300, Rubys);
		Assert.Equal(stone + 20, Stones);
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "DAY1");
		Assert.Equal(T("DailyCoupon_used"), Text("dailyCouponMessage"));
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "day1");
		Assert.Equal(T("DailyCoupon_nocoupon"), Text("dailyCouponMessage"));
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "");
		Assert.Equal(T("coupon_needinput"), Text("dailyCouponMessage"));
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "longcouponcode01");
		Assert.Equal(T("DailyCoupon_reward"), Text("dailyCouponMessage"));
		Assert.Equal(ruby + 4300, Rubys);
		Assert.Equal(stone + 520, Stones);
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "longcouponcode01");
		Assert.Equal(T("DailyCoupon_used"), Text("dailyCouponMessage"));
		Assert.Equal(ruby + 4300, Rubys);
		// The server down: both say so and grant nothing.
		server.Dispose();
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "DAY2");
		Assert.Equal(T("server_result_fail"), Text("dailyCouponMessage"));
		Coupon("dailyCouponInput", "ServerShopManager CouponInputAction", "longcouponcode02");
		Assert.Equal(T("server_result_fail"), Text("dailyCouponMessage"));
		Assert.Equal(ruby + 4300, Rubys);
	}

	[Fact]
	public void SettingCouponsGrantByTheReplyOnce()
	{
		Village();
		int ruby = Rubys, stone = Stones, gold = (int)CoinManager.Instance.Coins;
		Run("click NavigationManager SettingPopOpen");
		// Each settings tab has its own input, button and label. pre1 gives 500 rubies and 100
		// stones. com1 sets SpecialPack2, turns AdmobCheck off and brings rubies to +6500. old1
		// brings them to +8000 and adds 30000 gold.
		Coupon("couponNumInput3", "SettingManager CouponInputAction", "pre1");
		Assert.Equal(T("coupon_msg_ok"), Text("messageLabel3"));
		Assert.Equal(ruby + 500, Rubys);
		Assert.Equal(stone + 100, Stones);
		Coupon("couponNumInput3", "SettingManager CouponInputAction", "pre1");
		Assert.Equal(T("coupon_msg_used"), Text("messageLabel3"));
		Run("click SettingManager SwitchingCoupon_past");
		Coupon("couponNumInput2", "SettingManager CouponInputAction2", "com1");
		Assert.Equal("1", Pref("SpecialPack2"));
		Assert.Equal("off", Pref("AdmobCheck"));
		Assert.Equal(ruby + 6500, Rubys);
		Coupon("couponNumInput2", "SettingManager CouponInputAction2", "com1");
		Assert.Equal(T("coupon_msg_used"), Text("messageLabel2"));
		Run("click SettingManager SwitchingCoupon_now");
		Coupon("couponNumInput", "SettingManager CouponInputAction3", "old1");
		Assert.Equal(T("coupon_msg_ok"), Text("messageLabel"));
		Assert.Equal(ruby + 8000, Rubys);
		Assert.Equal(gold + 30000, (int)CoinManager.Instance.Coins);
	}

	[Fact]
	public void ShopDataIsSentAndTheReceiptIsRefused()
	{
		Village();
		ServerShopManager shop = Get<ServerShopManager>("ServerShopManager");
		// PurchaseAction sends speedPack 1, which is 0 afterwards. Then a paid ruby purchase
		// reaches the receipt check, which the server refuses, so the rubies are unchanged.
		shop.speedPack = 1;
		Run("click ServerShopManager PurchaseAction");
		Run("wait 0.1");
		Assert.Equal(0, shop.speedPack);
		int ruby = Rubys;
		UM_InAppPurchaseManager.TestPaid = true;
		Run("click ShopManager BuyRuby300");
		Run("wait 0.1");
		Assert.Equal(ruby, Rubys);
	}

	[Fact]
	public void ServerTestGetsItsMatchReply()
	{
		Start();
		// The outputs of the click and the 1 s wait are joined, so the reply is found whichever
		// step prints it.
		string output = Run("click IntroManager CoroutineStart") + Run("wait 1");
		Assert.Contains("데이터 저장이 완료되었습니다.", output);
	}
}
