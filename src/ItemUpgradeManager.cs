/*
 * Holds the upgrade tables loaded from CSV and the current value of each upgradeable stat, and
 * runs the three automatic items. Start loads seven table rows, derives every stat from its saved
 * level and starts whichever auto items are already activated. Auto spawn and auto evolution loop
 * forever and read their interval from prefs again each cycle. Auto ruby runs one countdown whose
 * progress is saved every second, and AutoRubyRewardAction restarts it once the reward is
 * collected. Other scripts read the itemNowNum fields and call ReloadItemsData after a purchase.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemUpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Row order, as used below: 0 hero amount, 1 cooldown, 2 spawn count, 3 spawn level, 4 auto
    /// spawn, 5 auto evolution, 6 auto ruby.
    /// </summary>
    public int[] itemBaseNum;
    public int[] itemUpgradeNum;
    public int[] itemMaxNum;
    public int[] baseCostNum;
    public int[] addCostNum;
    public int itemNowNum_HeroAmount;
    public float itemNowNum_SpawnCoolTime;
    public int itemNowNum_SpawnCount;
    public int itemNowNum_SpawnLevel;
    public int itemNowNum_AutoSpawn;
    public int itemNowNum_AutoEvolution;
    public int itemNowNum_AutoRuby;
    public GameObject autoSpawnObject;
    public GameObject autoEvolutionObject;
    public GameObject autoRubyObject;
    public GameObject autoRubyReward;
    public UISlider autoSpawnSlider;
    public UISlider autoEvolutionSlider;
    public UISlider autoRubySlider;
    public UISprite autoSpawnSprite;
    public UISprite autoEvolutionSprite;
    public UILabel timeLabel;
    /// <summary>
    /// The reward size is rolled when the ruby timer ends and paid out later by
    /// AutoRubyRewardAction.
    /// </summary>
    public int autoRubyAmountNum;

    int itemListAmount;
    GameObject[] target;
    HeroManager heroManagerScript;
    GuardianManager guardianManagerScript;
    // Use this for initialization
    void Awake()
    {
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
        guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();

    }

    void Start()
    {
        itemListAmount = 7; //Item Menu 에서 한페이지에 뿌려줄 Item갯수
        // The tables must be filled before ReloadItemsData indexes them and before the auto
        // coroutines read rows 4 to 6.
        CsvDataLoad();
        ReloadItemsData();

        AutoItemsRun();
    }
    void CsvDataLoad()
    {
        itemBaseNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            // CsvLoader must supply at least itemListAmount rows that contain these columns.
            itemBaseNum[i] = (int)CsvLoader.Instance.itemsData[i]["BaseData"];
        }
        itemUpgradeNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            itemUpgradeNum[i] = (int)CsvLoader.Instance.itemsData[i]["UpgradeData"];
        }
        itemMaxNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            itemMaxNum[i] = (int)CsvLoader.Instance.itemsData[i]["MaxData"];
        }
        baseCostNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            baseCostNum[i] = (int)CsvLoader.Instance.itemsData[i]["BaseCost"];
        }
        addCostNum = new int[itemListAmount];
        for (int i = 0; i < itemListAmount; i++)
        {
            addCostNum[i] = (int)CsvLoader.Instance.itemsData[i]["AddCost"];
        }
    }
    public void ReloadItemsData()
    {
        //Amount값 읽기 아이템 가지 수 * 아이템 레벨
        int itemLevelAmount = StatController.instance.GetPrefsInt("item_amount");
        // Uses the same base + step * (level - 1) rule as the menu rows, so an unbought item at
        // level 0 gets base - step.
        itemNowNum_HeroAmount = itemBaseNum[0] + (itemUpgradeNum[0] * (itemLevelAmount - 1));

        //Cooltime
        float itemLevelCoolTime = StatController.instance.GetPrefsInt("item_cooltime");
        // The cooldown ignores the table and uses 5.6 seconds minus 0.2 for each level above 1,
        // rounded to hundredths. Level 0 gives 5.8.
        float floatNum = Mathf.Round((5.6f - (0.2f * (itemLevelCoolTime - 1)))*100);
        floatNum /= 100;
        itemNowNum_SpawnCoolTime = floatNum;

        //Count
        int itemLevelCount = StatController.instance.GetPrefsInt("item_count");
        itemNowNum_SpawnCount = itemBaseNum[2] + (itemUpgradeNum[2] * (itemLevelCount - 1));

        //levelup
        int itemLevelUp = StatController.instance.GetPrefsInt("item_levelup");
        itemNowNum_SpawnLevel = itemBaseNum[3] + (itemUpgradeNum[3] * (itemLevelUp - 1));

        //autospawn
        int itemLevelAutoSpawn = StatController.instance.GetPrefsInt("item_autospawn");
        // Auto items are intervals in seconds that shrink with each level. For example, base 60,
        // step 5 and level 3 give 50.
        itemNowNum_AutoSpawn = itemBaseNum[4] - (itemUpgradeNum[4] * (itemLevelAutoSpawn - 1));
        //autoEvolution
        int itemLevelAutoEvolution = StatController.instance.GetPrefsInt("item_autoevolution");
        itemNowNum_AutoEvolution = itemBaseNum[5] - (itemUpgradeNum[5] * (itemLevelAutoEvolution - 1));
        //autoRuby
        int itemLevelAutoRuby = StatController.instance.GetPrefsInt("item_autoruby");
        itemNowNum_AutoRuby = itemBaseNum[6] - (itemUpgradeNum[6] * (itemLevelAutoRuby - 1));
    }

    #region AutoItems
    /// <summary>
    /// AutoSpawn
    /// AutoEvolution
    /// AutoRuby
    /// </summary>
    public void AutoItemsRun()
    {
        AutoSpawnActivationCheck();
        AutoEvolutionActivationCheck();
        AutoRubyActivationCheck();
    }
    //AutoSpawn
    public void AutoSpawnActivationCheck()
    {
        int actitvationCheck = StatController.instance.GetPrefsInt("itemActivation_autospawn");
        // Any nonzero activation value shows the control and starts the loop. The on/off switch
        // only decides whether a finished cycle spawns a hero.
        if (actitvationCheck != 0)
        {
            autoSpawnObject.SetActive(true);
            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");
            if (onOffCheck == 1)
            {
                autoSpawnSprite.spriteName = "icon_auto_spawn";
            }
            else
            {
                autoSpawnSprite.spriteName = "icon_auto_spawn_off";
            }
            StartCoroutine(AutoSpawn());
        }
    }
    IEnumerator AutoSpawn()
    {
        while (true)
        {
            // The interval is read again every cycle, so an upgrade takes effect from the next
            // cycle.
            int autospawn_itemLevelNum = StatController.instance.GetPrefsInt("item_autospawn");
            itemNowNum_AutoSpawn = itemBaseNum[4] - (itemUpgradeNum[4] * (autospawn_itemLevelNum - 1));
            // The slider coroutine runs alongside the wait. With a 10-second interval, the slider
            // rises by 0.1 each second.
            StartCoroutine(AutoSpawnTime(itemNowNum_AutoSpawn));
            yield return new WaitForSeconds(itemNowNum_AutoSpawn);
            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");
            int nowHero = heroManagerScript.heroAmountNow;
            int maxHero = heroManagerScript.heroAmountMax;
            // A cycle still passes when the switch is off or the heroes are full, and nothing is
            // queued for later.
            if (nowHero < maxHero && onOffCheck == 1)
            {
                int itemLevelNum = itemNowNum_SpawnLevel;
                // Uses the same roll as a manual summon, except that a roll above 4 is pulled back
                // into 0..5 with 7 in 10 odds.
                int randomNum = Random.Range(0, itemLevelNum);
                if (randomNum > 4)
                {
                    int againNum = Random.Range(0, 10);
                    if (againNum < 7)
                    {
                        randomNum = Random.Range(0, 6);
                    }
                    else
                    {
                        randomNum = Random.Range(0, itemLevelNum);
                    }
                }
                if (randomNum >= HeroInfoManager.Instance.heroesGetNum - 1)
                    randomNum = 0;
                heroManagerScript.AddHeroInstantiate(randomNum);
            }
        }
    }
    public IEnumerator AutoSpawnTime(float maxTime)
    {
        float time = 0;
        // Counts whole seconds and stops once time reaches maxTime.
        while (time < maxTime)
        {
            yield return new WaitForSeconds(1f);
            time++;
            autoSpawnSlider.value = time / maxTime;
        }
    }
    public void AutoSpawnOnOff()
    {
        int actitvationCheck = StatController.instance.GetPrefsInt("itemOnOff_autospawn");
        // A stored 0 turns the switch on; any other stored value turns it off.
        if (actitvationCheck == 0)
        {
            StatController.instance.SetPrefs("itemOnOff_autospawn", 1);
            autoSpawnSprite.spriteName = "icon_auto_spawn";
        }
        else
        {
            StatController.instance.SetPrefs("itemOnOff_autospawn", 0);
            autoSpawnSprite.spriteName = "icon_auto_spawn_off";
        }
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }
    //AutoEvolution
    public void AutoEvolutionActivationCheck()
    {
        int actitvationCheck = StatController.instance.GetPrefsInt("itemActivation_autoevolution");
        if (actitvationCheck != 0)
        {
            autoEvolutionObject.SetActive(true);
            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");
            if (onOffCheck == 1)
            {
                autoEvolutionSprite.spriteName = "icon_auto_evolution";
            }
            else
            {
                autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
            }
            StartCoroutine(AutoEvolution());
        }
    }
    IEnumerator AutoEvolution()
    {
        while (true)
        {
            int autoevolution_itemLevelNum = StatController.instance.GetPrefsInt("item_autoevolution");
            itemNowNum_AutoEvolution = itemBaseNum[5] - (itemUpgradeNum[5] * (autoevolution_itemLevelNum - 1));
            StartCoroutine(AutoEvolutionTime(itemNowNum_AutoEvolution));

            yield return new WaitForSeconds(itemNowNum_AutoEvolution);
            int onOffCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");

            if (onOffCheck == 1)
            {
                // Hero counts are reloaded before the scan so that heroes spawned since the last
                // cycle are counted.
                HeroInfoManager.Instance.HeroInfoLoad();

                // Scans from the lowest hero type. The break stops after the first type with two
                // or more heroes, so at most one type is handled per cycle.
                for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++)
                {
                    // A stored 1 under DontEvoHero plus the 1-based type number excludes that
                    // type.
                    int alertPopNum = StatController.instance.GetPrefsInt("DontEvoHero" + (i + 1).ToString());
                    if (HeroInfoManager.Instance.heroesAmount[i] >= 2 && alertPopNum != 1)
                    {
                        int finalLimitNum = i + 1;
                        // Types at or above limitHeroNum are not evolved, but the break still ends
                        // the scan for this cycle.
                        if (finalLimitNum < heroManagerScript.limitHeroNum)
                        {//5성 영웅까지
                            // Every hero of the type is destroyed and the count is passed to
                            // HeroManager. For i = 0, objects tagged hero1 are removed, the source
                            // is 1 and the target is 2.
                            target = GameObject.FindGameObjectsWithTag("hero" + (i + 1));
                            foreach (GameObject targetGameObjects in target)
                            {
                                Destroy(targetGameObjects.gameObject);
                            }

                            heroManagerScript.evolutionHeroAmount = target.Length;
                            heroManagerScript.evolutionTargetNum = i + 1 + 1;
                            heroManagerScript.evolutionSourceNum = i + 1;

                            heroManagerScript.EvolutionHeroes();

                        }
                        else
                        {
                            Debug.Log("Final Hero");
                        }
                        HeroInfoManager.Instance.HeroInfoLoad();
                        break;
                    }

                }
            }
        }
    }
    public IEnumerator AutoEvolutionTime(float maxTime)
    {
        float time = 0;
        while (time < maxTime)
        {
            yield return new WaitForSeconds(1f);
            time++;
            autoEvolutionSlider.value = time / maxTime;
        }
    }
    public void AutoEvolutionOnOff()
    {
        int actitvationCheck = StatController.instance.GetPrefsInt("itemOnOff_autoevolution");
        if (actitvationCheck == 0)
        {
            StatController.instance.SetPrefs("itemOnOff_autoevolution", 1);
            autoEvolutionSprite.spriteName = "icon_auto_evolution";
        }
        else
        {
            StatController.instance.SetPrefs("itemOnOff_autoevolution", 0);
            autoEvolutionSprite.spriteName = "icon_auto_evolution_off";
        }
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }
    //AutoRuby
    public void AutoRubyActivationCheck()
    {
        int actitvationCheck = StatController.instance.GetPrefsInt("itemActivation_autoruby");
        if (actitvationCheck != 0)
        {
            autoRubyObject.SetActive(true);
            StartCoroutine(AutoRuby());
        }
    }
    IEnumerator AutoRuby()
    {
        while (true)
        {
            int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
            itemNowNum_AutoRuby = itemBaseNum[6] - (itemUpgradeNum[6] * (autoruby_itemLevelNum - 1));
            int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");
            StartCoroutine(AutoRubyTime(itemNowNum_AutoRuby));
            // Waits only for the time that is left, since AutoRubyTime saves the elapsed seconds.
            // An interval of 30 with 12 seconds saved waits 18 seconds.
            yield return new WaitForSeconds((itemNowNum_AutoRuby - currentTime));

            int guardianLevel = guardianManagerScript.guardianNowNum[2];
            // The int upper bound is exclusive, so with guardianNowNum[2] at 2 the reward is 3 to
            // 6 rubies.
            int ranNum = Random.Range(3, guardianLevel + 5);
            autoRubyAmountNum = ranNum;

            Vector3 rewardPosition = new Vector3(-4.8f, -0f, 0f);
            Instantiate(autoRubyReward, rewardPosition, Quaternion.identity);
            // The loop runs only once. The next countdown starts when AutoRubyRewardAction resets
            // the timer and calls AutoRubyActivationCheck again.
            break;
        }
    }
    public IEnumerator AutoRubyTime(float maxTime)
    {
        int autoruby_itemLevelNum = StatController.instance.GetPrefsInt("item_autoruby");
        itemNowNum_AutoRuby = itemBaseNum[6] - (itemUpgradeNum[6] * (autoruby_itemLevelNum - 1));
        int currentTime = StatController.instance.GetPrefsInt("currentTime_autoruby");
        // Resumes from the saved elapsed seconds and saves after each second, so a restarted
        // countdown continues from where it stopped.
        while (currentTime < maxTime)
        {
            yield return new WaitForSeconds(1f);
            currentTime++;
            StatController.instance.SetPrefs("currentTime_autoruby", currentTime);
            // currentTime is an int but maxTime is a float, so the division gives a fraction, for
            // example 12 / 30 = 0.4.
            autoRubySlider.value = currentTime / maxTime;
        }
    }
    //Reward
    public void AutoRubyRewardAction()
    {
        // Pays the rolled rubies and one stone, removes the reward object, clears the saved
        // progress and restarts the countdown.
        CoinManager.Instance.AddRubys(autoRubyAmountNum);
        CoinManager.Instance.AddStones(1);
        Destroy(GameObject.FindGameObjectWithTag("reward_ruby"));
        StatController.instance.SetPrefs("currentTime_autoruby", 0);
        AutoRubyActivationCheck();
    }
    #endregion

    // Update is called once per frame
    void Update()
    {


    }
}
