/*
 * Sells in-app products through UM_InAppPurchaseManager.Client and grants their in-game rewards
 * only after a remote receipt check succeeds. Awake finds the NavigationManager and
 * ServerShopManager objects by name and starts billing; each Buy method checks the connection,
 * subscribes OnPurchaseFlowFinishedAction and requests a purchase by product id. That handler
 * removes itself and, on success, runs the InAppCheak coroutine, which posts the receipt and
 * grants coins, rubies, stones or prefs flags only when the server replies "OK". Single-purchase
 * packs are blocked by prefs flags that InAppCheak sets, and every verified purchase ends by
 * clearing the ad flag and calling ServerShopManager.PurchaseAction.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Store product ids; the same strings are passed to Purchase and compared against
    /// result.product.id in InAppCheak, so a value changed here must match the store listing.
    /// </summary>
    public const string starter_pack1 = "starter_pack1";
    public const string starter_pack2 = "starter_pack2";
    public const string speed_pack = "speed_pack";
    public const string crazy_pack = "crazy_pack";
    public const string stone_pack1 = "stone_pack1";
    public const string stone_pack2 = "stone_pack2";
    /// <summary>
    /// The store id here is "gold_pack1", not the field name; both the purchase request and the
    /// reward branch use this value.
    /// </summary>
    public const string gold_pack = "gold_pack1";
    public const string dragon_pack = "dragon_pack";
    public const string autoplay_pack = "autoplay_pack";
    public const string supergold_pack = "supergold_pack";
    public const string pvpsupport_pack = "pvpsupport_pack";
    public const string dungeonsupprt_pack = "dungeonsupprt_pack";
    public const string adskip_pack = "adskip_pack";

    /// <summary>
    /// The number in each ruby id is not the amount granted; InAppCheak grants a larger amount per
    /// tier.
    /// </summary>
    public const string ruby300 = "ruby300";
    public const string ruby500 = "ruby500";
    public const string ruby1000 = "ruby1000";
    public const string ruby2000 = "ruby2000";
    public const string ruby5000 = "ruby5000";
    public const string ruby8000 = "ruby8000";

    /// <summary>
    /// Shown instead of starting a purchase when a single-purchase pack's prefs flag is already
    /// set.
    /// </summary>
    public GameObject purchasedPackPopUp;

    /// <summary>
    /// Both references are filled in Awake by GameObject.Find; if an object with that exact name is
    /// absent, Find returns null and the GetComponent call throws.
    /// </summary>
    private NavigationManager navigationManagerScript;
    private ServerShopManager serverShopManagerScript;
    void Awake()
    {
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        serverShopManagerScript = GameObject.Find("ServerShopManager").GetComponent<ServerShopManager>();
        // This handler stays subscribed for the object's lifetime and only logs; it is added
        // before Init so it also receives the result of the connection Init starts.
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
        Init();
    }
    /// <summary>
    /// Safe to call repeatedly: an existing connection returns early, otherwise a one-shot handler
    /// is added and a connection is requested.
    /// </summary>
    public void Init()
    {       
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            return;
        }
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }
    public void Restore()
    {

    }

    /// <summary>
    /// Logs the billing connection result; no state changes, so purchases rely only on
    /// Client.IsConnected.
    /// </summary>
    private void OnConnectFinished(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("Billing init Success");
        }
        else
        {
            Debug.Log("Billing init Failed");
        }
    }

    /// <summary>
    /// Runs when the store finishes a purchase started by any Buy method.
    /// </summary>
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        // Removed first so each subscription made by a Buy method handles exactly one purchase
        // result; the next Buy call adds it again.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

        if (result.isSuccess)
        {
            
            // Rewards are granted inside a coroutine because receipt validation has to wait for a
            // web request to finish.
            StartCoroutine(InAppCheak(result));

		}
		else 
		{
			Debug.Log("구매실패");
		}       

    }

        
    /// <summary>
    /// Sends the Google purchase JSON and signature to the validation server, then grants the
    /// rewards for the purchased product id only if the reply text is exactly "OK".
    /// </summary>
    IEnumerator InAppCheak(UM_PurchaseResult result)
    {


        WWWForm form = new WWWForm();
        // The JSON and signature strings are UTF-8 encoded and then Base64 encoded, so the form
        // carries only ASCII; for example, three UTF-8 bytes become four Base64 characters.
        form.AddField("purchaseJson", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(result.Google_PurchaseInfo.OriginalJson))); //get receipt
        form.AddField("signature", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(result.Google_PurchaseInfo.Signature))); //get receipt
        // Passing a form makes this a POST; the yield suspends the coroutine until the request
        // completes or fails.
        WWW com = new WWW("https://receipts.example/CheckReceipt_sp.html", form); //validate the receipt
        yield return com;

        // Any other reply, including an error or empty text, grants nothing and is not retried,
        // and the later ad-flag and PurchaseAction steps are skipped as well.
        if (com.text == "OK")
        {
            
            // Exactly one branch matches per product id; an id not listed here grants nothing, yet
            // the ad-flag clear and PurchaseAction below still run.
            if (result.product.id.Equals(starter_pack1))
            {
                CoinManager.Instance.AddCoins(100000);
                CoinManager.Instance.AddRubys(2000);
                // Each pack also sets a prefs flag and a ServerShopManager field to 1, so the
                // purchase is recorded both locally and for the server sync done in
                // PurchaseAction.
                StatController.instance.SetPrefs("StarterPack1", 1);
                serverShopManagerScript.startPack1 = 1;
            }
            else if (result.product.id.Equals(starter_pack2))
            {
                CoinManager.Instance.AddCoins(200000);
                CoinManager.Instance.AddRubys(5000);
                StatController.instance.SetPrefs("StarterPack2", 1);
                serverShopManagerScript.startPack2 = 1;
            }
            else if (result.product.id.Equals(speed_pack))
            {
                StatController.instance.SetPrefs("speedUpInfinite", 1);
                CoinManager.Instance.AddRubys(3000);
                // "SpeedPack" is the flag BuySpeedPack reads; once it is 1, further purchase
                // attempts only open the popup.
                StatController.instance.SetPrefs("SpeedPack", 1);
                serverShopManagerScript.speedPack = 1;
            }
            else if (result.product.id.Equals(crazy_pack))
            {
                CoinManager.Instance.AddCoins(80000000);
                CoinManager.Instance.AddRubys(50000);
                CoinManager.Instance.AddStones(50000);
                StatController.instance.SetPrefs("CrazyPack", 1);
                serverShopManagerScript.crazyPack = 1;
            }
            else if (result.product.id.Equals(dragon_pack))
            {
                CoinManager.Instance.AddRubys(3000);
                // The special packs store flags under numbered keys: dragon uses SpecialPack1,
                // autoplay SpecialPack2, pvp support SpecialPack4, dungeon support SpecialPack5
                // and ad skip SpecialPack6, matching the keys their Buy methods check.
                StatController.instance.SetPrefs("SpecialPack1", 1);
                serverShopManagerScript.dragonPack = 1;
            }
            else if (result.product.id.Equals(autoplay_pack))
            {
                CoinManager.Instance.AddRubys(5000);
                StatController.instance.SetPrefs("SpecialPack2", 1);
                serverShopManagerScript.autoPack = 1;
            }
            else if (result.product.id.Equals(pvpsupport_pack))
            {
                CoinManager.Instance.AddRubys(2000);
                StatController.instance.SetPrefs("SpecialPack4", 1);
                serverShopManagerScript.newPack4 = 1;
            }
            else if (result.product.id.Equals(dungeonsupprt_pack))
            {
                CoinManager.Instance.AddRubys(3000);
                StatController.instance.SetPrefs("SpecialPack5", 1);
                serverShopManagerScript.newPack5 = 1;
            }
            else if (result.product.id.Equals(adskip_pack))
            {
                // The ad-skip pack sets only its prefs flag and rubies; no ServerShopManager field
                // is set for it.
                CoinManager.Instance.AddRubys(1000);
                StatController.instance.SetPrefs("SpecialPack6", 1);
            }
            else if (result.product.id.Equals(ruby300))
            {
                // The ruby300, ruby500 and ruby1000 tiers grant 360, 650 and 1400 rubies and share
                // the rubySet field, while the larger tiers each have their own field.
                CoinManager.Instance.AddRubys(360);
                serverShopManagerScript.rubySet = 1;
            }
            else if (result.product.id.Equals(ruby500))
            {
                CoinManager.Instance.AddRubys(650);
                serverShopManagerScript.rubySet = 1;
            }
            else if (result.product.id.Equals(ruby1000))
            {
                CoinManager.Instance.AddRubys(1400);
                serverShopManagerScript.rubySet = 1;
            }
            else if (result.product.id.Equals(ruby2000))
            {
                CoinManager.Instance.AddRubys(3000);
                serverShopManagerScript.ruby2000 = 1;
            }
            else if (result.product.id.Equals(ruby5000))
            {
                CoinManager.Instance.AddRubys(7800);
                serverShopManagerScript.ruby5000 = 1;
            }
            else if (result.product.id.Equals(ruby8000))
            {
                CoinManager.Instance.AddRubys(13000);
                serverShopManagerScript.ruby8000 = 1;
            }
            else if (result.product.id.Equals(stone_pack1))
            {
                CoinManager.Instance.AddStones(3000);
                CoinManager.Instance.AddRubys(1000);
                CoinManager.Instance.AddCoins(100000);
                serverShopManagerScript.stonePack1 = 1;
            }
            else if (result.product.id.Equals(stone_pack2))
            {
                CoinManager.Instance.AddStones(12000);
                CoinManager.Instance.AddRubys(4000);
                CoinManager.Instance.AddCoins(200000);
                serverShopManagerScript.stonePack2 = 1;
            }
            else if (result.product.id.Equals(gold_pack))
            {
                CoinManager.Instance.AddStones(1000);
                CoinManager.Instance.AddCoins(20000000);
                serverShopManagerScript.goldPack = 1;
            }
            else if (result.product.id.Equals(supergold_pack))
            {
                CoinManager.Instance.AddRubys(3000);
                CoinManager.Instance.AddStones(3000);
                CoinManager.Instance.AddCoins(80000000);
                serverShopManagerScript.newPack3 = 1;
            }
            // Runs after every server-verified purchase, whatever product was bought.
            PurchaseItemForAdmobClear();
            serverShopManagerScript.PurchaseAction();

        }
        
    }

    /// <summary>
    /// One-shot connection handler added by Init; it removes itself so repeated Init calls don't
    /// stack duplicates.
    /// </summary>
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        //unsubscribing from event. 
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            Debug.Log("Connected");
        }
        else
        {
            Debug.Log("Failed to connect");
        }

    }
    /// <summary>
    /// Drops the pending purchase handler, so a purchase result arriving afterwards grants nothing
    /// through this object.
    /// </summary>
    void onResume()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
    }
    void OnEnable()
    {
    }
    /// <summary>
    /// Only acts when the "AdmobCheck" pref is exactly "on": it switches the pref to "off" first
    /// and then lets NavigationManager react, so a second call does nothing.
    /// </summary>
    public void PurchaseItemForAdmobClear()
    {
        string admobCheck = StatController.instance.GetPrefsString("AdmobCheck");
        if (admobCheck == "on")
        {
            StatController.instance.SetPrefs("AdmobCheck", "off");
            navigationManagerScript.AdmobClearCheck();
        }

    }
    /// <summary>
    /// Repeatable purchase: without a billing connection it logs and returns before anything is
    /// subscribed, so no handler is left waiting.
    /// </summary>
    public void BuyStarterPack1()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        // The handler is added before Purchase is called so the result event cannot fire before
        // anyone is listening.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(starter_pack1);

    }
    public void BuyStarterPack2()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(starter_pack2);

    }
    public void BuySpeedPack()
    {
        // Single-purchase guard: a flag of 0 starts the store flow, while any other value opens
        // the already-purchased popup without contacting the store.
        int speedPack = StatController.instance.GetPrefsInt("SpeedPack");
        if (speedPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(speed_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }
    }
    public void BuyDragonPack()
    {
        // Checks SpecialPack1, the key InAppCheak sets for dragon_pack.
        int dragonPack = StatController.instance.GetPrefsInt("SpecialPack1");
        if (dragonPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(dragon_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }
    }
    public void BuyAutoPlayPack()
    {
        int autoPack = StatController.instance.GetPrefsInt("SpecialPack2");
        if (autoPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(autoplay_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }
    }

    public void BuyPvpSupportPack()
    {
        int pvpPack = StatController.instance.GetPrefsInt("SpecialPack4");
        if (pvpPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(pvpsupport_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }

    }
    public void BuyDungeonSupportPack()
    {
        int dungeonPack = StatController.instance.GetPrefsInt("SpecialPack5");
        if (dungeonPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(dungeonsupprt_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }

    }

    public void BuyAdSkipPack()
    {
        int adPack = StatController.instance.GetPrefsInt("SpecialPack6");
        if (adPack == 0)
        {
            if (!UM_InAppPurchaseManager.Client.IsConnected)
            {
                Debug.Log("Cant Buy Dia");
                return;
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.Purchase(adskip_pack);

        }
        else
        {
            OpenPurchasedPopUp();
        }
    }
    /// <summary>
    /// No prefs guard is applied here; only the connection check can stop the purchase.
    /// </summary>
    public void BuyCrazyPack()
    {
        int crazyPack = StatController.instance.GetPrefsInt("CrazyPack");
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(crazy_pack);


    }
    /// <summary>
    /// The ruby, stone and gold purchases below follow the same pattern: repeatable, guarded only
    /// by the connection check.
    /// </summary>
    public void BuyRuby300()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby300);

    }
    public void BuyRuby500()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby500);


    }
    public void BuyRuby1000()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby1000);

    }
    public void BuyRuby2000()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby2000);

    }
    public void BuyRuby5000()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby5000);

    }
    public void BuyRuby8000()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(ruby8000);

    }
    public void BuyStonePack1()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(stone_pack1);

    }

    public void BuyStonePack2()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(stone_pack2);

    }
    public void BuyGoldPack()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }


        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(gold_pack);
    }

    public void BuySuperGoldPack()
    {
        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            Debug.Log("Cant Buy Dia");
            return;
        }

        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(supergold_pack);
    }

    /// <summary>
    /// Only activates the popup; ClosePurchasedPopUp hides it again, and purchasedPackPopUp must be
    /// assigned for either call to work.
    /// </summary>
    void OpenPurchasedPopUp()
    {
        purchasedPackPopUp.SetActive(true);

    }
    public void ClosePurchasedPopUp()
    {
        purchasedPackPopUp.SetActive(false);
    }


}
