using UnityEngine;
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Server side of the lounge: keeps tickets, score and record in prefs, applies the last match on
/// return from PvpBattle, uploads score and team, and fetches the ranking and an opponent.
/// </summary>
public class PvpServerManager : MonoBehaviour
{
	// Top 50 rankers, each "nick;score;rank".
	public string[] rankerInfo;

	private PvpManager pvpManagerScript;
	private ObscuredString ID = string.Empty;
	private float chargeTime;
	private int chargeTimeMax;

	void Awake ()
	{
		rankerInfo = new string[0];
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent<PvpManager> ();
	}

	void Start ()
	{
		ID = GooglePlayManager.Instance.player.playerId;
		MatchResultApply ();

		chargeTime = StatController.instance.GetPrefsInt ("pvpChargeTimeNow");
		chargeTimeMax = StatController.instance.GetPrefsInt ("pvpChargeTimeMax");
		pvpManagerScript.pvpPlayTicket = StatController.instance.GetPrefsInt ("pvpPlayAvailableNum");
		pvpManagerScript.pvpScore = StatController.instance.GetPrefsInt ("pvpMyRankingPointNum");
		HeroInfoManager.Instance.pvpNickNamePlayer = StatController.instance.GetPrefsString ("pvpMyNickName");

		StartCoroutine (PvpDataLoad ());
	}

	// The battle sets pvpPlayed and ticketUsed at its start and pvpBattlePoint at game over. A gold
	// match is only offered with no ticket left, so a ticket is taken only when one is there.
	void MatchResultApply ()
	{
		HeroInfoManager heroInfo = HeroInfoManager.Instance;
		if (heroInfo.pvpPlayed != 1) {
			return;
		}
		int point = heroInfo.pvpBattlePoint;
		if (point > 0 && StatController.instance.GetPrefsInt ("SpecialPack4") == 1) {
			point = point * 2;
		}
		int score = StatController.instance.GetPrefsInt ("pvpMyRankingPointNum") + point;
		StatController.instance.SetPrefs ("pvpMyRankingPointNum", Mathf.Max (0, score));

		string recordKey = point > 0 ? "pvpRecordWinNum" : "pvpRecordLostNum";
		StatController.instance.SetPrefs (recordKey, StatController.instance.GetPrefsInt (recordKey) + 1);

		int ticket = StatController.instance.GetPrefsInt ("pvpPlayAvailableNum");
		if (heroInfo.ticketUsed == 1 && ticket > 0) {
			StatController.instance.SetPrefs ("pvpPlayAvailableNum", ticket - 1);
		}

		heroInfo.pvpPlayed = 0;
		heroInfo.ticketUsed = 0;
		heroInfo.pvpBattlePoint = 0;
	}

	IEnumerator PvpDataLoad ()
	{
		HeroInfoManager heroInfo = HeroInfoManager.Instance;
		string serverUrl = "http://raldavo.example/heroevo_server.php?Type={0}&ID={1}";
		int score = pvpManagerScript.pvpScore;

		string GetURL = string.Format (serverUrl + "&NICK={2}&Score={3}&Member={4}&Attack={5}&Speed={6}&Key={7}",
			Uri.EscapeUriString ("pvp_upload"), Uri.EscapeUriString (ID), Uri.EscapeUriString (heroInfo.pvpNickNamePlayer), score,
			Uri.EscapeUriString (string.Join ("|", heroInfo.pvpMyHeroMemberNum)), Uri.EscapeUriString (string.Join ("|", heroInfo.pvpMyHeroAttackNum)),
			Uri.EscapeUriString (string.Join ("|", heroInfo.pvpMyHeroSpeedNum)), ServerDataManager.getMD5 ("KEY_SALT_PLACEHOLDER" + ID + score));

		WWW www = new WWW (GetURL);

		yield return www;

		int rank;
		if (int.TryParse (www.text, out rank)) {
			StatController.instance.SetPrefs ("pvpMyRankingNum", rank);
		}

		www = new WWW (string.Format (serverUrl, Uri.EscapeUriString ("pvp_ranking"), Uri.EscapeUriString (ID)));

		yield return www;

		if (string.IsNullOrEmpty (www.error) && www.text != string.Empty) {
			rankerInfo = www.text.Split ('|');
		}

		www = new WWW (string.Format (serverUrl, Uri.EscapeUriString ("pvp_opponent"), Uri.EscapeUriString (ID)));

		yield return www;

		// "nick;rank;members;attacks;speeds", the lists split by '|', one value per seat.
		string[] opponent = www.text.Split (';');
		if (opponent.Length == 5) {
			heroInfo.pvpNickNameOpp = opponent [0];
			heroInfo.pvpRankingOpp = int.Parse (opponent [1]);
			heroInfo.pvpOpponentHeroMemberNum = Array.ConvertAll (opponent [2].Split ('|'), int.Parse);
			heroInfo.pvpOpponentHeroAttackNum = Array.ConvertAll (opponent [3].Split ('|'), int.Parse);
			heroInfo.pvpOpponentHeroSpeedNum = Array.ConvertAll (opponent [4].Split ('|'), float.Parse);
		}

		pvpManagerScript.myRankingNum = StatController.instance.GetPrefsInt ("pvpMyRankingNum");
		heroInfo.pvpRankingPlayer = pvpManagerScript.myRankingNum;
		pvpManagerScript.myRankingLabel.text = pvpManagerScript.GetCommaText (pvpManagerScript.myRankingNum);

		pvpManagerScript.UiInfoRefresh ();
		pvpManagerScript.PlayBtSelection ();
		pvpManagerScript.AutoPvpPlayRun ();
	}

	// One ticket comes back per pvpChargeTimeMax seconds spent in the lounge, up to 5; the
	// seconds counted are saved as they pass.
	void Update ()
	{
		int second = (int)chargeTime;
		if (pvpManagerScript.pvpPlayTicket >= 5) {
			chargeTime = 0;
		} else {
			chargeTime += Time.deltaTime;
			if (chargeTime >= chargeTimeMax) {
				chargeTime = 0;
				pvpManagerScript.pvpPlayTicket++;
				StatController.instance.SetPrefs ("pvpPlayAvailableNum", pvpManagerScript.pvpPlayTicket);
				pvpManagerScript.UiInfoRefresh ();
				pvpManagerScript.PlayBtSelection ();
			}
		}
		if ((int)chargeTime != second) {
			StatController.instance.SetPrefs ("pvpChargeTimeNow", (int)chargeTime);
		}
	}
}
