// Stand-in for the game's web servers (raldavo.example, bramefen.example, coupon-server.example,
// receipts.example): one HttpListener answering the paths and Type values the scripts send, with
// the exact reply strings they compare. Data is kept in memory while it runs.
//   dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080 --coupons coupons.txt
// Coupon file: one code a line, "<page> <CODE> <reply>", page being the script's php name without
// ".php" (heroevo_dailycoupon, blue_hero1_coupon1, blue_coupon5, blue_coupon2, blue_coupon3), reply
// what that page answers on success (e.g. "300;20" for the daily coupon, "b2", "bb8", "bbb3").
// Blank lines and lines starting with # are skipped. Each code is usable once per player;
// blue_coupon2/3 are sent no player id, so there a code is usable once in all. A page without a
// "no such coupon" reply answers an unknown code as a used one.
// PvP (PvpServerManager, heroevo_server.php): Type=pvp_upload (NICK, Score, Member, Attack, Speed; Key md5(salt+ID+Score))
// answers the rank; pvp_ranking the top 50 "nick;score;rank" joined by '|'; pvp_opponent "nick;rank;members;attacks;speeds"
// of the player nearest in score, or the asker's own team when no one else is stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public static class GameServerHost
{
	public static IDisposable Start(string url, string couponsFile)
	{
		return new GameServer(url, couponsFile);
	}

	static void Main(string[] args)
	{
		string url = "http://127.0.0.1:5080", coupons = null;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--urls") url = args[i + 1];
			if (args[i] == "--coupons") coupons = args[i + 1];
		}
		Start(url, coupons);
		Console.WriteLine("Game server stand-in on " + url);
		Thread.Sleep(Timeout.Infinite);
	}
}

class GameServer : IDisposable
{
	const string Salt = "KEY_SALT_PLACEHOLDER", RestoreSalt = "RESTORE_KEY_SALT_PLACEHOLDER";

	class Player
	{
		public string nick = "", gid = "", member, attack, speed;
		public string[] backup = new string[3];
		public int score;
	}

	HttpListener listener = new HttpListener();
	Dictionary<string, Player> players = new Dictionary<string, Player>();
	Dictionary<string, string> coupons = new Dictionary<string, string>();
	HashSet<string> used = new HashSet<string>();
	Dictionary<string, string> q;

	// Backup uploads: type parameter, its value, fields stored (in the restore reply order), fields after ID in the Key.
	static readonly string[][] Uploads = {
		new[] { "Type", "playerdata_upload", "Admob UserGold UserRuby UserStone UserMission GameStart", "Admob" },
		new[] { "Type_Game", "gamedata_upload", "ClearHero LevelHero UpgradeHero RareHeroLevel PowerUpLevel GuardianLevel BossClear BossKill BossReward SlimeClearNum SlimeRewardNum GodMonLevel GodMonClear ClearDungeon DontEvo RandomRareHero", "ClearHero" },
		new[] { "Type_Item", "itemdata_upload", "ItemUpgrade AutoSpawn AutoEvolution AutoRuby SpeedItem MoveItem SpeedPackage BuyPackage ReviewRequest", "AutoSpawn SpeedItem" },
	};
	static readonly string[][] Restores = {
		new[] { "Type_Restore_Player", "playerdata_download" },
		new[] { "Type_Restore_Game", "gamedata_download" },
		new[] { "Type_Restore_Item", "itemdata_download" },
	};

