/*
 * Keeps a stock of manual hero-summon charges that refills one at a time on a timer and spends one
 * per summon. Update runs Cooltime every frame. Cooltime fills the slider toward createTime and,
 * when it is full, adds a charge and saves the count to prefs. HeroSpawnAction spends a charge to
 * instantiate a random hero through HeroManager. Both the charge cap and the refill time come from
 * ItemUpgradeManager through RefreshSpawnCountLabel, which also redraws the count labels.
 */
using System.Collections;
using UnityEngine;

public class HeroSpawnManager : MonoBehaviour
{
    public UISprite summonerSprite;
    public UILabel spawnNowAvailibleNumLabel;
    public UILabel spawnMaxAvailibleNumLabel;
    public UISlider heroSpawnCountSlider;
    private int spawnNowNum = 0;
    private int spawnMaxNum;
    private float time = 0;
    private float createTime;

    //script link

    private HeroManager heroManagerScript;
    private ItemUpgradeManager itemUpgradeManagerScript;
    private NavigationManager navigationManagerScript;
    // Use this for initialization
    void Awake()
    {
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
        itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();

    }
    void Start()
    {
        // The charge count persists under spawnNowNumSaved, but the refill timer is not saved and
        // restarts at zero.
        spawnNowNum = StatController.instance.GetPrefsInt("spawnNowNumSaved");
        createTime = 5.5f;

        // Delayed so that the cap and refill time are read after ItemUpgradeManager has computed
        // them in its own Start. Until then spawnMaxNum is 0, so Cooltime shows a full slider and
        // adds nothing.
        Invoke("RefreshSpawnCountLabel", 0.1f);
    }
    void Cooltime()
    {
        if(spawnNowNum>=spawnMaxNum)
        {
            heroSpawnCountSlider.value = 1;
        }
        else if(spawnNowNum < spawnMaxNum)
        {
            if(time< createTime)
            {
                time += Time.deltaTime;
                heroSpawnCountSlider.value = time / createTime;
            }
            else if(time>=createTime)
            {
                // A full slider becomes exactly one charge, and any leftover frame time is dropped
                // because time resets to 0.
                time = 0;
                heroSpawnCountSlider.value = 0;
                spawnNowNum++;
                StatController.instance.SetPrefs("spawnNowNumSaved", spawnNowNum);
                RefreshSpawnCountLabel();
            }
        }
    }
    public void RefreshSpawnCountLabel()
    {
        // Both values are read again on every call, so an upgrade bought in the item menu changes
        // the cap and refill time at the next refresh.
        spawnMaxNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;
        createTime = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;
        spawnMaxAvailibleNumLabel.text = spawnMaxNum.ToString();
        spawnNowAvailibleNumLabel.text = spawnNowNum.ToString();
    }
    public void HeroSpawnAction()
    {
        int heroAmountNow = heroManagerScript.heroAmountNow;
        int heroAmountMax = heroManagerScript.heroAmountMax;
        // If there are no charges left but there is still room for heroes, the tap does nothing.
        if (heroAmountNow < heroAmountMax && spawnNowNum > 0)
        {
            int itemLevelNum = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
            // The int upper bound of Random.Range is exclusive, so with spawn level 8 the roll is
            // 0..7. A roll of 5..7 is rolled again: with 6 in 10 odds into 0..5, otherwise into
            // 0..7 again.
            int randomNum = Random.Range(0, itemLevelNum);
            if(randomNum>4)
            {
                int againNum = Random.Range(0, 10);
                if(againNum<6)
                {
                    randomNum = Random.Range(0, 6);
                }
                else
                {
                    randomNum = Random.Range(0, itemLevelNum);
                }
            }
            // Rolls at or past heroesGetNum - 1 fall back to hero 0. With heroesGetNum 6, any roll
            // of 5 or more becomes 0.
            if (randomNum >= HeroInfoManager.Instance.heroesGetNum - 1)
                randomNum = 0;
            heroManagerScript.AddHeroInstantiate(randomNum);
            spawnNowNum--;
            StatController.instance.SetPrefs("spawnNowNumSaved", spawnNowNum);
            RefreshSpawnCountLabel();
            MissionManager.Instance.MissionDataSave("spawn", 1);
            StartCoroutine("SpriteSpawnAction");
        }
        else if(heroAmountNow >= heroAmountMax)
        {
            navigationManagerScript.OpenHeroFullPop();
        }
    }
    /// <summary>
    /// Swaps the summoner icon for 0.1 seconds as feedback for a successful summon.
    /// </summary>
    IEnumerator SpriteSpawnAction()
    {
        summonerSprite.spriteName = "menu_icon_spawn_over";
        yield return new WaitForSeconds(0.1f);
        summonerSprite.spriteName = "menu_icon_spawn";
    }
    // Update is called once per frame
    void Update()
    {
        Cooltime();
    }
}
