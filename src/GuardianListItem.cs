/*
 * Fills one row of the guardian list from saved data. The row's guardianListNum selects the saved
 * level key, the sprite, the localized texts and the 1-based slot in GuardianManager's stat
 * arrays. The row then shows one of three panels: not owned, at max, or current and next stat. The
 * load runs on each enable and again at Start, and GuardianPopUp triggers it by message after a
 * summon. Clicking an owned row opens its detail popup.
 */
using UnityEngine;

public class GuardianListItem : MonoBehaviour {
    
    public UISprite guardianSprite;
    /// <summary>
    /// 1-based guardian index set per row. The manager's arrays are read at guardianListNum - 1, so
    /// the value must be at least 1 and within those arrays.
    /// </summary>
    public int guardianListNum;
    int guardianLevel;
    public UILabel guardianNameLabel;
    public UILabel guardianInfoLabel;
    public UILabel nowNumLabel;
    public UILabel upgradeNumLabel;
    int nowItemStatNum;
    int upgradeItemStatNum;

    public UILabel nowLevelLabel;

    public GameObject maxLevelInfo;
    public UILabel maxLevelInfoLabel;
    int maxItemStatNum;

    public UILabel beforePurchase;

    public GameObject itemInfo;

    GuardianManager guardianManagerScript;
    GuardianPopUp guardianPopUpScript;

    void OnEnable()
    {
        // Both lookups run on every enable and need objects named exactly GuardianManager and
        // Pop_Guardian. GameObject.Find only returns active objects.
        guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
        guardianPopUpScript = GameObject.Find("Pop_Guardian").GetComponent<GuardianPopUp>();
        ListInfoLoad();
    }

    // Use this for initialization
    void Start ()
    {
        ListInfoLoad();
    }

    void OnClick()
    {
        // A level of 0 means not yet summoned, so that row opens no detail popup.
        if(guardianLevel != 0)
        {
            guardianPopUpScript.DetailPopUpOpenFromList(guardianListNum);
        }
    }

    void ListInfoLoad()
    {
        guardianLevel = StatController.instance.GetPrefsInt("guardian_" + guardianListNum.ToString());
        // Starts from the gray sprite and switches to the colored one only when the saved level is
        // non-zero.
        guardianSprite.spriteName = "guardian_img_gray" + guardianListNum.ToString();

        if (guardianLevel != 0)
        {
            guardianSprite.spriteName = "guardian_img" + guardianListNum.ToString();
        }
        
        guardianNameLabel.text = I2.Loc.ScriptLocalization.Get("Guardian/guardianName" + guardianListNum.ToString());
        guardianInfoLabel.text = I2.Loc.ScriptLocalization.Get("Guardian/guardianInfo" + guardianListNum.ToString());
        nowLevelLabel.text = guardianLevel.ToString();

        // Cases 1 to 7 all do the same lookup. For any other number, both stats keep the values
        // from the previous load. Example: a current stat of 30 with an upgrade of 5 shows a next
        // value of 35.
        switch (guardianListNum)
        {
            case 1:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 2:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 3:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 4:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 5:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 6:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            case 7:
                nowItemStatNum = guardianManagerScript.guardianNowNum[guardianListNum - 1];
                upgradeItemStatNum = nowItemStatNum + guardianManagerScript.guardianUpgradeNum[guardianListNum - 1];
                break;
            default:
                break;
        }

        nowNumLabel.text = nowItemStatNum.ToString();
        upgradeNumLabel.text = upgradeItemStatNum.ToString();
        // Unlike the switch, this lookup runs for every guardianListNum. A number outside the
        // arrays' range throws here.
        maxItemStatNum = guardianManagerScript.guardianMaxNum[guardianListNum - 1];

        // Exactly one panel is active after each load. Unowned rows show only the purchase prompt.
        // A current stat at or above the max shows the max panel with the max value. Otherwise the
        // current-to-next stat panel is shown.
        if (guardianLevel == 0)
        {
            beforePurchase.gameObject.SetActive(true);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(false);
        }
        else if (nowItemStatNum >= maxItemStatNum)
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(true);
            itemInfo.SetActive(false);
            maxLevelInfoLabel.text = maxItemStatNum.ToString();
        }
        else
        {
            beforePurchase.gameObject.SetActive(false);
            maxLevelInfo.SetActive(false);
            itemInfo.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
