using UnityEngine;

/// <summary>
/// Village hero field: places the saved heroes, summons and evolves them and keeps the count of
/// each tier in LevelHero{n}. Heroes of tier n are clones of heroPrefab[n-1], tagged "hero"+n.
/// </summary>
public class HeroManager : MonoBehaviour {

	public GameObject[] heroPrefab;
	public GameObject newHeroPopup;
	public UILabel heroCountLabel;

	public int heroAmountNow;
	public int heroAmountMax;
	public int limitHeroNum;

	// Set by the caller before EvolutionHeroes: that many heroes of evolutionSourceNum already destroyed.
	public int evolutionHeroAmount;
	public int evolutionTargetNum;
	public int evolutionSourceNum;

	ItemUpgradeManager itemUpgradeManagerScript;

	void Awake()
	{
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
	}

	void Start()
	{
		limitHeroNum = StatController.instance.GetPrefsInt("limitHeroLevel");

		// Places the heroes saved on the field, tier by tier.
		heroAmountNow = 0;
		for (int i = 0; i < limitHeroNum; i++)
		{
			int heroNum = StatController.instance.GetPrefsInt("LevelHero" + (i + 1));
			for (int j = 0; j < heroNum; j++)
			{
				HeroInstantiate(i + 1);
			}
			heroAmountNow += heroNum;
		}

		// Delayed so ItemUpgradeManager.Start has filled itemNowNum_HeroAmount first.
		Invoke("RefreshCountLabel", 0.1f);
	}

	void HeroInstantiate(int heroNum)
	{
		Vector3 heroPosition = new Vector3(Random.Range(-2.0f, 2.0f), Random.Range(-1.5f, 1.5f), 0);
		Instantiate(heroPrefab[heroNum - 1], heroPosition, Quaternion.identity);
	}

	/// <summary>
	/// heroIndex is 0-based. The caller spends the summon and counts the mission.
	/// </summary>
	public void AddHeroInstantiate(int heroIndex)
	{
		HeroInstantiate(heroIndex + 1);

		int heroNum = StatController.instance.GetPrefsInt("LevelHero" + (heroIndex + 1));
		StatController.instance.SetPrefs("LevelHero" + (heroIndex + 1), heroNum + 1);
		heroAmountNow++;
		RefreshCountLabel();

		SoundManager.Instance.PlaySound(SoundManager.Instance.instantiateClip);
	}

	/// <summary>
	/// Every pair becomes one hero of the next tier; an odd one left over comes back as its tier.
	/// </summary>
	public void EvolutionHeroes()
	{
		int newHeroAmount = evolutionHeroAmount / 2;
		int remainHeroAmount = evolutionHeroAmount % 2;

		for (int i = 0; i < newHeroAmount; i++)
		{
			HeroInstantiate(evolutionTargetNum);
		}
		for (int i = 0; i < remainHeroAmount; i++)
		{
			HeroInstantiate(evolutionSourceNum);
		}

		// Heroes of the source tier that were not given in evolutionHeroAmount stay counted.
		int sourceHeroNum = StatController.instance.GetPrefsInt("LevelHero" + evolutionSourceNum);
		int targetHeroNum = StatController.instance.GetPrefsInt("LevelHero" + evolutionTargetNum);
		StatController.instance.SetPrefs("LevelHero" + evolutionSourceNum, sourceHeroNum - evolutionHeroAmount + remainHeroAmount);
		StatController.instance.SetPrefs("LevelHero" + evolutionTargetNum, targetHeroNum + newHeroAmount);
		heroAmountNow -= newHeroAmount;
		RefreshCountLabel();

		MissionManager.Instance.MissionDataSave("evolution", 1);

		// A tier reached for the first time.
		if (evolutionTargetNum > HeroInfoManager.Instance.heroesGetNum)
		{
			StatController.instance.SetPrefs("ClearHeroLevel", evolutionTargetNum);
			// Only hero 1 has a seeded level, so a new hero starts at level 1.
			if (StatController.instance.GetPrefsInt("UpgradeLevelHero" + evolutionTargetNum) == 0)
			{
				StatController.instance.SetPrefs("UpgradeLevelHero" + evolutionTargetNum, 1);
			}
			HeroInfoManager.Instance.HeroStatLoad();

			newHeroPopup.SetActive(true);
			SoundManager.Instance.PlaySound(SoundManager.Instance.newHeroClip);
		}
		else
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.evolutionClip);
		}
	}

	public void NewHeroPopupClose()
	{
		newHeroPopup.SetActive(false);
	}

	/// <summary>
	/// The cap is the "amount" item's current value.
	/// </summary>
	public void RefreshCountLabel()
	{
		heroAmountMax = itemUpgradeManagerScript.itemNowNum_HeroAmount;
		heroCountLabel.text = heroAmountNow + "/" + heroAmountMax;
	}
}
