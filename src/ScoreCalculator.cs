/*
 * Credits coins from the spinners placed in the grid, both during play and for time spent away.
 * Every second of play, after two skipped ticks, it adds each occupied cell's spinnerScore to the
 * saved coin total, multiplied while an event runs. On leaving, the time of day is saved; on the
 * next start with new-game status 1, the seconds elapsed times the summed spinnerScore are
 * credited once and shown in a panel that newPanelClose hides.
 */
using Assets.SimpleAndroidNotifications;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreCalculator : MonoBehaviour
{
    public AudioClip sound;
    public static bool soundFlag = true;
    public GameObject grid;
    [SerializeField] private GameObject newEarnPanel;
    [SerializeField] private Text Value;
    [SerializeField] private GameObject backPanel;

    /// <summary>
    /// Countdown in seconds to the next scoring tick; it starts at 0, so the first tick fires on
    /// the first frame.
    /// </summary>
    private float oneSec;
    /// <summary>
    /// Counts the skipped opening ticks, so scoring starts on the third tick.
    /// </summary>
    private int scoreCalculatorCounter;
    private GameObject check;

    // Start is called before the first frame update
    void Start()
    {
        grid = GameObject.Find("Grid");
        // Offline earnings are paid only when the new-game status is 1.
        // Delayed like FixingLastSpinnerPoistion, so the restored spinners have replaced the scene's.
        if (PrefsManager.GetNewGameStatus() == 1)
        {
            Invoke("CoinEarnOnGameOff", .1f);
        }

    }

    // Stores the time the player leaves the game: the scene is left or the app quits.
    void OnDisable()
    {
        DateTime currentTime = DateTime.Now;
        PrefsManager.SetHour(currentTime.Hour);
        PrefsManager.SetMin(currentTime.Minute);
        PrefsManager.SetSec(currentTime.Second);
    }

    // The app going to the background counts as leaving too.
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnDisable();
        }
    }

    private void CoinEarnOnGameOff()
    {
        DateTime currentTime = DateTime.Now;
        // Only the time of day is compared, so absences of a day or more count modulo 24 hours.
        int hourLeft = currentTime.Hour - PrefsManager.GetHour();
        int minuteLeft = currentTime.Minute - PrefsManager.GetMin();
        int secondLeft = currentTime.Second - PrefsManager.GetSec();
        int diffSecond = hourLeft * 3600 + minuteLeft * 60 + secondLeft;
        if (diffSecond < 0)
        {
            // Leaving at 23:59:50 and returning at 00:00:10 gives -82800 - 3540 - 40 = -86380, and
            // adding 86400 yields 20 seconds.
            diffSecond += 86400;
        }
        int ScorePerSec = 0;
        for (int loop = 0; loop < grid.transform.childCount; loop++)
        {
            // More than one child means a spinner sits at index 1 of the cell.
            if (grid.transform.GetChild(loop).childCount > 1)
            {
                ScorePerSec = ScorePerSec + grid.transform.GetChild(loop).GetChild(1).transform.GetComponent<SpinnerController>().spinnerScore;
            }
        }
        // For example, 20 seconds away with spinners summing to 15 per second credits 300 coins.
        int ScoreForThisTime = diffSecond * ScorePerSec;
        PrefsManager.SetTotalCoins(ScoreForThisTime);

        Value.text = Convert.ToString(ScoreForThisTime);
        newEarnPanel.SetActive(true);
        backPanel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        scoreCounterAfterSec();

    }

    private void ScoreCalculatorFun()
    {
        for (int loop = 0; loop < grid.transform.childCount; loop++)
        {
            // Running events multiply every cell's score by 2, 3, 10, 25 or 50, chosen by the
            // event number.
            if (AppController.isEventStarted)
            {
                switch (EventManager.randomEventNumber)
                {
                    case 0: Score(loop, 2); break;
                    case 1: Score(loop, 3); break;
                    case 2: Score(loop, 10); break;
                    case 3: Score(loop, 25); break;
                    case 4: Score(loop, 50); break;
                    // Any other event number pays the base rate.
                    default: Score(loop, 1); break;
                }
            }
            else
                Score(loop, 1);
        }

    }

    private void scoreCounterAfterSec()
    {
        if (oneSec <= 0)
        {
            // The scoring runs before the coroutine's first yield, so it happens in this frame,
            // and the wait after it does not delay the next tick.
            StartCoroutine("scoreCalculatorDelayCoroutine");
            oneSec = 1;
        }
        else
        {
            oneSec -= Time.deltaTime;
        }
    }

    IEnumerator scoreCalculatorDelayCoroutine()
    {
        // The first two ticks only advance the counter and credit nothing.
        if (scoreCalculatorCounter < 2)
        {
            scoreCalculatorCounter++;
        }
        else
            ScoreCalculatorFun();
        yield return new WaitForSeconds(1.0f);
    }
    private void Score(int loopId, int multiplenumber)
    {
        // Scores only cells that hold a spinner at index 1, so empty cells add nothing.
        if (grid.transform.GetChild(loopId).childCount > 1&&grid.transform.GetChild(loopId).GetChild(1)!=null)
        {
            int Score = multiplenumber * grid.transform.GetChild(loopId).GetChild(1).GetComponent<SpinnerController>().spinnerScore;

            PrefsManager.SetTotalCoins(Score);

        }
    }

    public void newPanelClose()
    {
        newEarnPanel.SetActive(false);
        backPanel.SetActive(false);
    }

}
