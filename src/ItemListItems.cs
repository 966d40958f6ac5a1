/*
 * Drives one row of the upgrade menu. It reads that item's base value, step, cap and costs from
 * ItemUpgradeManager's tables and combines them with the level saved in prefs. It writes the
 * resulting stat back into ItemUpgradeManager and sets the row's labels and panels. itemListNum
 * picks the table row, with 1 mapping to index 0, and itemListName picks which stat is computed.
 * PurchseItem charges gold or rubies, then PurchaseAction saves the next level, redraws the row
 * and asks the managers to reload; buying the first level of an auto item also switches it on.
 */
using UnityEngine;
using System.Collections.Generic;//dictionary 사용

public class ItemListItems : MonoBehaviour
{
    public int itemListNum;    //Item 별 번호
    public string itemListName;
    public string itemNumDataType;
    /// <summary>
    /// Zero means the item was never bought; level 1 is the base value.
    /// </summary>
    private int itemLevelNum;   //해당 Item의 Level

    //변수 지정

    public string purchsePointType;
    public UILabel itemNameLabel;
    public UILabel itemMentLabel;
    public UISprite costTypeIcon;
    public UILabel beforePurchase;
    public GameObject itemInfo;
    public GameObject purchaseBtObject;
    public GameObject maxLevelInfo;
    public UILabel maxLevelInfoLabel;
    public UILabel nowNumLabel;
    public UILabel upgradeNumLabel;
    public UILabel upgradeCostLabel;

    private int baseData;
    private int upgradeData;
    private int maxData;
    private float maxFloatData;
    private int baseCost;
    private int addCost;
    private int nowCost;
    private int nowItemStatNum;
    private int upgradeItemStatNum;
    private float coolTime_base;
    private float coolTime_upgrade;
    private float coolTime_max;
    private float floatNowNum;
    private float floatUpgradeNum;

    //script link

    private ItemUpgradeManager itemUpgradeManagerScript;
    private NavigationManager navigationManagerScript;
    private HeroManager heroManagerScript;

    void Awake()
    {
    }

    void OnEnable()
    {
        // References are found here, not in the empty Awake, so they are in place before each
        // refresh that happens when the row is shown.
        itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();

        RefreshFunction();
        TextInfoLabelLoad();
    }

