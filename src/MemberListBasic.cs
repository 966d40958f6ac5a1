/*
 * Fills one entry of a basic-hero roster list and, when chosen, saves that hero into the currently
 * selected PvP seat before reopening the ranking popup.
 */
using UnityEngine;

public class MemberListBasic : MonoBehaviour {

	public int memberListNum;
	public UISprite heroSprite;
	private PvpManager pvpManagerScript;

	void OnEnable () {
	pvpManagerScript = GameObject.Find("PvpManager").GetComponent<PvpManager>();
		HeroSpriteCheck();
	}

	void HeroSpriteCheck() {
		// memberListNum is 1-based: entry 3 reads remainBasicHeroMemberNum[2] and shows e.g.
		// sprite "hero7" if that value is 7.
		heroSprite.spriteName = "hero" + pvpManagerScript.remainBasicHeroMemberNum[memberListNum-1];
	}

	public void MemberChageAction() {
		// With nowSelectedSeatNum 2 the key becomes "pvpHeroSit2", storing the hero id shown by
		// this entry.
		StatController.instance.SetPrefs ("pvpHeroSit" + pvpManagerScript.nowSelectedSeatNum.ToString (), pvpManagerScript.remainBasicHeroMemberNum[memberListNum-1]);
		pvpManagerScript.OpenRankingPop();
	}

	void Update () {
	
	}
}
