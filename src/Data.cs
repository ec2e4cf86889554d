/*
 * Static helpers that keep purchase state in PlayerPrefs. CoinsAddition flags a purchase, records
 * its amount and adds it to the stored coin total.
 */
using UnityEngine;

public class Data : MonoBehaviour {
	public static void CoinsAddition(int a){
		PlayerPrefs.SetInt ("Purchased", 1);
		PlayerPrefs.SetInt ("PurchasedAmount", a);
		PlayerPrefs.SetInt ("Coins", (PlayerPrefs.GetInt ("Coins") + a));
		PlayerPrefs.Save ();
	}

	public static void LevelUnlockedInAPP(int purchased){
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt ("inApp", purchased);
			PlayerPrefs.Save ();	
		}
	}
}
