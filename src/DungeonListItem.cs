/*
 * One entry in the dungeon floor list. On enable it shows the floor label and either a slime icon
 * (unlocked) or a question mark (locked). GoDungeon stores the chosen floor in StageInfoManager
 * and loads the Dungeon scene. Unless the "AdmobCheck" pref is "off", it shows an interstitial on
 * every sixth entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonListItem : MonoBehaviour
{
    public UISprite slimeSprite;
    public UISprite questionSprite;
    public UILabel floorNumLabel;
    public int dungeonStageNum;
    int bossStageNum;
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // Both icons are hidden first, so a re-enabled item never shows both at once.
        slimeSprite.gameObject.SetActive(false);
        questionSprite.gameObject.SetActive(false);
        
        // The label shows the last floor of the block. For example, dungeonStageNum 11 shows 20.
        bossStageNum = dungeonStageNum + 9;
        //층수표시
        floorNumLabel.text = bossStageNum.ToString();

        // An item is unlocked when its start floor is at most one past the cleared floor. With
        // clearFloorNum 10, an item starting at 11 opens, but one starting at 21 stays locked.
        if (StageInfoManager.Instance.clearFloorNum + 1 >= dungeonStageNum)
        {
            slimeSprite.gameObject.SetActive(true);
            //슬라임 분류
            int slimeSpriteName = bossStageNum / 10;
            slimeSprite.spriteName = "slime" + slimeSpriteName;
        }
        else
        {
            questionSprite.gameObject.SetActive(true);
        }
    }//OnEnable_END
    public void GoDungeon()
    {
        string admobController = StatController.instance.GetPrefsString("AdmobCheck");
       
        // Tapping a locked item does nothing.
        if (StageInfoManager.Instance.clearFloorNum + 1 >= dungeonStageNum)
        {
            StageInfoManager.Instance.floorNum = dungeonStageNum;
            if (admobController == "off")
            {
                SceneManager.LoadScene("Dungeon");
            }
            else
            {
                int admobFullBannerView = StatController.instance.GetPrefsInt("AdmobFullBannerView");

                // The saved counter goes 0 through 4 on successive entries. When it reaches 5 it
                // resets to 0 and the ad plays, which makes every sixth entry show an ad.
                if (admobFullBannerView >= 5)
                {
                    admobFullBannerView = 0;
                    StatController.instance.SetPrefs("AdmobFullBannerView", admobFullBannerView);
                    UM_AdManager.ShowInterstitialAd();
                    SceneManager.LoadScene("Dungeon");
                }
                else
                {
                    admobFullBannerView = admobFullBannerView + 1;
                    StatController.instance.SetPrefs("AdmobFullBannerView", admobFullBannerView);
                    SceneManager.LoadScene("Dungeon");
                }
            }

            // This still runs, because LoadScene does not switch scenes until the frame ends.
            HeroInfoManager.Instance.monsterDefenseMode = false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