	public GameServer(string url, string couponsFile)
	{
		if (couponsFile != null) {
			foreach (string line in File.ReadAllLines(couponsFile)) {
				string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 3 && !f[0].StartsWith("#")) coupons[f[0] + " " + f[1]] = f[2];
			}
		}
		listener.Prefixes.Add(url.TrimEnd('/') + "/");
		listener.Start();
		new Thread(Loop) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		listener.Close();
	}

	void Loop()
	{
		while (listener.IsListening) {
			try {
				HttpListenerContext c = listener.GetContext();
				string reply;
				lock (this) reply = Answer(c.Request.Url.AbsolutePath.TrimStart('/'), c.Request.RawUrl);
				byte[] b = Encoding.UTF8.GetBytes(reply);
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.OutputStream.Write(b, 0, b.Length);
				c.Response.Close();
			} catch (Exception) {
			}
		}
	}

	static string Md5(string s)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}

	string Q(string name)
	{
		string v;
		return q.TryGetValue(name, out v) ? v : "";
	}

	Player Get(string id)
	{
		Player p;
		if (!players.TryGetValue(id, out p)) players[id] = p = new Player();
		return p;
	}

	bool Known(string id)
	{
		return players.ContainsKey(id) && players[id].nick != "";
	}

	string Answer(string page, string rawUrl)
	{
		q = new Dictionary<string, string>();
		int at = rawUrl.IndexOf('?');
		if (at >= 0) {
			foreach (string pair in rawUrl.Substring(at + 1).Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq > 0) q[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
		}
		string id = Q("ID"), key = Q("Key"), type = Q("Type");
		switch (page) {
		case "heroevo_server.php": return ServerPhp(id, key, type);
		case "heroevo_shop.php":
			if (type == "shopdata_upload") return key == Md5("raldavo" + id + "shopdata") ? "insert_OK" : "Key Error";
			return key == Md5(Salt + id + "pushdata") ? "insert_OK" : "Key Error";
		case "heroevo_dailycoupon.php":
			if (key != Md5("raldavo" + id + "dailycoupon")) return "Key Error";
			return Coupon("heroevo_dailycoupon", Q("CouponNum"), id, "NoCoupon", "Used");
		case "blue_hero1_coupon1.php": return Coupon("blue_hero1_coupon1", Q("coupon"), Q("name"), "c", "a");
		case "blue_coupon5.php": return Coupon("blue_coupon5", Q("coupon"), Q("name"), "c", "c");
		case "blue_coupon2.php": return Coupon("blue_coupon2", Q("coupon"), "", "cc", "cc");
		case "blue_coupon3.php": return Coupon("blue_coupon3", Q("coupon"), "", "ccc", "ccc");
		case "test2.php":
			if (type == "MultiString") return key == Md5("raldavo" + type + id) ? "match" : "mismatch";
			return key == Md5("raldavo" + id + Q("GID")) ? "match" : "mismatch";
		case "CheckReceipt_sp.html": return "NG";
		}
		return "";
	}

	string Coupon(string page, string code, string id, string none, string usedReply)
	{
		string reward;
		if (!coupons.TryGetValue(page + " " + code, out reward)) return none;
		if (!used.Add(page + " " + code + " " + id)) return usedReply;
		return reward;
	}

	string ServerPhp(string id, string key, string type)
	{
		for (int i = 0; i < 3; i++) {
			string[] u = Uploads[i];
			if (Q(u[0]) == u[1]) {
				string k = Salt + id;
				foreach (string f in u[3].Split(' ')) k += Q(f);
				if (key != Md5(k)) return "Key_Error";
				Player p = Get(id);
				if (i == 0) p.gid = Q("GID");
				string old = p.backup[i];
				p.backup[i] = string.Join(";", u[2].Split(' ').Select(Q));
				return old == null ? "insert_OK" : "update_OK";
			}
			if (Q(Restores[i][0]) == Restores[i][1]) {
				if (key != Md5(RestoreSalt + id)) return "Key Error";
				return players.ContainsKey(id) && players[id].backup[i] != null ? players[id].backup[i] : "NoData";
			}
		}
		switch (type) {
		case "idchecking": return Known(id) ? "ID_OK" : "ID_NO";
		case "restorerun": return players.ContainsKey(id) && players[id].backup[0] != null ? "Restore_Enable" : "Restore_Disable";
		case "nickname_regist": {
			string nick = Q("NICK");
			if (key != Md5(Salt + nick + id)) return "nick_nokey";
			if (players.Any(e => e.Key != id && e.Value.nick == nick)) return "nick_rep";
			Get(id).nick = nick;
			return "nick_ok";
		}
		case "devicechecking":
			if (!Known(id)) return "ID_NO";
			return players[id].gid == "" || players[id].gid == Q("GID") ? "Same_Device" : "Other_Device";
		case "devicechange":
			if (!Known(id)) return "Change_Fail";
			players[id].gid = q.ContainsKey("AID") ? Q("AID") : Q("GID");
			return "Change_Ok";
		case "pvp_upload": {
			if (key != Md5(Salt + id + Q("Score"))) return "Key_Error";
			Player p = Get(id);
			if (p.nick == "") p.nick = Q("NICK");
			p.score = int.Parse(Q("Score"));
			p.member = Q("Member");
			p.attack = Q("Attack");
			p.speed = Q("Speed");
			return Rank(p).ToString();
		}
		case "pvp_ranking":
			return string.Join("|", Ranked().Take(50).Select(p => Nick(p) + ";" + p.score + ";" + Rank(p)));
		case "pvp_opponent": {
			if (!players.ContainsKey(id) || players[id].member == null) return "NoData";
			Player me = players[id];
			Player opp = Ranked().Where(p => p != me).OrderBy(p => Math.Abs(p.score - me.score)).FirstOrDefault() ?? me;
			return Nick(opp) + ";" + Rank(opp) + ";" + opp.member + ";" + opp.attack + ";" + opp.speed;
		}
		}
		return "";
	}

	IEnumerable<Player> Ranked()
	{
		return players.Values.Where(p => p.member != null).OrderByDescending(p => p.score);
	}

	static string Nick(Player p)
	{
		return p.nick.Replace(';', '_').Replace('|', '_');
	}

	int Rank(Player me)
	{
		return 1 + Ranked().Count(p => p.score > me.score);
	}
}
