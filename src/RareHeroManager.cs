using UnityEngine;

/// <summary>
/// Keeps the list of owned rare heroes (LevelRareHero{n} above 0, numbered from 1), places three
/// of them in town from the slots RandomRareHero1 (center), 2 (left) and 3 (right), and shows the
/// god-battle messages.
/// </summary>
public class RareHeroManager : MonoBehaviour {

	public int rareHeroTypeAmount;
	public int activatedHeroAmount;
	public int[] activatedHeroCheck;

	public int inGameHeroNum_Center;
	public int inGameHeroNum_Left;
	public int inGameHeroNum_Right;

	public GameObject summonEffect;
	public GameObject summonEffect2;

	// The three rare heroes standing in town.
	public tk2dSprite townHero_Center;
	public tk2dSprite townHero_Left;
	public tk2dSprite townHero_Right;

	public GameObject mentLackGold;
	public GameObject mentNoHero;

	void Awake()
	{
		rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
	}

	/// <summary>
	/// BattleListItem reads activatedHeroAmount without recounting, so it is counted at start.
	/// </summary>
	void Start()
	{
		CheckRareHeroAmount();
	}

	/// <summary>
	/// activatedHeroCheck holds the owned hero numbers from 1 upward in type order; the town
	/// heroes are placed again from the new count.
	/// </summary>
	public void CheckRareHeroAmount()
	{
		activatedHeroAmount = 0;
		for (int i = 0; i < rareHeroTypeAmount; i++)
		{
			if (HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
			{
				activatedHeroAmount++;
			}
		}

		activatedHeroCheck = new int[activatedHeroAmount];
		int countNum = 0;
		for (int i = 0; i < rareHeroTypeAmount; i++)
		{
			if (HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
			{
				activatedHeroCheck[countNum] = i + 1;
				countNum++;
			}
		}
		RareHeroInTownAction();
	}

	// Reloads the rare levels (LevelRareHero{n}) and stats into HeroInfoManager.
	public void RefreshRareHeroData()
	{
		HeroInfoManager.Instance.HeroStatLoad();
	}

	/// <summary>
	/// With four or more owned heroes the slot prefs decide; with fewer, the owned heroes fill the
	/// slots in list order and empty slots are hidden.
	/// </summary>
	public void RareHeroInTownAction()
	{
		inGameHeroNum_Center = 0;
		inGameHeroNum_Left = 0;
		inGameHeroNum_Right = 0;

		if (activatedHeroAmount >= 4)
		{
			inGameHeroNum_Center = StatController.instance.GetPrefsInt("RandomRareHero1");
			inGameHeroNum_Left = StatController.instance.GetPrefsInt("RandomRareHero2");
			inGameHeroNum_Right = StatController.instance.GetPrefsInt("RandomRareHero3");
		}
		else
		{
			if (activatedHeroAmount >= 1) inGameHeroNum_Center = activatedHeroCheck[0];
			if (activatedHeroAmount >= 2) inGameHeroNum_Left = activatedHeroCheck[1];
			if (activatedHeroAmount >= 3) inGameHeroNum_Right = activatedHeroCheck[2];
		}

		TownHeroSet(townHero_Center, inGameHeroNum_Center);
		TownHeroSet(townHero_Left, inGameHeroNum_Left);
		TownHeroSet(townHero_Right, inGameHeroNum_Right);
	}

	void TownHeroSet(tk2dSprite townHero, int heroNum)
	{
		townHero.gameObject.SetActive(heroNum != 0);
		if (heroNum != 0)
		{
			townHero.SetSprite("nhero" + heroNum);
		}
	}

	public void MentShowGold()
	{
		// Off before on restarts its enable animation when tapped again.
		mentLackGold.SetActive(false);
		mentLackGold.SetActive(true);
		Invoke("HideMent", 2.0f);
	}

	public void MentShowHero()
	{
		mentNoHero.SetActive(false);
		mentNoHero.SetActive(true);
		Invoke("HideMent", 2.0f);
	}

	void HideMent()
	{
		mentLackGold.SetActive(false);
		mentNoHero.SetActive(false);
	}
}
