/*
 * One ranking row: on enable it reads its 1-based entry from PvpServerManager.rankerInfo, splits
 * it on ';' into nickname, score and rank, fills the labels, and shows a medal icon for ranks 1 to
 * 3.
 */
using UnityEngine;

public class PvpRankingList : MonoBehaviour
{
	public int rankingListNum;
	public UISprite rankerIcon;
	public UILabel rankingNumLabel;
	public UILabel userNickLabel;
	public UILabel pvpScoreLabel;

	private int rankingNum;
	private string userNick;
	private int pvpScore;
	
	private string rankerFullData;
	
	
	private PvpServerManager pvpServerManagerScript;
	
	private void OnEnable ()
	{
		pvpServerManagerScript = GameObject.Find ("PvpServerManager").GetComponent <PvpServerManager> ();
		
		RankerInfoRefresh ();
	}
	
	private void RankerInfoRefresh ()
	{
		rankerFullData = pvpServerManagerScript.rankerInfo [rankingListNum - 1];
		
		char checker = ';';
		// Expects at least three fields; "name;12345;7" gives the nickname "name", the score label
		// "12,345" and the rank label "7.".
		string[] tempArray = rankerFullData.Split (checker);
		
		userNick = tempArray [0];
		
		pvpScore = int.Parse (tempArray [1]);
		
		rankingNum = int.Parse (tempArray [2]);
		
		rankingNumLabel.text = rankingNum.ToString () + ".";
		userNickLabel.text = userNick;
		pvpScoreLabel.text = GetCommaText (pvpScore);
		
		// Ranks 1-3 show the matching pvp_rankingicon sprite, and any other rank hides the icon.
		if (rankingNum == 1) {
			rankerIcon.gameObject.SetActive (true);
			rankerIcon.spriteName = "pvp_rankingicon1";
		} else if (rankingNum == 2) {
			rankerIcon.gameObject.SetActive (true);
			rankerIcon.spriteName = "pvp_rankingicon2";
		} else if (rankingNum == 3) {
			rankerIcon.gameObject.SetActive (true);
			rankerIcon.spriteName = "pvp_rankingicon3";
		} else {
			rankerIcon.gameObject.SetActive (false);
		}
		
	}
	
	
	private void Start()
	{
	
	}

	public string GetCommaText (int number)
	{
		return string.Format ("{0:#,##0}", number);
	}
	
	private void Update ()
	{
	}
}
