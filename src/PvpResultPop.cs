/*
 * Result popup for the battle scene: on enable it shows win or loss art and the winner's nickname
 * based on PvpBattleManager.resultSide, then the points earned.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PvpResultPop : MonoBehaviour
{

	public UISprite resultFaceImage;
	public UILabel winningTeamLabel;
	public UILabel pvpScoreLabel;
	public UILabel resultTextLabel;
	
	private PvpBattleManager pvpBattleManagerScript;

	void OnEnable ()
	{
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent <PvpBattleManager> ();

		if (pvpBattleManagerScript.resultSide == "user") {
			resultFaceImage.spriteName = "pvp_result_win";
			winningTeamLabel.text = HeroInfoManager.Instance.pvpNickNamePlayer;
			resultTextLabel.text = "You Win!!!";

		} else {
			resultFaceImage.spriteName = "pvp_result_lost";
			winningTeamLabel.text = HeroInfoManager.Instance.pvpNickNameOpp;
			resultTextLabel.text = "You Lose...";
		}
		int tempScore = HeroInfoManager.Instance.pvpBattlePoint;
		// Only a positive score is doubled when the SpecialPack4 prefs value is 1, so a 50-point
		// win shows 100 while a -5 loss shows -5.
		if(tempScore>0){
			int tempInt = StatController.instance.GetPrefsInt ("SpecialPack4");
			if (tempInt == 1) {
				tempScore = tempScore*2;
			}
		}
		pvpScoreLabel.text = tempScore.ToString ();
	}

	void Update ()
	{
	}
}
