/*
 * Holds the per-guardian stat tables. On Start and on every RefreshGuardianData, it reads base,
 * upgrade and max values from the CSV loader's guardian rows. It then computes each guardian's
 * current stat from its saved level and stores it both in its own array and in HeroInfoManager.
 * The tables are sized by bigGuardianAnim, while the current-stat pass is written out for seven
 * guardians.
 */
using UnityEngine;

public class GuardianManager : MonoBehaviour {

    /// <summary>
    /// Its length sets the size of the CSV-driven tables and the number of CSV rows read.
    /// </summary>
    public GameObject[] bigGuardianAnim;
    public GameObject callEffect;
    public int detailViewGuardianNum;

    public int[] guardianBaseNum;
    public int[] guardianUpgradeNum;
    public int[] guardianMaxNum;
    public int[] guardianNowNum;

    void Start()
    {
        RefreshGuardianData();
    }
    	
    public void RefreshGuardianData()
    {
        // The CSV tables must load first, because ReloadGuardianData reads guardianBaseNum and
        // guardianUpgradeNum.
        CsvDataLoad();
        ReloadGuardianData();
    }

    void CsvDataLoad()
    {
        // Row i of guardianData fills slot i, so CSV row order defines guardian order. Each cell
        // is cast to int.
        guardianBaseNum = new int[bigGuardianAnim.Length];

        for (int i = 0; i < bigGuardianAnim.Length; i++)
        {
            guardianBaseNum[i] = (int)CsvLoader.Instance.guardianData[i]["BaseData"];
        }

        guardianUpgradeNum = new int[bigGuardianAnim.Length];

        for (int i = 0; i < bigGuardianAnim.Length; i++)
        {
            guardianUpgradeNum[i] = (int)CsvLoader.Instance.guardianData[i]["UpgradeData"];
        }

        guardianMaxNum = new int[bigGuardianAnim.Length];

        for (int i = 0; i < bigGuardianAnim.Length; i++)
        {
            guardianMaxNum[i] = (int)CsvLoader.Instance.guardianData[i]["MaxData"];
        }
    }

    public void ReloadGuardianData()
    {
        guardianNowNum = new int[bigGuardianAnim.Length];

        int guardian_1 = StatController.instance.GetPrefsInt("guardian_1");
        // Current stat = base + upgrade * (level - 1). For example, base 10, upgrade 3 and level 4
        // give 10 + 3 * 3 = 19. Level 1 gives the base itself, and level 0 gives the base minus
        // one upgrade.
        HeroInfoManager.Instance.guardianNowNum_1 = guardianBaseNum[0] + (guardianUpgradeNum[0] * (guardian_1 - 1));
        guardianNowNum[0] = HeroInfoManager.Instance.guardianNowNum_1;

        int guardian_2 = StatController.instance.GetPrefsInt("guardian_2");
        HeroInfoManager.Instance.guardianNowNum_2 = guardianBaseNum[1] + (guardianUpgradeNum[1] * (guardian_2 - 1));
        guardianNowNum[1] = HeroInfoManager.Instance.guardianNowNum_2;

        int guardian_3 = StatController.instance.GetPrefsInt("guardian_3");
        HeroInfoManager.Instance.guardianNowNum_3 = guardianBaseNum[2] + (guardianUpgradeNum[2] * (guardian_3 - 1));
        guardianNowNum[2] = HeroInfoManager.Instance.guardianNowNum_3;

        int guardian_4 = StatController.instance.GetPrefsInt("guardian_4");
        HeroInfoManager.Instance.guardianNowNum_4 = guardianBaseNum[3] + (guardianUpgradeNum[3] * (guardian_4 - 1));
        guardianNowNum[3] = HeroInfoManager.Instance.guardianNowNum_4;

        int guardian_5 = StatController.instance.GetPrefsInt("guardian_5");
        HeroInfoManager.Instance.guardianNowNum_5 = guardianBaseNum[4] + (guardianUpgradeNum[4] * (guardian_5 - 1));
        guardianNowNum[4] = HeroInfoManager.Instance.guardianNowNum_5;

        int guardian_6 = StatController.instance.GetPrefsInt("guardian_6");
        HeroInfoManager.Instance.guardianNowNum_6 = guardianBaseNum[5] + (guardianUpgradeNum[5] * (guardian_6 - 1));
        guardianNowNum[5] = HeroInfoManager.Instance.guardianNowNum_6;

        int guardian_7 = StatController.instance.GetPrefsInt("guardian_7");
        HeroInfoManager.Instance.guardianNowNum_7 = guardianBaseNum[6] + (guardianUpgradeNum[6] * (guardian_7 - 1));
        guardianNowNum[6] = HeroInfoManager.Instance.guardianNowNum_7;
    }

    void BigGuardianInstantiate()
    {
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