    // Use this for initialization
    void Start()
    {
        // Repeats the refresh that OnEnable already did when the row was first shown.
        RefreshFunction();
        TextInfoLabelLoad();
    }
    void RefreshFunction()
    {
        // Order matters, because RefreshItemListInfo needs the table values and cooldown constants
        // loaded by the two calls before it.
        BaseDataLoad();     //가격, 기본 수치 불러오기
        FloatDataSet();     //float형 기본 수치 저장
        RefreshItemListInfo();      //각각 수치 불러오기
    }
    void TextInfoLabelLoad()
    {
        // Label text comes from I2 Localization keys built from itemListNum, such as
        // Items/itemTitle3 for row 3.
        itemNameLabel.text = I2.Loc.ScriptLocalization.Get("Items/itemTitle" + itemListNum.ToString());
        itemMentLabel.text = I2.Loc.ScriptLocalization.Get("Items/itemInfo" + itemListNum.ToString());
        if(purchsePointType == "gold")
        {
            costTypeIcon.spriteName = "icon_small_gold";
        }
        else
        {
            costTypeIcon.spriteName = "icon_small_ruby";
        }
    }
    void BaseDataLoad()
    {
        // The tables are indexed by itemListNum - 1, so itemListNum must run from 1 to the table
        // length. ItemUpgradeManager fills each table with 7 rows.
        baseData = itemUpgradeManagerScript.itemBaseNum[itemListNum - 1];
        upgradeData = itemUpgradeManagerScript.itemUpgradeNum[itemListNum - 1];
        maxData = itemUpgradeManagerScript.itemMaxNum[itemListNum - 1];
        baseCost = itemUpgradeManagerScript.baseCostNum[itemListNum - 1];
        addCost = itemUpgradeManagerScript.addCostNum[itemListNum - 1];
    }
    void FloatDataSet()
    {
        // The cooldown row uses these fixed numbers, not its table row.
        // ItemUpgradeManager.ReloadItemsData repeats the same 5.6 and 0.2 formula.
        coolTime_base = 5.6f;
        coolTime_upgrade = 0.2f;
        coolTime_max = 1f;
    }
    void RefreshItemListInfo()
    {
        // Stats follow base + step * (level - 1). For example, base 10, step 2 and level 3 give
        // 14, and the next-level preview adds one more step for 16. At level 0 the formula gives
        // base - step, but the row then shows only its before-purchase state.
        itemLevelNum = StatController.instance.GetPrefsInt("item_" + itemListName);
        switch (itemListName)
        {
            case "amount":
                itemUpgradeManagerScript.itemNowNum_HeroAmount = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_HeroAmount;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "cooltime":
                // Rounding to hundredths removes float error from the subtraction. Level 5 gives
                // 5.6 - 0.8 = 4.8, and the preview shows 4.6.
                float floatNum = Mathf.Round((coolTime_base - (coolTime_upgrade * (itemLevelNum - 1))) * 100);
                floatNum /= 100;

                itemUpgradeManagerScript.itemNowNum_SpawnCoolTime = floatNum;
                floatNowNum = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;
                floatUpgradeNum = floatNowNum - coolTime_upgrade;
                maxFloatData = coolTime_max;
                break;
            case "count":
                itemUpgradeManagerScript.itemNowNum_SpawnCount = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "levelup":
                itemUpgradeManagerScript.itemNowNum_SpawnLevel = baseData + upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
                upgradeItemStatNum = nowItemStatNum + upgradeData;
                break;
            case "autospawn":
                // The auto items are intervals in seconds, so each level subtracts the step
                // instead of adding it.
                itemUpgradeManagerScript.itemNowNum_AutoSpawn = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoSpawn;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;
            case "autoevolution":
                itemUpgradeManagerScript.itemNowNum_AutoEvolution = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoEvolution;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;
            case "autoruby":
                itemUpgradeManagerScript.itemNowNum_AutoRuby = baseData - upgradeData * (itemLevelNum - 1);
                nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoRuby;
                upgradeItemStatNum = nowItemStatNum - upgradeData;
                break;
        }
        //MaxLevel 상태엔 최대 값을 보여주고 그 안에선 다음 레벨 값을 보여준다.
        if (itemNumDataType == "int")
        {
            nowNumLabel.text = nowItemStatNum.ToString();
            upgradeNumLabel.text = upgradeItemStatNum.ToString();
            maxLevelInfoLabel.text = maxData.ToString();
        }
        else
        {
            // floatNowNum is set only by the cooltime case, so a row marked float must be the
            // cooldown row.
            nowNumLabel.text = floatNowNum.ToString();
            upgradeNumLabel.text = floatUpgradeNum.ToString();
            maxLevelInfoLabel.text = maxFloatData.ToString();
        }


        //Purchase 전엔 다른 material들을 안보여준다.
        if (itemLevelNum == 0)
        {
            // An unbought item hides both the stats and the max-level panel, and leaves the
            // purchase button as it is.
            beforePurchase.gameObject.SetActive(true);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(false);
        }
        //val 값이 max와 같아졌다면 Level Max image를 보여준다.
        else if (nowItemStatNum == maxData && itemNumDataType == "int" && itemListName != "autoruby")
        {
            // Rising int stats reach the cap exactly, so equality counts as maxed. This branch and
            // the two after it also hide the purchase button.
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else if (nowItemStatNum <= maxData && itemNumDataType == "int" && itemListName == "autoruby")
        {
            // The ruby interval shrinks toward its cap, so reaching or passing the cap counts as
            // maxed.
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else if (floatNowNum <= maxFloatData && itemNumDataType == "float")
        {
            // The cooldown counts as maxed once it is 1 second or less.
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            purchaseBtObject.SetActive(false);
        }
        else
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(true);
        }

        //Cost 출력
        if(purchsePointType == "gold")
        {
            // Gold cost grows with the level times the previous level. With base 100, add 10 and
            // level 3, gold costs 100 + 10 * 2 * 3 = 160, while a ruby item at the same level
            // costs 100 + 10 * 2 = 120. At level 0, gold costs the base price and ruby costs base
            // - add.
            nowCost = baseCost + addCost * (itemLevelNum - 1) * itemLevelNum;
        }
        else
        {
            nowCost = baseCost + addCost * (itemLevelNum - 1);
        }
        upgradeCostLabel.text = nowCost.ToString();

    }
    public void PurchseItem()
    {
        // nowCost is the price last computed by RefreshItemListInfo. If the balance is too low, or
        // the type string is neither gold nor ruby, the call falls through to the failure sound.
        if ((int)CoinManager.Instance.Coins >= nowCost && purchsePointType == "gold")
        {
            CoinManager.Instance.RemoveCoins(nowCost);
            PurchaseAction();
        }
        else if ((int)CoinManager.Instance.Rubys >= nowCost && purchsePointType == "ruby")
        {
            CoinManager.Instance.RemoveRubys(nowCost);
            PurchaseAction();
        }
        else
        {
            Debug.Log("No Coins~~!!!");
            SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
        }
    }
    void PurchaseAction()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
        // The level is saved before RefreshFunction runs, because the refresh reads the level back
        // from prefs to recompute the stat, the labels and the next cost.
        int itemLevelNum = this.itemLevelNum;
        int newDataNum = itemLevelNum + 1;

        StatController.instance.SetPrefs("item_" + itemListName, newDataNum);
        RefreshFunction();

        navigationManagerScript.ListUpgradeEffect();

        // Reloading lets ItemUpgradeManager and HeroManager pick up the new level right away.
        itemUpgradeManagerScript.ReloadItemsData();
        heroManagerScript.RefreshCountLabel();
        switch (itemListName)
        {
            case "autospawn":
                int itemOnActivaction = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);
                // Activation is stored once, so only the first purchase starts the auto item's
                // coroutine. Later levels just shorten the interval, which that coroutine reads
                // again each cycle.
                if (itemOnActivaction == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoSpawnActivationCheck();

                    UM_GameServiceManager.Instance.UnlockAchievement("new achievment5"); //자동 소환 장치 설치 PC
                }
                break;
            case "autoevolution":
                int itemOnActivaction2 = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);
                if (itemOnActivaction2 == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoEvolutionActivationCheck();
                }

                break;
            case "autoruby":
                int itemOnActivaction3 = StatController.instance.GetPrefsInt("itemActivation_" + itemListName);
                if (itemOnActivaction3 == 0)
                {
                    StatController.instance.SetPrefs("itemActivation_" + itemListName, 1);
                    itemUpgradeManagerScript.AutoRubyActivationCheck();
                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
