/*
 * Maps a store button's configured number to a SKU and asks the persistent InAppBtn object to buy
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppPurchased : MonoBehaviour
{
	public int inappNumber;
	public int coins;
    public GameObject db;
	Animator anim;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}

	public void Clicked ()
	{
		// For coin packs, the amount is stored in AppController before purchasing, because
		// purchaseSucceededEvent credits that shared value. Case 2 is skipped if ads are already
		// removed. Numbers other than 0 to 4 do nothing.
		switch (inappNumber) {
		case 0:
			AppController.inAppCoinsAdded = coins;
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_10000_coins");
			break;
		case 1:
			AppController.inAppCoinsAdded = coins;
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_50000_coins");
			break;
		case 2:
            if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
            GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("buy_pro");
            }
			break;
		case 3:
			AppController.inAppCoinsAdded = coins;
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("buy_100000_coins");
			break;
		case 4:
			GameObject.Find ("OpenIAB").GetComponent<InAppBtn> ().PurchaseCall ("premium_pack");
			break;
            
		default:
			break;
		}
	}
}
