using System.Linq;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void SpawningFillsFreeCellsEveryTwoSecondsAtTheEventRaisedLevelAndStopsWhenPausedOrFull()
    {
        Play.Gameplay();
        Play.Run("wait 2");
        // Before any event is set, the top time bar's Animator has speed 0; with event 6 set and
        // play paused it reads 0.5.
        Assert.Equal(0, Play.Find<Animator>("TopTimeBar").speed);
        AppController.isEventStarted = true;
        EventManager.randomEventNumber = 6;
        // Pausing first means the two drags merge cell 0 into 1 and cell 2 into 3 while no new
        // spinner arrives, so cells 0 and 2 stay empty (-1) through three seconds of waiting.
        Play.Run("tap PauseBtn", "drag 0 1", "drag 2 3", "wait 3");
        Assert.True(Play.Shown("PausedPanel"));
        Assert.Equal(new[] { -1, 1, -1, 1 }, new[] { Play.Level(0), Play.Level(1), Play.Level(2), Play.Level(3) });
        Assert.Equal(0.5f, Play.Find<Animator>("TopTimeBar").speed);
        Play.Run("tap PauseBtn");
        Assert.True(Play.Shown("ResumedPanel"));
        // Up to 40 frames (2.5 s at 16 frames a second) are stepped until cell 0 fills, so the
        // waits below count from that spawn: cell 2 is still empty 1.8 s later and filled by 2.2
        // s.
        for (int frame = 0; frame < 40 && Play.Level(0) < 0; frame++) Engine.Step();
        Play.Run("wait 1.8");
        Assert.Equal(-1, Play.Level(2));
        Play.Run("wait 0.4");
        // The first spawn takes the level chosen on the pass before it; the next is two levels higher.
        Assert.Equal(new[] { 0, 2 }, new[] { Play.Level(0), Play.Level(2) });
    }

    [Fact]
    public void EqualSpinnersMergeIntoTheNextLevelInTheTargetCell()
    {
        Play.Gameplay();
        AppController.isEventStarted = true;
        EventManager.randomEventNumber = 11;
        // With event 11 set, merging two level-0 spinners gives level 1 in cell 1, and the asserts
        // below read what follows: the name panel shows "two" and "3", and 3 gems are recorded.
        Play.Run("drag 0 1");
        Assert.Equal(1, Play.Level(1));
        Assert.Equal(1, PrefsManager.GetUnlockedSpinner());
        Assert.Equal("two", Play.Find<Text>("SpinnerName").text);
        Assert.Equal("3", Play.Find<Text>("SpinnerCoins").text);
        Assert.Equal(3, PrefsManager.GetTotalGems());
        Assert.Equal(1, PrefsManager.GetPrevoiusSpinnerId(1));
        Assert.Equal(1, PrefsManager.GetNewGameStatus());
        Play.Run("tap SpinnerNameClose");
        Assert.False(Play.Shown("SpinnerNamePanel"));
    }

    [Fact]
    public void TheLastLevelDoesNotMergeAndADropOnAFreeCellSnapsBack()
    {
        Play.Gameplay(() =>
        {
            PrefsManager.SetNewGameStatus(1);
            PrefsManager.SetPreviousSpinnerId(0, 5);
            PrefsManager.SetPreviousSpinnerId(1, 5);
        });
        Play.Run("tap EarningsClose", "drag 0 1", "wait 1");
        Assert.Equal(new[] { 5, 5 }, new[] { Play.Level(0), Play.Level(1) });
        // After pausing, merging 2 into 3 empties cell 2; dropping cell 4 onto that free cell
        // leaves 4 at level 0 and 2 empty, and the spinner image under cell 4 is back at local
        // position zero.
        Play.Run("tap PauseBtn", "drag 2 3", "drag 4 2");
        Assert.Equal(new[] { -1, 0 }, new[] { Play.Level(2), Play.Level(4) });
        Assert.Equal(Vector3.zero, GameObject.Find("4").transform.GetChild(1).localPosition);
    }

    [Theory]
    [InlineData(-1, 1)]
    [InlineData(0, 2)]
    [InlineData(1, 3)]
    [InlineData(2, 10)]
    [InlineData(3, 25)]
    [InlineData(4, 50)]
    [InlineData(6, 1)]
    public void EverySpinnerPaysItsScoreEachSecondFromTheThirdTimesTheEventFactor(int eventNumber, int factor)
    {
        Play.Gameplay();
        AppController.isEventStarted = eventNumber >= 0;
        EventManager.randomEventNumber = eventNumber;
        // Nothing is paid in the first 1.4 s; after that each payout is 24 times the factor for
        // the event, so event 2 pays 240 twice in a row, while event 6 and no event pay 24.
        Play.Run("wait 1.4");
        Assert.Equal(0, PrefsManager.GetTotalCoins());
        Assert.Equal(24 * factor, Play.NextPayout());
        Assert.Equal(24 * factor, Play.NextPayout());
    }

    [Fact]
    public void TheTopShowsCoinsOrAfterItsButtonGems()
    {
        // The coins total is shown first; one tap on CoinsAndGems switches the text to the 7 saved
        // gems and the button's sprite to "gem".
        Play.Gameplay(() => PlayerPrefs.SetInt("TotalGems", 7));
        Play.Run("wait 3");
        Assert.Equal(PrefsManager.GetTotalCoins().ToString(), Play.Find<Text>("Total").text);
        Play.Run("tap CoinsAndGems");
        Assert.Equal("7", Play.Find<Text>("Total").text);
        Assert.Equal("gem", Play.Find<Image>("CoinsAndGems").sprite.name);
    }

    [Fact]
    public void AContinuingGameRestoresTheSavedLevelsCellByCell()
    {
        Play.Gameplay();
        Play.Run("drag 0 1", "drag 2 3", "drag 1 3", "wait 1", "tap SettingsBtn", "tap MenuBtn", "wait 1", "tap Play", "wait 1");
        // The cells keep their levels after leaving for the menu and coming back through Play, and
        // cell 23 also holds a level-0 spinner with its image at local position zero.
        Assert.Equal(new[] { 0, 1, 0, 2, 0 }, new[] { Play.Level(0), Play.Level(1), Play.Level(2), Play.Level(3), Play.Level(23) });
        Assert.Equal(Vector3.zero, GameObject.Find("23").transform.GetChild(1).localPosition);
    }

    [Fact]
    public void TheBuyButtonShowsLockFullOrItsPriceAndBuysIntoTheFirstFreeCell()
    {
        Play.Gameplay();
        // The buy text goes through its cases: "Lock" before spinner 1 is unlocked, "Full" with no
        // free cell, and the price 1000, not interactable, with exactly 1000 coins. With 1001
        // coins a buy leaves 1 coin, puts level 0 into the freed cell 0 and stores 1300 as the
        // next price.
        Play.Run("tap BuyBtn");
        Assert.Equal("Lock", Play.Find<Text>("Buy0").text);
        PrefsManager.SetUnlockedSpinner(1);
        Play.Run("wait 0.1");
        Assert.Equal("Full", Play.Find<Text>("Buy0").text);
        PlayerPrefs.SetInt("TotalCoins", 1000);
        Play.Run("tap PauseBtn", "drag 0 4", "wait 0.1");
        Assert.Equal("1000", Play.Find<Text>("Buy0").text);
        Assert.False(Play.Find<Button>("Buy0").interactable);
        PlayerPrefs.SetInt("TotalCoins", 1001);
        Play.Run("wait 0.1", "tap Buy0", "wait 0.1");
        Assert.Equal(0, Play.Level(0));
        Assert.Equal(1, PrefsManager.GetTotalCoins());
        Assert.Equal(1300, PlayerPrefs.GetInt("PURCHASE_PRICE_common_0"));
    }

    [Fact]
    public void EachPanelOpensAndClosesWithItsBackScreen()
    {
        Play.Gameplay();
        foreach (string panel in new[] { "Settings", "Shop", "Boost", "Purchase" })
        {
            // The Purchase panel is opened by BuyBtn; each other panel opens from its own name
            // plus "Btn".
            Play.Run("tap " + (panel == "Purchase" ? "Buy" : panel) + "Btn");
            Assert.True(Play.Shown(panel + "Panel") && Play.Shown("BackScreen"));
            Play.Run("tap " + panel + "Close");
            Assert.False(Play.Shown(panel + "Panel") || Play.Shown("BackScreen"));
        }
        Play.Run("tap SettingsBtn", "tap ResetBtn");
        Assert.True(Play.Shown("ResetPanel"));
        // The Reset, Paused and Resumed panels close with their own answer buttons; the second
        // pause tap is the one that shows ResumedPanel.
        Play.Run("tap ResetNo", "tap PauseBtn", "tap PausedOk", "tap PauseBtn");
        Assert.False(Play.Shown("ResetPanel") || Play.Shown("PausedPanel"));
        Play.Run("tap ResumedOk");
        Assert.False(Play.Shown("ResumedPanel"));
    }

    [Fact]
    public void SoundAndSpinnerAnimationTurnOffAndOn()
    {
        Play.Gameplay();
        Play.Run("tap SettingsBtn", "tap SoundBtn", "tap AnimationBtn");
        Assert.False(Play.Find<AudioSource>("ClickSound").enabled || Play.Find<AudioSource>("Music").isPlaying || AppController.AnimationBool);
        Assert.Equal(Color.gray, Play.Find<Image>("SoundBtn").color);
        Assert.Equal(Color.gray, Play.Find<Image>("AnimationBtn").color);
        Play.Run("tap SoundBtn", "tap AnimationBtn");
        Assert.True(Play.Find<AudioSource>("ClickSound").enabled && Play.Find<AudioSource>("Music").isPlaying && AppController.isMusic && AppController.AnimationBool);
        Assert.NotEqual(Color.gray, Play.Find<Image>("AnimationBtn").color);
    }

    [Fact]
    public void TabsSwitchBetweenCommonAndEpic()
    {
        Play.Gameplay();
        Play.Run("tap BuyBtn", "tap EpicTab");
        Assert.True(Play.Shown("EpicSpinners") && !Play.Shown("CommonSpinners"));
        Play.Run("tap CommonTab");
        Assert.True(Play.Shown("CommonSpinners") && !Play.Shown("EpicSpinners"));
        Play.Run("tap PurchaseClose", "tap InfoBtn", "tap EpicOn");
        Assert.True(Play.Shown("EpicInfo") && !Play.Shown("CommonInfo"));
        Play.Run("tap EpicOff");
        Assert.True(Play.Shown("CommonInfo") && !Play.Shown("EpicInfo"));
    }

    [Fact]
    public void TheInfoPanelOverlaysLockedSpinnersAndShowsATappedSpinnersNameAndCoins()
    {
        Play.Gameplay(() => PrefsManager.SetUnlockedSpinner(2));
        Play.Run("tap InfoOpenBtn");
        Transform slots = GameObject.Find("CommonSlots").transform;
        // With spinner 2 unlocked, common slots 0 and 1 hold only their spinner, while slots 2
        // through 98 carry a second child, a "fade" overlay, which is removed when the panel
        // closes.
        Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { slots.GetChild(0).childCount, slots.GetChild(1).childCount, slots.GetChild(2).childCount, slots.GetChild(98).childCount });
        Assert.Equal("fade", slots.GetChild(2).GetChild(1).GetComponent<Image>().sprite.name);
        Assert.False(slots.GetChild(0).GetChild(0).GetChild(0).gameObject.activeSelf);
        Play.Run("tap Common1");
        Assert.Equal(new[] { "two", "3", "two" }, new[] { Play.Find<Text>("SpinnerName").text, Play.Find<Text>("SpinnerCoins").text, Play.Find<Image>("InfoImage").sprite.name });
        Play.Run("tap InfoClose");
        Assert.False(Play.Shown("SpinnerInfoPanel") || Play.Shown("BackScreen"));
        Assert.Equal(1, slots.GetChild(2).childCount);
    }

    [Theory]
    [InlineData(99)]
    [InlineData(100)]
    public void PastTheCommonSpinnersOnlyTheLockedEpicSlotsAreOverlaidAndTheirOverlaysRemoved(int unlocked)
    {
        Play.Gameplay(() => PrefsManager.SetUnlockedSpinner(unlocked));
        Play.Run("tap InfoOpenBtn", "tap EpicOn");
        Transform slots = GameObject.Find("EpicSlots").transform;
        // With 99 unlocked the first epic slot is still overlaid, and with 100 it is not; slots 1
        // and 32 are overlaid either way, and closing leaves each of the 33 slots with one child.
        Assert.Equal(new[] { unlocked == 99 ? 2 : 1, 2, 2 }, new[] { slots.GetChild(0).childCount, slots.GetChild(1).childCount, slots.GetChild(32).childCount });
        Play.Run("tap InfoClose");
        Assert.All(Enumerable.Range(0, 33), slot => Assert.Equal(1, slots.GetChild(slot).childCount));
    }

    [Fact]
    public void ResetWipesAllProgressAndReloadsTheGameplay()
    {
        Play.Gameplay();
        // The reset reloads "2.GamePlay" and zeroes coins, unlocked spinner and new-game status;
        // cell 1, merged to level 1 before, starts again at level 0.
        Play.Run("drag 0 1", "wait 3", "tap SettingsBtn", "tap ResetBtn", "tap ResetYes", "wait 0.5");
        Assert.Equal("2.GamePlay", Engine.scene);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { PrefsManager.GetTotalCoins(), PrefsManager.GetUnlockedSpinner(), PrefsManager.GetNewGameStatus() });
        Assert.Equal(0, Play.Level(1));
    }

    [Theory]
    [InlineData("tap SettingsBtn", "tap MenuBtn")]
    [InlineData("key escape", "wait 0")]
    public void TheMenuButtonAndTheBackKeyLeaveForTheMenu(string first, string then)
    {
        Play.Gameplay();
        Play.Run(first, then);
        Assert.Equal("1.MainMenu", Engine.scene);
    }

    [Fact]
    public void EveryFifthSettingsOpeningAndEveryPauseShowAnInterstitial()
    {
        Play.Gameplay();
        // The log is cleared so that only ads from the openings below are counted: four openings
        // show none, the fifth shows an AdMob interstitial, and a pause shows a Chartboost one.
        Play.log.GetStringBuilder().Clear();
        for (int opening = 1; opening <= 4; opening++) Play.Run("tap SettingsBtn", "tap SettingsClose");
        Assert.Equal(0, Play.Count("interstitial shown"));
        Play.Run("tap SettingsBtn", "tap SettingsClose");
        Assert.Equal(1, Play.Count("AdMob: interstitial shown"));
        Play.Run("tap PauseBtn", "tap PausedOk");
        Assert.Equal(1, Play.Count("Chartboost: interstitial shown at GameLoopEnd"));
    }

    [Fact]
    public void NoInGameInterstitialOnceAdsAreRemoved()
    {
        // Owning the premium pack before play starts means a pause logs the ad call once but shows
        // no interstitial.
        Play.Gameplay(() => OpenIAB.owned.Add(InAppBtn.SKU_PREMIUM_PACK));
        Play.log.GetStringBuilder().Clear();
        Play.Run("tap PauseBtn", "tap PausedOk");
        Assert.Equal(1, Play.Count("Function calleld on ad"));
        Assert.Equal(0, Play.Count("interstitial shown"));
    }
}
