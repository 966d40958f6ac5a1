// Jobs that rest on the plugin stand-ins (issue 4): sign-in, store links, sound toggle, an in-app pack, the rewarded ad
// for dragon charges, the gift monster, leaderboards and achievements. The guest start is in IntroTests; the speed-up
// ads in DungeonTests and BattleTests.
using System;
using UnityEngine;
using Xunit;
using static Harness;

public class PluginJobTests
{
	static int Pref(string key) { return StatController.instance.GetPrefsInt(key); }

	[Fact]
	public void LoginConnectsThenEntersTheVillage()
	{
		Start();
		Assert.Contains("Connected!", Run("click IntroManager LoginAction"));
		Run("wait 1");
		Assert.Equal("Village", Run("scene"));
		Assert.Null(GooglePlayConnection.ActionConnectionResultReceived);

		Start();
		GooglePlayConnection.TestFail = true;
		GameObject failMsg = EngineHost.FindAny("loginFailMsg");
		Assert.Contains("STATUS_NETWORK_ERROR_NO_DATA", Run("click IntroManager LoginAction"));
		Assert.True(failMsg.activeSelf);
		Run("wait 1");
		Assert.Equal("Village", Run("scene"));
	}

	[Fact]
	public void StoreLinksPrintTheirUrl()
	{
		Start();
		Assert.Contains("details?id=com.raldavo.weapongirl", Run("click IntroManager GoWeaponGirl"));
		GoVillage();
		Assert.Contains("details?id=com.raldavo.weapongirl", Run("click NavigationManager GoWeaponGirl"));
		Assert.Contains("details?id=com.raldavo.herodefense", Run("click NavigationManager GoHe2"));
		Assert.Contains("details?id=com.raldavo.heroevosp", Run("click NavigationManager GoReview"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		Start();
		GoVillage();
		Run("click NavigationManager SettingPopOpen");
		Assert.Contains("text=\"ON\"", Run("show SoundMuteButton"));
		Run("click SoundMuteButton OnClick");
		string button = Run("show SoundMuteButton");
		Assert.Contains("sprite=bt_gray_small2", button);
		Assert.Contains("text=\"OFF\"", button);
		Assert.Equal(1, PlayerPrefs.GetInt("MutePreference"));
		Assert.Equal(0, Pref("SoundToggle"));
		Assert.True(SoundManager.Instance.GetComponent<AudioSource>().mute);
		Run("click SoundMuteButton OnClick");
		Assert.Contains("sprite=bt_green", Run("show SoundMuteButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("MutePreference"));
		Assert.Equal(1, Pref("SoundToggle"));
	}

	// Billing answers unpaid, so a pack changes nothing; a paid answer still meets the receipt check, which the
	// server stand-in refuses (ServerTests.ShopDataIsSentAndTheReceiptIsRefused).
	[Fact]
	public void InAppPackBoughtUnpaidGrantsNothing()
	{
		Start();
		GoVillage();
		Run("click ShopManager BuyStarterPack1");
		Run("wait 0.1");
		Assert.Equal(0, Pref("StarterPack1"));
		Assert.Equal(200000, Pref("SavedGold"));
	}

	[Fact]
	public void RewardedAdRefillsDragonCharges()
	{
		Start();
		GoVillage();
		EngineHost.LoadScene("PvpBattle");
		Run("wait 0.1");
		HeroInfoManager.Instance.fireCount = 0;
		Run("click UnityAdsPvpManager ShowRewardedAd");
		Run("wait 0.1");
		Assert.Equal(5, HeroInfoManager.Instance.fireCount);
		Assert.Equal(5, HeroInfoManager.Instance.fireCharge);
	}

	[Fact]
	public void GiftMonsterPaysItsReward()
	{
		// With the ad-skip pack the gift comes by itself within 45 s and pays at once.
		Start();
		StatController.instance.SetPrefs("SpecialPack6", 1);
		GoVillage();
		Run("wait 45.1");
		GiftSystem gift = GameObject.Find("GiftSystem").GetComponent<GiftSystem>();
		Assert.Equal("on", gift.giftMonCondition);
		Claim(gift);

		// Without it, a gift pays when the interstitial closes.
		StatController.instance.SetPrefs("SpecialPack6", 0);
		Run("click GiftSystem GiftMonInstantiate");
		Claim(gift);
	}

	static void Claim(GiftSystem gift)
	{
		int ruby = Pref("SavedRuby"), stone = Pref("SavedStone");
		Run("tap " + GameObject.FindWithTag("gift").name);
		Assert.True(gift.giftCheckPop.activeSelf);
		Assert.Contains(gift.giftTypeNum == 0 ? "rubies" : "stones", gift.giftCheckLabel.text);
		Assert.InRange(gift.giftAmountNum, 3, 8);
		Run("click GoogleRewardManager ShowRewardedAdForGift");
		Run("wait 0.1");
		Assert.False(gift.giftCheckPop.activeSelf);
		Assert.Equal(ruby + (gift.giftTypeNum == 0 ? gift.giftAmountNum : 0), Pref("SavedRuby"));
		Assert.Equal(stone + (gift.giftTypeNum == 1 ? gift.giftAmountNum : 0), Pref("SavedStone"));
	}

	[Fact]
	public void LeaderboardsAndAchievementsOpen()
	{
		Start();
		GoVillage();
		Assert.Contains("leaderboards", Run("click NavigationManager OpenGPGSLeaderBoard"));
		Assert.Contains("achievements", Run("click NavigationManager OpenGPGSAchievement"));
		// The first speed-up unlocks achievement 4.
		Run("click NavigationManager DungeonPopOpen");
		Run("click dungeonList1 GoDungeon");
		Run("wait 1");
		Run("click DungeonStageManager SpeedUpStart");
		Assert.Equal(new[] { "new achievment4" }, UM_GameServiceManager.UnlockedAchievements);
	}
}
