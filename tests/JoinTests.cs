/*
 * Drives the gameplay scene through scripted drags, taps, waits and key presses, then checks
 * spinner levels in grid cells, the timed event and hourly bonus panels, and the coins paid for
 * time away. Each test starts with Play.Gameplay, which resets static state, launches, waits out
 * the splash and taps Play. Because of that reset, grid cells, timers and stored prefs always
 * begin as a fresh launch leaves them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JoinTests
{
    [Fact]
    public void DroppingOnASpinnerOfAnotherLevelSwapsTheTwo()
    {
        Play.Gameplay();
        Play.Run("drag 0 1", "drag 1 2");
        // Cell 1 is expected to end at level 0 and cell 2 at level 1, so the dragged spinner
        // traded cells with the one it was dropped on instead of merging.
        Assert.Equal(new[] { 0, 1 }, new[] { Play.Level(1), Play.Level(2) });
        // The spinner that moved into cell 2 sits at its slot's local origin, meaning it snapped
        // into place; child 1 is the spinner slot that Play.Level also reads.
        Assert.Equal(Vector3.zero, GameObject.Find("2").transform.GetChild(1).localPosition);
    }

    [Fact]
    public void ASpinnerDraggedRightAfterItsMergeMergesAgain()
    {
        Play.Gameplay();
        // The last drag moves the spinner just merged in cell 7 onto cell 5. Cell 7 ending free
        // (-1) and cell 5 at level 2 show it merged again at once, even with PauseBtn tapped
        // first.
        Play.Run("tap PauseBtn", "drag 4 5", "drag 6 7", "drag 7 5");
        Assert.Equal(new[] { -1, 2 }, new[] { Play.Level(7), Play.Level(5) });
    }

    [Fact]
    public void TheEventButtonShowsAfterSixtySecondsAndTheTimeBarEndsTheEventAfterItsDuration()
    {
        Play.Gameplay();
        Play.Run("wait 60");
        // At 60 seconds the button must still be hidden; the next six seconds give the delay room
        // before the tap.
        Assert.False(Play.Shown("EventBtn"));
        Play.Run("wait 6", "tap EventBtn");
        float duration = AppController.eventSpeedTimer;
        Assert.EndsWith(" for " + duration + " seconds", Play.Find<Text>("EventText").text);
        Assert.NotEmpty(Play.Find<Text>("EventHeading").text);
        // Waits half a second short of the event's duration, so the event and its bar must still
        // be running.
        Play.Run("tap EventStart", "wait " + (duration - 0.5f));
        Assert.True(AppController.isEventStarted && Play.Shown("EventTimeBar"));
        // One more second carries past the duration; afterwards the event flag, its bar and the
        // button must all be gone.
        Play.Run("wait 1");
        Assert.False(AppController.isEventStarted || Play.Shown("EventTimeBar") || Play.Shown("EventBtn"));
    }

    [Fact]
    public void TheHourlyBonusShowsAfterTwoMinutesAndPaysOneGemATapAfterItsCountdown()
    {
        Play.Gameplay();
        Play.Run("wait 120");
        Assert.False(Play.Shown("HourlyBtn"));
        Play.Run("wait 10", "tap HourlyBtn", "tap BonusSpinner", "tap BonusSpinner", "tap BonusSpinner", "wait 9");
        // The expected 21 + 22 + 23 = 66 means the three taps add 21, 22 and 23 to the angular
        // velocity in turn.
        Assert.Equal(21 + 22 + 23, Play.Find<Rigidbody2D>("BonusSpinner").angularVelocity);
        Assert.False(Play.Shown("CollectedGems"));
        // The countdown ends between 9 and 10.5 seconds, and three taps are expected to pay three
        // gems.
        Play.Run("wait 1.5");
        Assert.Equal("You Collected 3 Gems", Play.Find<Text>("CollectedText").text);
        // Reopening the bonus after 125 seconds and closing it without tapping must leave the gem
        // total at 3.
        Play.Run("tap HourlyClose", "wait 125", "tap HourlyBtn", "tap HourlyClose");
        Assert.Equal(3, PrefsManager.GetTotalGems());
    }

    [Fact]
    public void AContinuedGamePaysTheSecondsAwayTimesTheIncomePerSecond()
    {
        Play.Gameplay();
        Play.Run("drag 0 1", "wait 1", "key escape");
        // Rebuilds the departure time on today's date from the hour, minute and second stored when
        // escape was pressed.
        DateTime left = DateTime.Today.AddHours(PrefsManager.GetHour()).AddMinutes(PrefsManager.GetMin()).AddSeconds(PrefsManager.GetSec());
        Assert.InRange((DateTime.Now - left).TotalSeconds, 0, 2);
        // Moving the stored time back 100 seconds makes the return look like an absence of 100
        // seconds.
        left = left.AddSeconds(-100);
        PrefsManager.SetHour(left.Hour);
        PrefsManager.SetMin(left.Minute);
        PrefsManager.SetSec(left.Second);
        int coins = PrefsManager.GetTotalCoins();
        Play.Run("wait 1", "tap Play", "wait 0.5");
        int paid = PrefsManager.GetTotalCoins() - coins;
        // Accepts 100 or 101 seconds at 26 coins each, since a second boundary may pass between
        // saving and returning.
        Assert.Contains(paid, new[] { 100 * 26, 101 * 26 });
        Assert.Equal(paid.ToString(), Play.Find<Text>("Earned").text);
        Play.Run("tap EarningsClose");
        Assert.False(Play.Shown("EarningsPanel") || Play.Shown("EarningsBack"));
    }

    [Fact]
    public void QuittingStoresTheTimeThePlayerLeft()
    {
        Play.Gameplay();
        Play.Run("quit");
        Assert.InRange((DateTime.Now - DateTime.Today.AddHours(PrefsManager.GetHour()).AddMinutes(PrefsManager.GetMin()).AddSeconds(PrefsManager.GetSec())).TotalSeconds, 0, 2);
    }
}
