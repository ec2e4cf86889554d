/*
 * Follows a cold launch through the splash into the main menu. It checks scene timing, restoring
 * past purchases, which interstitial network is shown or cached on each menu visit, and the More
 * Games, leaderboard and Play buttons. It also checks device setup. Play.Launch can seed
 * PlayerPrefs or the billing stub before the host starts, and most assertions count lines in the
 * captured log.
 */
using OnePF;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void SplashShowsFiveSecondsThenTheMainMenu()
    {
        Play.Launch();
        Play.Run("wait 4.9");
        // The splash lasts five seconds: at 4.9 the splash is still up, and at 5.1 the menu is
        // loaded.
        Assert.Equal("0.Splash", Engine.scene);
        Play.Run("wait 0.2");
        Assert.Equal("1.MainMenu", Engine.scene);
        Assert.True(Play.Shown("OpenIAB") && Play.Shown("AdMob"));
    }

    [Theory]
    [InlineData("", 0)]
    [InlineData(InAppBtn.SKU_PREMIUM_PACK, 1)]
    [InlineData(InAppBtn.SKU_BUY_PRO, 1)]
    public void BillingAtLaunchRestoresAdRemovalAndConsumesCoinPacks(string owned, int removeAds)
    {
        Play.Launch(() =>
        {
            // RemoveAds is seeded to the opposite of the expected value, so a pass proves launch
            // rewrote it. For example, with nothing owned it starts at 1 and must end at 0.
            PlayerPrefs.SetInt("RemoveAds", 1 - removeAds);
            // With the empty-string row, the only real item owned is the coin pack.
            OpenIAB.owned.UnionWith(new[] { owned, InAppBtn.SKU_50000_COINS });
        });
        Play.Run("wait 0.1");
        Assert.Equal(6, Play.Count("mapped to"));
        Assert.Equal(removeAds, PlayerPrefs.GetInt("RemoveAds"));
        // The banner is hidden once per launch, and only when an ad-removing item is owned.
        Assert.Equal(removeAds, Play.Count("AdMob: banner hidden"));
        // The owned coin pack must be consumed at launch rather than kept.
        Assert.DoesNotContain(InAppBtn.SKU_50000_COINS, OpenIAB.owned);
    }

    [Fact]
    public void FirstMenuVisitShowsAdMobAndCachesChartboostLaterVisitsOnlyCache()
    {
        Play.Launch();
        Play.Run("wait 6");
        Assert.Equal(1, Play.Count("AdMob: interstitial shown"));
        Assert.True(Chartboost.hasInterstitial(CBLocation.MainMenu));
        Play.Run("tap Play", "wait 1", "key escape", "wait 1");
        Assert.Equal("1.MainMenu", Engine.scene);
        // The return visit shows nothing new; it only caches the GameOver and Static locations.
        Assert.Equal(1, Play.Count("AdMob: interstitial shown"));
        Assert.Equal(0, Play.Count("Chartboost: interstitial shown"));
        Assert.True(Chartboost.hasInterstitial(CBLocation.GameOver) && Chartboost.hasInterstitial(CBLocation.Static));
    }

    [Fact]
    public void FirstMenuVisitShowsACachedChartboostInterstitial()
    {
        // With a MainMenu interstitial already cached, the first visit shows Chartboost in place
        // of AdMob.
        Play.Launch(() => Chartboost.cacheInterstitial(CBLocation.MainMenu));
        Play.Run("wait 6");
        Assert.Equal(1, Play.Count("Chartboost: interstitial shown at MainMenu"));
        Assert.Equal(0, Play.Count("AdMob: interstitial shown"));
    }

    [Fact]
    public void NoMenuInterstitialOnceAdsAreRemoved()
    {
        Play.Launch(() => OpenIAB.owned.Add(InAppBtn.SKU_BUY_PRO));
        Play.Run("wait 6");
        Assert.Equal(0, Play.Count("interstitial shown"));
        Assert.False(AppController.chartBoostMainMenu);
    }

    [Fact]
    public void MoreGamesOpensTheStorePageUnlessTheExitDialogIsOpen()
    {
        Play.Launch();
        Play.Run("wait 6", "tap MoreGames");
        Assert.Equal(1, Play.Count("OpenURL market://search?q=pub:"));
        // While the exit dialog flag is set, a second tap opens nothing, so the OpenURL count
        // stays 1.
        AppController.isExitDialoge = true;
        Play.Run("tap MoreGames");
        Assert.Equal(1, Play.Count("OpenURL"));
    }

    [Fact]
    public void LeaderboardSignsInShowsTheBoardAndReportsTheBestScoreOnEnable()
    {
        Play.Launch(() => PlayerPrefs.SetInt("BestScore", 77));
        // While closeDb.isDb is true, tapping Leaderboard must log nothing from Play Games.
        closeDb.isDb = true;
        Play.Run("wait 6", "tap Leaderboard");
        Assert.Equal(0, Play.Count("Play Games"));
        closeDb.isDb = false;
        Play.Run("tap Leaderboard");
        Assert.Equal(1, Play.Count("Play Games: signed in"));
        Assert.Equal(1, Play.Count("Play Games: leaderboard YOUR_LEADERBOARD_ID, no score"));
        // Returning from gameplay re-enables the menu, which now reports the seeded best score of
        // 77.
        Play.Run("tap Play", "wait 1", "key escape", "wait 1", "tap Leaderboard");
        Assert.Equal(1, Play.Count("Play Games: leaderboard YOUR_LEADERBOARD_ID, best 77"));
    }

    [Fact]
    public void PlayLoadsTheGameplayScene()
    {
        Play.Launch();
        Play.Run("wait 6", "tap Play");
        Assert.Equal("2.GamePlay", Engine.scene);
        Assert.True(Play.Shown("Grid"));
    }

    [Fact]
    public void DeviceSetUpInitialisesTheSoundPoolKeepsTheScreenOnAndSetsNineBySixteen()
    {
        Play.Launch();
        Play.Run("wait 6");
        Assert.Equal(1, Play.Count("SoundPoool.initSound(com.unity3d.player.UnityPlayer.currentActivity)"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The camera is forced to a 9:16 aspect.
        Assert.Equal(9f / 16f, Camera.main.aspect);
    }
}
