// Stand-in for the Chartboost ad service (ChartboostSDK): an interstitial is there once cached for
// its location; showing it writes it to the log and uses the cache up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Static,
        MainMenu,
        GameLoopEnd,
        GameOver
    }

    public static class Chartboost
    {
        static HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Debug.Log("Chartboost: interstitial shown at " + location);
        }

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
    }
}
