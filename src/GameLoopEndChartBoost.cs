/*
 * Shows an interstitial ad on every fifth enable, or on any enable while isPaused is set. It uses
 * Chartboost when an ad is cached and falls back to AdMob otherwise.
 */
using UnityEngine;
using ChartboostSDK;

public class GameLoopEndChartBoost : MonoBehaviour {

	/// <summary>
	/// Static, so the count is shared by all instances and across enables.
	/// </summary>
	static int counter=0;
	// Use this for initialization

	void Start () {
		
	}

    public bool isPaused = false;
    void OnEnable()
    {
        counter++;
        // The check passes on the fifth increment, and then the count resets.
        if(counter>4){
            Fun();
            counter=0;
        }
        if (isPaused){
            Fun();
        }
        
    }

    void Fun()
    {
        print ("Function calleld on ad");
        // A nonzero RemoveAds value, set by the purchase handlers, suppresses all ads here.
        if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
            if (Chartboost.hasInterstitial (CBLocation.GameLoopEnd)) {
                Chartboost.showInterstitial (CBLocation.GameLoopEnd);
            } else {
                GameObject.Find ("AdMob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
                Debug.Log ("CB Pangay admob int GLE");
                // Requests a Chartboost ad now so that one may be ready next time.
                Chartboost.cacheInterstitial (CBLocation.GameLoopEnd);
            }
        }
    }

}
