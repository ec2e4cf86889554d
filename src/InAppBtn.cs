/*
 * Drives in-app billing through OpenIAB and persists across scene loads. Start maps the product
 * SKUs for the Google store and initializes billing. Billing events then flow into the private
 * handlers. A supported-billing event unlocks purchases and queries inventory. Owned products
 * update the ad-removal flag, and owned coin packs are consumed. A successful purchase credits
 * coins, unlocks content or removes ads, depending on the SKU. Coin amounts come from
 * AppController.inAppCoinsAdded, which callers set before calling PurchaseCall.
 */
using System.Collections.Generic;
using OnePF;
using UnityEngine;

public class InAppBtn : MonoBehaviour {

private const string SKU = "sku";
public const string SKU_10000_COINS = "buy_10000_coins";
public const string SKU_50000_COINS = "buy_50000_coins";
public const string SKU_100000_COINS = "buy_100000_coins";
public const string SKU_1000000_COINS = "buy_1000000_coins";
public const string SKU_PREMIUM_PACK = "premium_pack";
public const string SKU_BUY_PRO = "buy_pro";

private bool _isInitialized;
private string _label=string.Empty;
private Inventory _inventory;

/// <summary>
/// Handlers are attached here and removed in OnDisable in matching pairs, so a disabled object
/// receives no billing callbacks.
/// </summary>
void OnEnable() {
    OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
    OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
    OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
    OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
    OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
    OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
    OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
}

void OnDisable() {
    OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
    OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
    OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
    OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
    OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
    OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
}
    /// <summary>
    /// Keeps this object alive across scenes, so other scripts can still find it by name.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }
void Start()
{
		// Each SKU maps to the same identifier in the Google store.
		OpenIAB.mapSku(SKU_10000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_10000_COINS);
		OpenIAB.mapSku(SKU_50000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_50000_COINS);
		OpenIAB.mapSku(SKU_100000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_100000_COINS);
		OpenIAB.mapSku(SKU_1000000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_1000000_COINS);
		OpenIAB.mapSku(SKU_PREMIUM_PACK, OpenIAB_Android.STORE_GOOGLE, SKU_PREMIUM_PACK);
		OpenIAB.mapSku(SKU_BUY_PRO, OpenIAB_Android.STORE_GOOGLE, SKU_BUY_PRO);

		string publicKeyText = "YOUR_GOOGLE_PLAY_PUBLIC_KEY" ;

		var options = new Options();
		options.checkInventory = false;
		// Inventory checking is off at init, and verification covers every purchase against the
		// store key below.
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
		options.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, publicKeyText } };
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		OpenIAB.init(options);
	
}

/// <summary>
/// Does nothing until billingSupportedEvent has run, so clicks made before billing is ready are
/// dropped silently.
/// </summary>
public void PurchaseCall(string productType)
{
	if(_isInitialized) {
		OpenIAB.purchaseProduct(productType, string.Empty);
	}
}

private void billingSupportedEvent() {
    _isInitialized=true;
    Debug.Log("billingSupportedEvent");
    // The query lists only the pro SKU.
    OpenIAB.queryInventory(new[] { SKU_BUY_PRO });
}

private void billingNotSupportedEvent(string error) {
    _isInitialized=false;
    Debug.Log("billingNotSupportedEvent: " + error);
}

