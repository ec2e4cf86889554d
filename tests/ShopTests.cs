/*
 * Runs shop purchases and sharing from gameplay against the OpenIAB stub. Purchases fail until
 * OpenIAB.answersPaid is set. After that, coin packs are credited and consumed, the pro item
 * removes ads, and the premium pack sets ALL. Results are read from PlayerPrefs, coin totals and
 * counted log lines.
 */
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void AnUnpaidPurchaseCreditsNothing()
    {
        Play.Gameplay();
        Play.Run("tap ShopBtn", "tap Buy10000", "tap BuyPro", "tap BuyPremium");
        Assert.Equal(3, Play.Count("purchaseFailedEvent"));
        Assert.Equal(0, Play.Count("purchaseSucceededEvent"));
        // Staying under 10000 coins shows the failed coin pack was not credited.
        Assert.True(PrefsManager.GetTotalCoins() < 10000);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("ALL"));
    }

    [Fact]
    public void APaidPurchaseCreditsThePackRemovesAdsOrUnlocksAll()
    {
        Play.Gameplay();
        OpenIAB.answersPaid = true;
        int coins = PrefsManager.GetTotalCoins();
        Play.Run("tap ShopBtn", "tap Buy100000");
        Assert.Equal(coins + 100000, PrefsManager.GetTotalCoins());
        Assert.Equal(1, Play.Count("consumePurchaseSucceededEvent"));
        Play.Run("tap BuyPremium", "tap BuyPro");
        Assert.Equal(1, PlayerPrefs.GetInt("ALL"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // Buying pro a second time must not log another success.
        Play.Run("tap BuyPro");
        Assert.Equal(1, Play.Count("purchaseSucceededEvent: Purchase buy_pro"));
    }

    [Fact]
    public void ATapBeforeBillingIsSupportedIsDropped()
    {
        Play.Launch();
        OpenIAB.answersPaid = true;
        // Called at once after launch, before any wait lets billing report support, so the tap is
        // dropped.
        GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_BUY_PRO);
        Play.Run("wait 0.1");
        Assert.Equal(0, Play.Count("purchaseSucceededEvent"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void ShareSavesTheScreenAsAPngAndSendsTheShareIntent()
    {
        Play.Gameplay();
        Play.Run("tap ShareBtn", "wait 0.1");
        string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        // The file is named from the date and time, with a six-digit time part.
        Assert.Matches(@"\d{4}-\d\d-\d\d-\d{6}\.png$", png);
        // The first four bytes must be the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
        Assert.Equal(1, Play.Count("putExtra(\"android.content.Intent.EXTRA_STREAM\""));
        Assert.Equal(1, Play.Count("currentActivity.startActivity(android.content.Intent)"));
        // The share button must be enabled again once sharing is done.
        Assert.True(Play.Find<Image>("ShareBtn").enabled);
    }
}
