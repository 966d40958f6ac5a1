/*
 * Checks what launching the game does to the saved prefs. The first Start seeds gold, rubies,
 * stones and a launch count. Each Restart raises the counters without seeding again. The package
 * offer pops up only on the Village visit after the sixth launch. The guest path opens and closes
 * its popup and then reaches the Village.
 */
using Xunit;
using static Harness;

public class IntroTests
{
	[Fact]
	public void FirstLaunchSeedsTheSave()
	{
		Start();
		Assert.Equal("200000", Pref("SavedGold"));
		Assert.Equal("4000", Pref("SavedRuby"));
		Assert.Equal("500", Pref("SavedStone"));
		Assert.Equal("1", Pref("GameStart"));
	}

	[Fact]
	public void LaterLaunchesKeepTheSaveAndCountUp()
	{
		Start();
		GoVillage();
		// Finishing the tutorial before relaunching lets the test check that a restart keeps
		// TutorialVillage at 1.
		Run("click NavigationManager TutorialStep2");
		Restart();
		Assert.Equal("1", Pref("TutorialVillage"));
		Assert.Equal("2", Pref("GameStart"));
		Restart();
		Restart();
		Assert.Equal("3", Pref("GameStart"));
		Assert.Equal("200000", Pref("SavedGold"));
	}

	[Fact]
	public void LaunchCounterStartsAtZero()
	{
		Start();
		Assert.Equal("0", Pref("PackageOpenCount"));
		Restart();
		Assert.Equal("1", Pref("PackageOpenCount"));
		Restart();
		Assert.Equal("2", Pref("PackageOpenCount"));
	}

	[Fact]
	public void SixthLaunchForcesThePackageOfferOnce()
	{
		Start();
		// Five relaunches put PackageOpenCount at 5, and entering the Village makes it 7. The
		// popup is active after 5 s, but after one more relaunch and visit it stays inactive, so
		// the offer shows once.
		for (int i = 0; i < 5; i++) Restart();
		Assert.Equal("5", Pref("PackageOpenCount"));
		GoVillage();
		Assert.Equal("7", Pref("PackageOpenCount"));
		Run("wait 5");
		Assert.StartsWith("popUpPackage active", Run("show popUpPackage"));
		Restart();
		GoVillage();
		Run("wait 6");
		Assert.StartsWith("popUpPackage inactive", Run("show popUpPackage"));
	}

	[Fact]
	public void GuestStartReachesTheVillage()
	{
		Start();
		Assert.Equal("Intro", Run("scene"));
		Run("click IntroManager GuestCheckPopOpen");
		Assert.StartsWith("guestLoginPop active", Run("show guestLoginPop"));
		Run("click IntroManager GuestCheckPopClose");
		Assert.StartsWith("guestLoginPop inactive", Run("show guestLoginPop"));
		GoVillage();
		Assert.Equal("Village", Run("scene"));
	}
}
