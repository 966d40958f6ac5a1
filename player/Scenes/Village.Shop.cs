// Village scene, shop and plugin part: GoogleRewardManager, GiftSystem with its gift monster prefab and claim popup,
// the sound button in the setting popup, and the package launcher.
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageShop()
	{
		Add<GoogleRewardManager>(Obj("GoogleRewardManager"));

		GiftSystem gift = Add<GiftSystem>(Obj("GiftSystem"));
		gift.giftMonPrefabs = Prefab("GiftMon", "gift");
		Add<GiftmonManager>(gift.giftMonPrefabs);
		Add<tk2dSprite>(gift.giftMonPrefabs);
		gift.giftCheckPop = Obj("giftCheckPop", null, false);
		gift.giftCheckLabel = Label("giftCheckLabel", gift.giftCheckPop);

		SoundMuteButton sound = Add<SoundMuteButton>(Obj("SoundMuteButton", Get("popUpSetting")));
		sound.soundMuteButtion = Add<UISprite>(sound.gameObject);
		sound.soundMuteLabel = Label("soundMuteLabel", sound.gameObject);

		Add<PackageLauncher>(Obj("PackageLauncher"));
	}
}
