using UnityEngine;

/// <summary>
/// One row of the rare-hero list (tag rarehero_list), the rare counterpart of GuardianListItem.
/// rareHeroListNum is the 1-based hero number; only owned heroes open the detail view.
/// </summary>
public class RareHeroListItem : MonoBehaviour {

	public int rareHeroListNum;
	public UISprite rareHeroSprite;
	public UILabel rareHeroNameLabel;
	public UILabel nowLevelLabel;
	int rareHeroLevel;

	void OnEnable()
	{
		ListInfoLoad();
	}

	void OnClick()
	{
		if (rareHeroLevel != 0)
		{
			GameObject.Find("RareHeroPopUp").GetComponent<RareHeroPopUp>().DetailViewPopUpOpen(rareHeroListNum);
		}
	}

	void ListInfoLoad()
	{
		rareHeroLevel = StatController.instance.GetPrefsInt("LevelRareHero" + rareHeroListNum);
		rareHeroSprite.spriteName = "nhero" + rareHeroListNum;
		rareHeroNameLabel.text = I2.Loc.ScriptLocalization.Get("RareHero/r_heroname" + rareHeroListNum);
		nowLevelLabel.text = rareHeroLevel.ToString();
	}
}
