using Xunit;

public class IntroTests
{
	[Fact]
	public void FirstLaunchSeedsTheSave()
	{
		Harness.Start();
		Assert.Equal("200000", Harness.Run("prefs SavedGold"));
		Assert.Equal("4000", Harness.Run("prefs SavedRuby"));
		Assert.Equal("500", Harness.Run("prefs SavedStone"));
		Assert.Equal("1", Harness.Run("prefs GameStart"));
	}

	[Fact]
	public void LaterLaunchesKeepTheSaveAndCountUp()
	{
		Harness.Start();
		Harness.GoVillage();
		Harness.Run("click NavigationManager TutorialStep2");
		Harness.Restart();
		Assert.Equal("1", Harness.Run("prefs TutorialVillage"));
		Assert.Equal("2", Harness.Run("prefs GameStart"));
		Harness.Restart();
		Harness.Restart();
		Assert.Equal("3", Harness.Run("prefs GameStart"));
		Assert.Equal("200000", Harness.Run("prefs SavedGold"));
	}

	[Fact]
	public void LaunchCounterStartsAtZero()
	{
		Harness.Start();
		Assert.Equal("0", Harness.Run("prefs PackageOpenCount"));
		Harness.Restart();
		Assert.Equal("1", Harness.Run("prefs PackageOpenCount"));
		Harness.Restart();
		Assert.Equal("2", Harness.Run("prefs PackageOpenCount"));
	}

	[Fact]
	public void SixthLaunchForcesThePackageOfferOnce()
	{
		Harness.Start();
		for (int i = 0; i < 5; i++) Harness.Restart();
		Assert.Equal("5", Harness.Run("prefs PackageOpenCount"));
		Harness.GoVillage();
		Assert.Equal("7", Harness.Run("prefs PackageOpenCount"));
		Harness.Run("wait 5");
		Assert.StartsWith("popUpPackage active", Harness.Run("show popUpPackage"));
		Harness.Restart();
		Harness.GoVillage();
		Harness.Run("wait 6");
		Assert.StartsWith("popUpPackage inactive", Harness.Run("show popUpPackage"));
	}

	[Fact]
	public void GuestStartReachesTheVillage()
	{
		Harness.Start();
		Assert.Equal("Intro", Harness.Run("scene"));
		Harness.Run("click IntroManager GuestCheckPopOpen");
		Assert.StartsWith("guestLoginPop active", Harness.Run("show guestLoginPop"));
		Harness.Run("click IntroManager GuestCheckPopClose");
		Assert.StartsWith("guestLoginPop inactive", Harness.Run("show guestLoginPop"));
		Harness.GoVillage();
		Assert.Equal("Village", Harness.Run("scene"));
	}
}
