/*
 * Same as the basic list but reads rare heroes, whose sprites use the "nhero" prefix.
 */
using UnityEngine;

public class MemberListRare : MonoBehaviour {

	public int memberListNum;
	public UISprite heroSprite;
	private PvpManager pvpManagerScript;

	void OnEnable () {
		pvpManagerScript = GameObject.Find("PvpManager").GetComponent<PvpManager>();
		HeroSpriteCheck();
	}

	void HeroSpriteCheck() {
		// 1-based: entry 1 reads remainRareHeroMemberNum[0].
		heroSprite.spriteName = "nhero" + pvpManagerScript.remainRareHeroMemberNum[memberListNum-1];
	}

	public void MemberChageAction() {
		// Stores the rare hero id under "pvpHeroSit" plus the selected seat number.
		StatController.instance.SetPrefs ("pvpHeroSit" + pvpManagerScript.nowSelectedSeatNum.ToString (), pvpManagerScript.remainRareHeroMemberNum[memberListNum-1]);
		pvpManagerScript.OpenRankingPop();
	}

	void Update () {
	
	}
}
