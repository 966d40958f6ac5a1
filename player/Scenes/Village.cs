// Village scene, core part: NavigationManager with its labels and popups, SettingManager, ShopManager, PvpLauncher
// (jobs.md B.2). The other parts (Village.<Part>.cs) hang their managers and rows on these objects.
using UnityEngine;

public static partial class SceneTable
{
	/// <summary>
	/// Partial methods with no body in this part; each is implemented in its own
	/// Village.&lt;Part&gt;.cs, and one left without an implementation makes its call below do
	/// nothing.
	/// </summary>
	static partial void VillageItems();
	static partial void VillageHeroes();
	static partial void VillageRare();
	static partial void VillageServer();
	static partial void VillageShop();
	static partial void VillageModes();

	static void Village()
	{
		// NavigationManager and the AdMob banner share one object, which the other parts later
		// look up by the name "NavigationManager".
		GameObject navObj = Obj("NavigationManager");
		NavigationManager nav = Add<NavigationManager>(navObj);
		Add<AdMobBanner>(navObj);
		// Popups and panels, named after NavigationManager's fields; all start closed.
		foreach (string n in ("PointViewTop popUpLevelUp popUpPowerUp popUpHeroBook popUpGuardian detailGuardian messageGuardian " +
			"popUpItems popUpShop popUpPackage popUpSetting popUpMission popUpHeroFull popUpDungeonList pupUpBossMobList " +
			"popUpFinalHero tutorialObject reviewPopObject ClosePopup tocListObject rareHeroPopup godBattlePopup nickNamePopup " +
			"dataBackUpPopup successSavePop serverCheckUpdate serverCheckRestore deviceCheckPopUp hakingUserPop " +
			"pvpEnterConditionPop dailyCouponUI").Split(' '))
			typeof(NavigationManager).GetField(n).SetValue(nav, Obj(n, null, false));
		// These lines need the loop above to have run, since they parent objects under popups it
		// stored, such as popUpPackage, tutorialObject, rareHeroPopup and dataBackUpPopup;
		// restoreCoolTimeLabel likewise needs restoreBtCharge from the line before it.
		nav.bottomUiObject = Obj("bottomUiObject");
		nav.bottomWallObject = Obj("bottomWallObject");
		nav.tocLauncher = Obj("tocLauncher", nav.bottomUiObject);
		nav.listPackage = Obj("listPackage", nav.popUpPackage, false);
		nav.tuto1Img = Obj("tuto1Img", nav.tutorialObject);
		// Only the first tutorial image starts shown.
		nav.tuto2Img = Obj("tuto2Img", nav.tutorialObject, false);
		nav.rareHeroSummonPop = Obj("rareHeroSummonPop", nav.rareHeroPopup, false);
		nav.rareHeroList = Obj("rareHeroList", nav.rareHeroPopup);
		nav.rareHeroDetail = Obj("rareHeroDetail", nav.rareHeroPopup, false);
		nav.listUpgradeEffect = Prefab("listUpgradeEffect");
		nav.goldLabel = Label("goldLabel", navObj);
		nav.rubyLabel = Label("rubyLabel", navObj);
		nav.stoneLabel = Label("stoneLabel", navObj);
		nav.goldLabel2 = Label("goldLabel2", nav.PointViewTop);
		nav.rubyLabel2 = Label("rubyLabel2", nav.PointViewTop);
		nav.stoneLabel2 = Label("stoneLabel2", nav.PointViewTop);
		nav.fullHeroMentLabel = Label("fullHeroMentLabel", navObj);
		// Hidden right after lookup, so the full-hero message stays off until something turns it
		// on.
		nav.fullHeroMentLabel.gameObject.SetActive(false);
		nav.resultPopUpMessage = Label("resultPopUpMessage", nav.successSavePop);
		nav.restoreBtEnable = Obj("restoreBtEnable", nav.dataBackUpPopup);
		nav.restoreBtDisable = Obj("restoreBtDisable", nav.dataBackUpPopup, false);
		nav.restoreBtCharge = Obj("restoreBtCharge", nav.dataBackUpPopup, false);
		nav.restoreCoolTimeLabel = Label("restoreCoolTimeLabel", nav.restoreBtCharge);

		// Coupons: the two tabs of the setting popup, and the pre-registration coupon box.
		SettingManager set = Add<SettingManager>(Obj("SettingManager"));
		// The current-coupon tab starts open and the past-coupon tab closed.
		set.nowCouponSet = Obj("nowCouponSet", nav.popUpSetting);
		set.pastCouponSet = Obj("pastCouponSet", nav.popUpSetting, false);
		set.couponNumInput = Add<UIInput>(Obj("couponNumInput", set.nowCouponSet));
		set.messageLabel = Label("messageLabel", set.nowCouponSet);
		set.couponNumInput2 = Add<UIInput>(Obj("couponNumInput2", set.pastCouponSet));
		set.messageLabel2 = Label("messageLabel2", set.pastCouponSet);
		// The third input and label hang directly on popUpSetting rather than on either tab.
		set.couponNumInput3 = Add<UIInput>(Obj("couponNumInput3", nav.popUpSetting));
		set.messageLabel3 = Label("messageLabel3", nav.popUpSetting);

		// ShopManager's bought-package popup has no parent popup and starts closed.
		Add<ShopManager>(Obj("ShopManager")).purchasedPackPopUp = Obj("purchasedPackPopUp", null, false);
		Add<PvpLauncher>(Obj("PvpLauncher"));

		// The parts run last because they read objects set up above, such as nav.nickNamePopup,
		// nav.dailyCouponUI and the popUpSetting object.
		VillageItems();
		VillageHeroes();
		VillageRare();
		VillageServer();
		VillageShop();
		VillageModes();
	}
}
