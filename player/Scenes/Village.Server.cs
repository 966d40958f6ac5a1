// Village scene, server part: ServerDataManager with the nickname popup, ServerShopManager with the daily coupon box,
// ServerContentPop and ServerResultPopUp on their popups, and ServerTest (jobs.md B.2, C).
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageServer()
	{
		NavigationManager nav = Get("NavigationManager").GetComponent<NavigationManager>();
		ServerDataManager data = Add<ServerDataManager>(Obj("ServerDataManager"));
		data.nickNameInput = Add<UIInput>(Obj("nickNameInput", nav.nickNamePopup));
		data.nickNameGuideLabel = Label("nickNameGuideLabel", nav.nickNamePopup);

		ServerShopManager shop = Add<ServerShopManager>(Obj("ServerShopManager"));
		shop.couponNumInput = Add<UIInput>(Obj("dailyCouponInput", nav.dailyCouponUI));
		shop.messageLabel = Label("dailyCouponMessage", nav.dailyCouponUI);

		Add<ServerContentPop>(nav.dataBackUpPopup);
		Add<ServerResultPopUp>(nav.successSavePop);
		Add<ServerTest>(Obj("ServerTest"));
	}
}
