/*
 * On start, shows a main-menu interstitial once while AppController.chartBoostMainMenu is set,
 * unless ads were removed. It uses Chartboost if one is cached and falls back to AdMob otherwise.
 * When the flag is clear, it pre-caches Chartboost ads for four locations instead.
 */
using UnityEngine;
using ChartboostSDK;

public class MainMenuChartBoost : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (AppController.chartBoostMainMenu) {
            if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
                if (Chartboost.hasInterstitial (CBLocation.MainMenu)) {
                    Chartboost.showInterstitial (CBLocation.MainMenu);
                } else {
                    GameObject.Find ("AdMob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
                    Debug.Log ("CB Pangay admob int MM");
                    Chartboost.cacheInterstitial (CBLocation.MainMenu);
                }
            }
            // Clearing the shared flag limits this to one display until other code sets it again.
            AppController.chartBoostMainMenu = false;
		} else {
			Chartboost.cacheInterstitial (CBLocation.Static);
			Chartboost.cacheInterstitial (CBLocation.MainMenu);
			Chartboost.cacheInterstitial (CBLocation.GameLoopEnd);
			Chartboost.cacheInterstitial (CBLocation.GameOver);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