private void queryInventorySucceededEvent(Inventory inventory) {
    Debug.Log("queryInventorySucceededEvent: " + inventory);
    if(inventory != null){
        _label = inventory.ToString();
        _inventory = inventory;
        Purchase premiumPack = inventory.GetPurchase(SKU_PREMIUM_PACK);
        bool purchasedPremiumPack;

        purchasedPremiumPack = premiumPack != null;

        Debug.Log("User " + (purchasedPremiumPack ? "HAS" : "HAS NOT") + " purchased premium pack");
        // RemoveAds is written from premium-pack ownership first. The pro check below can then set
        // it to 1, so owning either product leaves ads removed.
        if(purchasedPremiumPack)
        {
            PlayerPrefs.SetInt("RemoveAds",1);
            PlayerPrefs.Save();
            GameObject.Find("AdMob").GetComponent<GoogleMobileAdsDemoScript>().HideAd();
        }
        else
        {
            PlayerPrefs.SetInt("RemoveAds",0);
            PlayerPrefs.Save();
        }

        Purchase BuyPro = inventory.GetPurchase(SKU_BUY_PRO);
        bool purchasedBuyPro;

        purchasedBuyPro = BuyPro != null;

        Debug.Log("User " + (purchasedBuyPro ? "HAS" : "HAS NOT") + " purchased pro");
        if (purchasedBuyPro) {
            PlayerPrefs.SetInt ("RemoveAds", 1);
            PlayerPrefs.Save ();
            GameObject.Find ("AdMob").GetComponent<GoogleMobileAdsDemoScript> ().HideAd ();
        }

        // Coin packs that are still owned are consumed so that the store allows buying them again.
        Purchase coins15000 = inventory.GetPurchase(SKU_10000_COINS);
        if(coins15000 != null)
        {
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_10000_COINS));
        }

		Purchase coins50000 = inventory.GetPurchase(SKU_50000_COINS);
		if(coins50000 != null)
		{
			OpenIAB.consumeProduct(inventory.GetPurchase(SKU_50000_COINS));
		}

		Purchase coins100000 = inventory.GetPurchase(SKU_100000_COINS);
		if(coins100000 != null)
		{
			OpenIAB.consumeProduct(inventory.GetPurchase(SKU_100000_COINS));
		}

		Purchase coins1000000 = inventory.GetPurchase(SKU_1000000_COINS);
		if(coins1000000 != null)
		{
			OpenIAB.consumeProduct(inventory.GetPurchase(SKU_1000000_COINS));
		}
    }

}

private void queryInventoryFailedEvent(string error) {
    Debug.Log("queryInventoryFailedEvent: " + error);
    _label = error;
}

private void purchaseSucceededEvent(Purchase purchase) {
    Debug.Log("purchaseSucceededEvent: " + purchase);

    _label="PURCHASED:" + purchase.ToString();
    // Coin packs add the amount stored beforehand by InAppPurchased and are then consumed. Premium
    // sets the ALL key, and pro removes ads and hides the banner.
    switch (purchase.Sku) {
        case SKU_10000_COINS:
            PrefsManager.SetTotalCoins(AppController.inAppCoinsAdded);
            OpenIAB.consumeProduct(purchase);
            break;
		case SKU_50000_COINS:
			PrefsManager.SetTotalCoins(AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;
		case SKU_100000_COINS:
			PrefsManager.SetTotalCoins(AppController.inAppCoinsAdded);
			OpenIAB.consumeProduct(purchase);
			break;
		case SKU_1000000_COINS:
			OpenIAB.consumeProduct(purchase);
			break;
		case SKU_PREMIUM_PACK:
            PlayerPrefs.SetInt("ALL", 1);
            PlayerPrefs.Save();
            break;
		case SKU_BUY_PRO:
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
			GameObject.Find ("AdMob").GetComponent<GoogleMobileAdsDemoScript> ().HideAd ();
			break;
        default:
            Debug.LogWarning("Unknown SKU: " + purchase.Sku);
            break;
    }
}

private void purchaseFailedEvent(int errorCode, string errorMessage) {
    Debug.Log("purchaseFailedEvent: " + errorMessage);
    _label="Purchase Failed: " + errorMessage;
}
private void consumePurchaseSucceededEvent(Purchase purchase) {
    Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    _label="CONSUMED: " + purchase.ToString();
}
private void consumePurchaseFailedEvent(string error) {
    Debug.Log("consumePurchaseFailedEvent: " + error);
    _label="Consume Failed: " + error;
}
}
