/*
 * Runs a one-time purchase row. On enable it shows either the price and buy button or the
 * purchased label, depending on the prefs flag named by activateDataName. PurchaseMoveControl
 * takes gold or rubies, then PurchaseAction saves the moveItemActivate flag, switches the row to
 * purchased and calls MoveManager's activation check.
 */
using UnityEngine;

public class ItemListItems_Once : MonoBehaviour
{

    //변수 지정
    public GameObject purchaseBt;
    public GameObject purchasedLabel;
    public UILabel priceLabel;

    public int itemPriceNum;
    public string purchsePointType;
    public string activateDataName;

    //script link
    MoveManager moveManagerScript;
    void Awake()
    {
        moveManagerScript = GameObject.Find("MoveManager").GetComponent<MoveManager>();

    }
    void OnEnable()
    {
        // A stored 1 means the item is bought; any other value, including an unset key, shows the
        // price.
        int activationNum = StatController.instance.GetPrefsInt(activateDataName);
        if (activationNum == 1)
        {
            purchaseBt.SetActive(false);
            purchasedLabel.SetActive(true);
        }
        else
        {
            purchaseBt.SetActive(true);
            purchasedLabel.SetActive(false);
            priceLabel.text = itemPriceNum.ToString();
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    public void PurchaseMoveControl()
    {
        // A balance below itemPriceNum, or a type string that is neither gold nor ruby, plays the
        // failure sound and charges nothing.
        if ((int)CoinManager.Instance.Coins >= itemPriceNum && purchsePointType == "gold")
        {
            CoinManager.Instance.RemoveCoins(itemPriceNum);
            PurchaseAction();
        }
        else if ((int)CoinManager.Instance.Rubys >= itemPriceNum && purchsePointType == "ruby")
        {
            CoinManager.Instance.RemoveRubys(itemPriceNum);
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
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

        // The purchase is recorded in prefs before the button is hidden and MoveManager is
        // notified.
        StatController.instance.SetPrefs("moveItemActivate", 1);

        purchaseBt.SetActive(false);
        purchasedLabel.SetActive(true);

        moveManagerScript.ActivationCheck();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
