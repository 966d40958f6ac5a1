/*
 * Drives the guardian summon flow and its detail popup. The confirm message opens only with at
 * least 200 rubies and some guardian below its max. Confirming picks a random non-maxed guardian,
 * raises its saved level, refreshes GuardianManager, charges 200 rubies, logs a mission step,
 * shows the big animated guardian with effects and tells each list row to reload. A list row can
 * open the same popup without a charge, and closing it destroys the big guardian.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

public class GuardianPopUp : MonoBehaviour
{
    public GameObject detailPopUp;
    public GameObject calledGuardianInfo;
    public GameObject messagePopUp;
    public UILabel detailGuardianName;
    public UILabel detailGuardianInfo;
    int detailViewGuardianNum;
    int callResultGuardianNum;
    int guardianAmount;
    GameObject[] guardianListObject;

    GuardianManager guardianManagerScript;

    void Awake()
    {
    }

    // Use this for initialization
    void OnEnable()
    {
        guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
        // Seven guardians are assumed, and every loop indexes GuardianManager's arrays up to this
        // count.
        guardianAmount = 7;
        // Rows are gathered once per enable by tag. Only rows active at that moment receive the
        // reload message after a summon.
        guardianListObject = GameObject.FindGameObjectsWithTag("guardian_list");
    }

    public void PurchaseCheckPopupOpen()
    {
        // With fewer than 200 rubies, only a log line is written. With enough rubies but every
        // guardian at max, no popup opens either. The button sound plays in all cases.
        if (CoinManager.Instance.Rubys >= 200)
        {
            for (int i = 0; i < guardianAmount; i++)
            {
                if (guardianManagerScript.guardianNowNum[i] < guardianManagerScript.guardianMaxNum[i])
                {
                    messagePopUp.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            Debug.Log("Loss Ruby~~!!");
        }

        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }

    public void PurchaseCheckPopupClose()
    {
        messagePopUp.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }

    public void ClickCallButton()
    {
        PurchaseCheckPopupClose();

        // Checks again that some guardian can still grow, because GuardianCall keeps drawing until
        // it finds one.
        for (int i = 0; i < guardianAmount; i++)
        {
            if (guardianManagerScript.guardianNowNum[i] < guardianManagerScript.guardianMaxNum[i])
            {
                GuardianCall();
                SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
                break;
            }
        }
    }

    void GuardianCall()
    {
        bool isLoop = true;
        while (isLoop)
        {
            // Draws 1 to 7 inclusive, since the int overload of Random.Range excludes its upper
            // bound. A maxed guardian is simply drawn again.
            int randomInt = Random.Range(1, guardianAmount + 1);
            Debug.Log("Random Guardian Num : " + randomInt);

            if (guardianManagerScript.guardianNowNum[randomInt - 1] < guardianManagerScript.guardianMaxNum[randomInt - 1])
            {
                int guardianLevel = StatController.instance.GetPrefsInt("guardian_" + randomInt.ToString());
                int newGuardianLevel = guardianLevel + 1;
                StatController.instance.SetPrefs("guardian_" + randomInt.ToString(), newGuardianLevel);
                // The refresh follows the level write so that guardianNowNum already holds the new
                // stat when the list rows reload from it.
                guardianManagerScript.RefreshGuardianData();
                CoinManager.Instance.RemoveRubys(200);
                MissionManager.Instance.MissionDataSave("guardianCall", 1);

                // The coroutine runs synchronously up to its first wait. The effect, sound and
                // texts therefore appear before the rows reload, and the big guardian follows 0.7
                // s later.
                StartCoroutine(DetailPopUpOpen(randomInt));

                // SendMessage reaches each row's private ListInfoLoad because Unity matches the
                // method by name.
                foreach (GameObject Obj in guardianListObject)
                {
                    Obj.SendMessage("ListInfoLoad");
                }

                isLoop = false;
                break;
            }
            else
            {
                Debug.Log("Restart Guardian Call!");
            }
        }

        Debug.Log("------ End Guardian Call!--------");
    }

    IEnumerator DetailPopUpOpen(int guardianCallNum)
    {
        //effect sound
        GameObject calledEffect;
        Vector3 effectPosition = new Vector3(0f, 0f, -2f);
        calledEffect = Instantiate(guardianManagerScript.callEffect, effectPosition, Quaternion.identity) as GameObject;
        SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallClip);

        detailPopUp.SetActive(true);
        detailGuardianName.text = ScriptLocalization.Get("Guardian/guardianName" + guardianCallNum.ToString());
        detailGuardianInfo.text = ScriptLocalization.Get("Guardian/guardianStory" + guardianCallNum.ToString());

        yield return new WaitForSeconds(0.7f); //when

        GameObject bigCalledGuardian;
        Vector3 guardianPosition;

        // Guardian 7 gets its own placement, and all other guardians share one.
        if (guardianCallNum == 7)
        {
            guardianPosition = new Vector3(0f, -0.27f, -1f);
        }
        else
        {
            guardianPosition = new Vector3(-0.1f, -0.2f, -1f);
        }

        bigCalledGuardian = Instantiate(guardianManagerScript.bigGuardianAnim[guardianCallNum - 1], guardianPosition, Quaternion.identity) as GameObject;


        calledGuardianInfo.SetActive(true);

        yield return new WaitForSeconds(0.5f); //when

        SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallResultClip);
    }

    public void DetailPopUpOpenFromList(int guardianCallNum)
    {
        detailPopUp.SetActive(true);
        detailGuardianName.text = ScriptLocalization.Get("Guardian/guardianName" + guardianCallNum.ToString());
        detailGuardianInfo.text = ScriptLocalization.Get("Guardian/guardianStory" + guardianCallNum.ToString());

        GameObject bigCalledGuardian;
        Vector3 guardianPosition;

        if (guardianCallNum == 7)
        {
            guardianPosition = new Vector3(0f, -0.3f, -1f);
        }
        else
        {
            guardianPosition = new Vector3(-0.1f, -0.23f, -1f);
        }

        // The instance is not stored. DetailPopUpClose later looks up an object with the
        // big_guardian tag to destroy it.
        bigCalledGuardian = Instantiate(guardianManagerScript.bigGuardianAnim[guardianCallNum - 1], guardianPosition, Quaternion.identity) as GameObject;

        calledGuardianInfo.SetActive(true);
    }

    public void DetailPopUpClose()
    {
        GameObject deleteObject;
        deleteObject = GameObject.FindGameObjectWithTag("big_guardian");
        Destroy(deleteObject);
        detailPopUp.SetActive(false);
        calledGuardianInfo.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
    void Update ()
    {

    }
}
