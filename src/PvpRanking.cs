/*
 * Ranking list view: on enable it waits half a second, then shows one row object per entry in
 * PvpServerManager.rankerInfo; on disable it hides the first 50 rows.
 */
using UnityEngine;

public class PvpRanking : MonoBehaviour
{
	private PvpManager pvpManagerScript;
	private PvpServerManager pvpServerManagerScript;
	
	private void OnEnable ()
	{
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent <PvpManager> ();
		pvpServerManagerScript = GameObject.Find ("PvpServerManager").GetComponent <PvpServerManager> ();

		// rankerInfo is read when the delayed call runs, not at enable time.
		Invoke ("RankingListSetting", 0.5f);
	}
	
	private void RankingListSetting ()
	{
		if (pvpServerManagerScript.rankerInfo.Length > 0) {
			for (int i = 0; i < pvpServerManagerScript.rankerInfo.Length; i++) {
				pvpManagerScript.rankingListObject [i].SetActive (true);
			}
		}
	}

	private void OnDisable ()
	{
		for (int i = 0; i < 50; i++) {
			pvpManagerScript.rankingListObject [i].SetActive (false);
		}
	}

	private void Start()
	{
	}
	
	private void Update ()
	{
	}
}
