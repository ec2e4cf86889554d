/*
 * Calls public entry points directly instead of through scripted input: coin and unlock
 * bookkeeping in Data, the hand and particle swap in AnimationController, and buying a spinner
 * into the grid.
 */
using UnityEngine;
using Xunit;

public class PublicCallTests
{
    [Fact]
    public void CoinsAdditionCreditsAndSavesAndLevelUnlockedInAppStoresTheUnlock()
    {
        Play.Launch();
        Data.CoinsAddition(500);
        Data.CoinsAddition(250);
        Data.LevelUnlockedInAPP(1);
        Engine.Start();
        // The two additions sum to 750 coins, while PurchasedAmount keeps only the last one, 250.
        Assert.Equal(new[] { 750, 1, 250, 1 }, new[] { PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("Purchased"), PlayerPrefs.GetInt("PurchasedAmount"), PlayerPrefs.GetInt("inApp") });
    }

    [Fact]
    public void StartParticalAndAnimationOnMergeSwapTheHandPose()
    {
        // Only resets static state, without a launch, because the hand objects are built by hand
        // here.
        Play.Fresh();
        AnimationController hands = new GameObject("Hands").AddComponent<AnimationController>();
        hands.particalSystem = new GameObject("Particles");
        hands.particalSystem.SetActive(false);
        hands.oneHand = new GameObject("OneHand");
        hands.oneHand.SetActive(false);
        hands.RightHand = new GameObject("RightHand");
        hands.LeftHand = new GameObject("LeftHand");
        hands.StartPartical();
        hands.AnimationOnMerge();
        Assert.Equal(new[] { true, true, false, false }, new[] { hands.particalSystem.activeSelf, hands.oneHand.activeSelf, hands.RightHand.activeSelf, hands.LeftHand.activeSelf });
    }

    [Fact]
    public void SpinnerPurchasePutsASpinnerOfTheLevelIntoTheFirstFreeCell()
    {
        Play.Gameplay();
        // The drag empties cell 0, which makes it the first free cell the purchase must fill.
        Play.Run("drag 0 1");
        GameObject.Find("Grid").GetComponent<SpinnerInGridManager>().spinnerPurchase(3);
        Assert.Equal(3, Play.Level(0));
    }
}
