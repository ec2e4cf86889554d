// Stand-in for the AdMob ad service's script on the "AdMob" object (Google Mobile Ads): it keeps its
// object across scenes and writes the ads it would show or hide to the log.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial()
    {
        Debug.Log("AdMob: interstitial shown");
    }

    public void HideAd()
    {
        Debug.Log("AdMob: banner hidden");
    }
}
