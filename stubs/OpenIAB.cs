// Stand-in for the OpenIAB billing service (OnePF): init finds billing supported, the inventory holds
// the products the store holds as owned, a purchase answers unpaid, and consuming takes an owned
// product back. Only a test's own call makes the store hold a product as owned or answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT
    }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames, availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku;

        public override string ToString() => "Purchase " + Sku;
    }

    public class Inventory
    {
        HashSet<string> owned;

        internal Inventory(IEnumerable<string> owned) => this.owned = new HashSet<string>(owned);

        public Purchase GetPurchase(string sku) => owned.Contains(sku) ? new Purchase { Sku = sku } : null;

        public override string ToString() => "Inventory [" + string.Join(", ", owned) + "]";
    }

    public static class OpenIABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class OpenIAB
    {
        /// <summary>The store's side: what it holds as owned, and whether it answers a purchase as paid.</summary>
        public static HashSet<string> owned = new HashSet<string>();
        public static bool answersPaid;

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            Debug.Log("OpenIAB: " + sku + " mapped to " + storeSku + " on " + storeName);
        }

        public static void init(Options options)
        {
            Debug.Log("OpenIAB: init");
            OpenIABEventManager.billingSupportedEvent?.Invoke();
        }

        public static void queryInventory(string[] skus)
        {
            OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(owned));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!answersPaid)
            {
                OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "not paid: " + sku);
                return;
            }
            owned.Add(sku);
            OpenIABEventManager.purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku });
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (owned.Remove(purchase.Sku))
                OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
            else
                OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("not owned: " + purchase.Sku);
        }
    }
}
