/*
 * Runs the gameplay screen's interface: opening and closing panels, the coin or gem counter,
 * pause, sound, the animation toggle, the timed event and hourly bonus buttons, the hourly spin
 * round and the overlays on the spinner catalogue. Update polls every frame, applying shared flags
 * to the UI and advancing two one-second tick counters that show the event button once its counter
 * has reached 60 and the hourly button once its counter has reached 120. State is shared through
 * AppController flags, SpinnerInGridManager.generateSpinner and the static newSpinnerPanel, which
 * Awake must find and hide before SpinnerController calls newSpinnerOpen after a merge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UnityEngine;
public class UiManager : MonoBehaviour
{
    //back btn play
    public GameObject backScreen;

    //settings panel
    public GameObject settingPanel;
    public GameObject prestigePanel;
    public GameObject boostPanel;
    public GameObject spinnerInfoPanel;
    public GameObject spinnerPurchasePanel;
    public GameObject topTimeBar;
    public GameObject eventManagerButton;
    public GameObject hourlyUpdateButton;
    public GameObject eventManagerPanel;
    public GameObject eventManagerTimeBar;
    public GameObject hourlyUpdatePanel;
    public GameObject animationButton;
    public GameObject Grid;
    public GameObject spinner;
    public GameObject spinnerNamePanel;
    public GameObject CollectedGemsButton;
    public GameObject commonPanel;
    public GameObject epicPanel;
    public GameObject FadSpinerObj;
    public Text ScoreText;
    public Text spinnerName;
    public Text spinnerCoin;
    public Text spinnerTimer;

    public GameObject RestPanel;
    public GameObject ResumedPanel;
    public AudioSource ClickSound;
    public GameObject SoundBtn;
    public Sprite SoundOnImg;
    public Sprite SoundoffImg;
    public GameObject PausedPanel;
    public AudioSource NewPopupSound;
    public AudioSource GameplaySoundObj;


    public Sprite[] CommonSpinner ;
    public Sprite[] EpicSpinner;
    public GameObject SpinnerInfObject;
    public Sprite[] CommonFadeSpinner;
    public Sprite[] EpicFadeSpinner;

    public GameObject animationBtn;
    public Sprite Coin;
    public Sprite Germ;


    public GameObject epicInfoPanel;
    public GameObject commonInfoPanel;


    public Sprite FadeSprite;

    public float timeBarTimer;
    public float eventBarTimer;
    /// <summary>
    /// Static, so newSpinnerOpen can be called without an instance.
    /// </summary>
    public static GameObject newSpinnerPanel;

    /// <summary>
    /// Seconds left in the hourly spin round; it counts down from 10 and is reset when the bonus
    /// panel closes.
    /// </summary>
    private float time = 10;
    /// <summary>
    /// Seconds until the next tick of the event counter; the field below does the same for the
    /// hourly counter.
    /// </summary>
    float eventTimer = 1;
    float eventTimerHourly = 1;
    /// <summary>
    /// False shows the common purchase tab and true the epic tab; CommonEpicPanelChecker applies it
    /// every frame.
    /// </summary>
    bool commonEpicBool;
    float hourlyUpdateSpinnerTime;
    float collectedGems;
    int EventManagerCounter;
    int HourlyUpdateCounter;
    /// <summary>
    /// Set by the first click of a round; while it is true, Update runs the countdown.
    /// </summary>
    bool updateClick;

    bool updateTimer;
    /// <summary>
    /// Torque for the next spin click; 20 is the round's base, so the clicks made equal the torque
    /// minus 20.
    /// </summary>
    float hourlyUpdateSpinnerTorque = 20;
    bool soundFlag = true;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {

        // GameObject.Find only returns active objects, so the panel must be active when the scene
        // loads; it is hidden right after it is found.
        newSpinnerPanel = GameObject.Find("SpinnerNamePanel");
        newSpinnerPanel.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        backScreen.SetActive(false);
        AppController.AnimationBool = true;
        Grid = GameObject.Find("Grid");
        eventManagerButton.SetActive(false);
        eventManagerTimeBar.SetActive(false);
        hourlyUpdateButton.SetActive(false);

        TopTimeBarAnimationSpeed();
        // Replaces the inspector reference with the object at a fixed child path under Panels.
        animationButton = GameObject.Find("Panels").transform.GetChild(1).GetChild(3).GetChild(1).gameObject;

    }

    public void PurchaseCoins(int coinsValue)
    {
        ClickSound.Play();
        PrefsManager.SetTotalCoins(coinsValue);
    }

    // Update is called once per frame
    void Update()
    {
        EventTimeBarAnimationSpeed();
        CoinsAndGemsShow();
        spinnerAnimationBoolController();
        CommonEpicPanelChecker();
        EventChecker();
        HourlyUpdateChecker();

        if (updateClick)
        {
            hourlyUpdateSpinnerRotationTimer();
        }
        // Escape loads the scene at build index 1.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(1);
        }
    }

    public void PauseBtn()
    {
        ClickSound.Play();
        // Toggles spawning in SpinnerInGridManager and shows the paused or resumed notice.
        if(SpinnerInGridManager.generateSpinner)
        {
            SpinnerInGridManager.generateSpinner = false;
            PausedPanel.SetActive(true);
        }
        else
        {
            SpinnerInGridManager.generateSpinner = true;
            ResumedPanel.SetActive(true);
        }
        
    }

    public void OpenPanel(int panelId)
    {
        // Every panel id sets the panel flag and shows the back screen; an id outside 0 to 6 does
        // only that.
        AppController.isPanelActivated = true;
        backScreen.SetActive(true);
        ClickSound.Play();
        switch (panelId)
        {
            case 0:
                {
                    settingPanel.SetActive(true);
                    break;
                }
            case 1:
                {
                    prestigePanel.SetActive(true);
                    break;

                }
            case 2:
                {
                    boostPanel.SetActive(true);
                    break;
                }
            case 3:
                {
                    // Adds the locked overlays before the catalogue is shown; spinnerInfoClose
                    // removes them.
                    LockedUnlockedSpinner();
                    spinnerInfoPanel.SetActive(true);
                    break;

                }
            case 4:
                {
                    spinnerPurchasePanel.SetActive(true);
                    // With more than 99 unlocked, the purchase panel opens on the epic tab,
                    // otherwise on the common tab.
                    if (PrefsManager.GetUnlockedSpinner() > 99)
                    {
                        commonEpicBool = true;
                    }
                    else
                    {
                        commonEpicBool = false;
                    }
                    break;

                }
            case 5:
                {
                    eventManagerPanel.SetActive(true);
                    break;

                }
            case 6:
                {
                    hourlyUpdatePanel.SetActive(true);
                    hourlyUpdateButton.SetActive(false);
                    // Resets the tick counter so the hourly button returns only after another 120
                    // ticks, and switches the counter display to gems.
                    HourlyUpdateCounter = 0;
                    AppController.coinAndGem = true;
                    break;
                }
        }
    }

    public void ClosePanel(GameObject parent)
    {
        AppController.isPanelActivated = false;
        backScreen.SetActive(false);
        parent.SetActive(false);
    }

    public void CloseUpdatePanel(GameObject parent)
    {
        AppController.isPanelActivated = false;
        spinnerTimer.gameObject.SetActive(false);
        CollectedGemsButton.SetActive(false);
        backScreen.SetActive(false);
        parent.SetActive(false);
        // Restores the round's start values, so the next bonus round counts clicks from zero and
        // runs for 10 seconds again.
        hourlyUpdateSpinnerTorque = 20;
        time = 10;

        // The cast drops any fraction; the value is zero if the round never reached its end.
        PrefsManager.SetTotalGems((int) collectedGems);
        collectedGems = 0;
        updateClick = false;
    }

    public void EventManagerStart()
    {
        eventManagerPanel.SetActive(false);
        eventManagerButton.SetActive(false);
        backScreen.SetActive(false);
        eventManagerTimeBar.SetActive(true);
        // The counter starts at 1, so after 59 more ticks it reaches 60 and the next tick shows
        // the event button.
        EventManagerCounter = 0;
        EventManagerCounter++;
        // A running event changes spawn offsets in SpinnerInGridManager and gem awards in
        // SpinnerController.
        AppController.isEventStarted = true;
        AppController.isPanelActivated = false;
    }

    public void stopAnimation(GameObject bar)
    {

        // Reads only the given bar, not this instance's fields; speed 0 freezes the bar, and
        // startAnimation runs it at half speed.
        bar.GetComponent<Animator>().speed = 0;

    }

    public void startAnimation(GameObject bar)
    {
        bar.GetComponent<Animator>().speed = .5f;

    }

    public void spinnerAnimationController()
    {
        ClickSound.Play();
        // Each SpinnerController applies this flag to its appear animation every frame.
        if (!AppController.AnimationBool)
        {
            AppController.AnimationBool = true;
        }
        else
        {
            AppController.AnimationBool = false;
        }
    }

    /// <summary>
    /// Each click adds one to the torque and spins with it; the first click (21) starts the timer.
    /// </summary>
    public void hourlyUpdateSpinnerRotation()
    {
        hourlyUpdateSpinnerTorque++;
        if (hourlyUpdateSpinnerTorque == 21)
        {
            updateClick = true;
        }

        spinner.GetComponent<Rigidbody2D>().AddTorque(hourlyUpdateSpinnerTorque);


    }

    void hourlyUpdateSpinnerRotationTimer()
    {
        spinnerTimer.gameObject.SetActive(true);

        // Counts down from 10 while time stays in range; the first frame below zero ends the
        // round, and clearing updateClick stops Update from calling this, so the end branch runs
        // once.
        if (time <= 10 && time >= 0)
        {
            updateTimer = true;
            time -= Time.deltaTime;
            spinnerTimer.text = time.ToString("F1");
        }
        else
        {
            spinnerTimer.text = "0";
            updateTimer = false;
            updateClick = false;
            // Gems equal the clicks in the round: the torque started at 20, so 35 gives 15 gems.
            collectedGems = hourlyUpdateSpinnerTorque - 20;
            spinnerTimer.gameObject.SetActive(false);
            CollectedGemsButton.SetActive(true);
           CollectedGemsButton.transform.GetChild(0).GetComponent<Text>().text = "You Collected " + (int)collectedGems + " Gems";
        }
    }

    public void CoinsAndGemsButton()
    {
        AppController.coinAndGem = !AppController.coinAndGem;
    }

    public void spinnerInfo(int id)
    {
        spinnerNamePanel.SetActive(true);
        string[] names = new string[] { "one", "two", "three", "four", "five", "six" };
        int[] coins = new int[] { 1, 3, 8, 19, 42, 89 };

        // id must be 0 to 5 to index both arrays; for example, id 3 shows the name four and 19
        // coins.
        spinnerName.text = names[id];
        spinnerCoin.text = coins[id].ToString();

        // Copies the sprite of the currently selected UI object, the clicked button, into the
        // panel's third child.
        GameObject obj = EventSystem.current.currentSelectedGameObject;
        spinnerNamePanel.transform.GetChild(2).GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
    }

    public void SpinnerPurchaseCommonEpicButton(int id)
    {
        ClickSound.Play();
        // Ids other than 0 and 1 leave the tab as it is.
        switch (id)
        {
            case 0:
                {
                    commonEpicBool = false;
                    break;
                }
            case 1:
                {
                    commonEpicBool = true;
                    break;
                }
        }
    }

    public void ResetGame()
    {
        ClickSound.Play();
        // Clears every PlayerPrefs value, then loads the scene at build index 2.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(2);
    }

    void CommonEpicPanelChecker()
    {
        if (!commonEpicBool)
        {
            commonPanel.SetActive(true);
            epicPanel.SetActive(false);

        }
        else
        {
            commonPanel.SetActive(false);
            epicPanel.SetActive(true);
        }
    }
    void spinnerAnimationBoolController()
    {
        if (!AppController.AnimationBool)
        {
            animationButton.transform.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            animationBtn.GetComponent<Image>().color = new Color(255,255,255,255);
        }
    }

    void CoinsAndGemsShow()
    {
        if (AppController.coinAndGem)
        {
            ScoreText.transform.parent.GetComponent<Image>().sprite = Germ;
            // Reads the totals straight from their PlayerPrefs keys; only the coin icon is resized
            // to its native size.
            ScoreText.text = PlayerPrefs.GetInt("TotalGems").ToString();
        }
        else
        {

            ScoreText.transform.parent.GetComponent<Image>().sprite = Coin;
            ScoreText.transform.parent.GetComponent<Image>().SetNativeSize();
            ScoreText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
    }

    void EventManager()
    {
        eventManagerButton.SetActive(true);
    }

    void HourlyUpdate()
    {
        hourlyUpdateButton.SetActive(true);
    }
    void TopTimeBarAnimationSpeed()
    {
        topTimeBar.GetComponent<Animator>().speed = timeBarTimer;

    }

    void EventTimeBarAnimationSpeed()
    {

        eventManagerTimeBar.GetComponent<Animator>().speed = 1 / AppController.eventSpeedTimer;

    }

    void EventTimeBarStopEnimation()
    {
        eventManagerTimeBar.GetComponent<Animator>().speed = eventBarTimer;
    }

    void EventChecker()
    {
        // Counts down by frame time and, on reaching zero, ticks and resets to one second, so a
        // tick happens about once a second whatever the frame rate.
        if (eventTimer <= 0)
        {
            StartCoroutine("EventButtonDelayCoroutine");
            eventTimer = 1;
        }
        else
        {
            eventTimer -= Time.deltaTime;
        }
    }
    void HourlyUpdateChecker()
    {

        if (eventTimerHourly <= 0)
        {
            StartCoroutine("HourlyUpdateDelayCoroutine");
            eventTimerHourly = 1;
        }
        else
        {
            eventTimerHourly -= Time.deltaTime;
        }

    }

    IEnumerator EventButtonDelayCoroutine()
    {
        // The counter check runs immediately when the coroutine starts, and the wait after it
        // delays nothing; once the counter reaches 60, every later tick shows the event button
        // again.
        if (EventManagerCounter < 60)
        {
            EventManagerCounter++;
        }
        else
        {
            this.EventManager();
        }
        yield return new WaitForSeconds(1);
    }

    IEnumerator HourlyUpdateDelayCoroutine()
    {
        // Same pattern as the event counter, with a limit of 120 ticks.
        if (HourlyUpdateCounter < 120)
        {
            HourlyUpdateCounter++;
        }
        else
        {
            HourlyUpdate();
        }
        yield return new WaitForSeconds(1);
    }
    public void SoundOnOff()
    {
        // Played before muting, so the click itself is still heard when sound is turned off.
        ClickSound.Play();

        if (soundFlag)
        {
            
            ClickSound.enabled = false;
            AppController.isMusic = false;
            NewPopupSound.enabled = false;
            GameplaySoundObj.Stop();
            soundFlag = false;
            SoundBtn.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            ClickSound.enabled = true;
            soundFlag = true;
            AppController.isMusic = true;
            NewPopupSound.enabled = true;
            SoundBtn.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            GameplaySoundObj.Play();
        }
        
    }


    /// <summary>
    /// Overlays a faded icon on common slots from the unlocked count up to 99, and on epic slots from
    /// the count past 99 up to 32 (all of them until 99 are unlocked).
    /// </summary>
    void LockedUnlockedSpinner()
    {
        int intUnlockedSpinner = PrefsManager.GetUnlockedSpinner();

        // Starts at the unlocked count, so with 40 unlocked, common slots 40 to 98 get overlays,
        // and none do once 99 or more are unlocked.
        for (int i = intUnlockedSpinner; i < 99; i++)
        {

            
            CreateObj(commonInfoPanel, i, CommonFadeSpinner);
        }

        if (intUnlockedSpinner >= 99)
        {
            // Example: with 105 unlocked, epic slots 0 to 5 stay clear and slots 6 to 32 get
            // overlays.
            for (int i = intUnlockedSpinner - 99; i < 33; i++)
            {

                CreateObj(epicInfoPanel, i, EpicFadeSpinner);



            }
        }
        else
        {
            for (int i = 0; i < 33; i++)
            {
                CreateObj(epicInfoPanel, i, EpicFadeSpinner);
            }
        }
    }

    void CreateObj(GameObject panel, int i, Sprite[] imgArray)
    {
        // localPosition is set before the overlay has a parent, so it takes the slot's world
        // position, and assigning parent afterwards keeps that world placement.
        GameObject obj = Instantiate(FadSpinerObj);
        obj.transform.localScale = new Vector3(.01f, .01f, .01f);
        obj.GetComponent<RectTransform>().localPosition = panel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform.position;

        obj.transform.parent = panel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform;

        // Also replaces the sprite of the slot's second child with FadeSprite.
        panel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform.GetChild(1).GetComponent<Image>().sprite = FadeSprite;
    }

    void AssignValuesOfSpinnerInInfo()
    {

    }


    public void EpicPanelOff()
    {
        ClickSound.Play();
        epicInfoPanel.SetActive(false);
        commonInfoPanel.SetActive(true);
    }

    public void EpicPanelOn()
    {
        ClickSound.Play();
        epicInfoPanel.SetActive(true);
        commonInfoPanel.SetActive(false);
    }

    public void spinnerInfoOpen()
    {
        LockedUnlockedSpinner();
        spinnerInfoPanel.SetActive(true);
        backScreen.SetActive(true);


    }

    public void spinnerInfoClose()
    {
        // Destroys the second child of each slot that LockedUnlockedSpinner covered, using the
        // same ranges computed from the current unlocked count.
        if (PrefsManager.GetUnlockedSpinner() >= 99)
        {
            for (int i = PrefsManager.GetUnlockedSpinner() - 99; i < 33; i++)
            {
                Destroy(epicInfoPanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform.GetChild(1).gameObject);
            }
        }
        else
        {
            for (int i = 0; i < 33; i++)
            {
                Destroy(epicInfoPanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform.GetChild(1).gameObject);
            }
        }
        for (int i = PrefsManager.GetUnlockedSpinner(); i < 99; i++)
        {
            Destroy(commonInfoPanel.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).transform.GetChild(1).gameObject);
        }
        spinnerInfoPanel.SetActive(false);
        backScreen.SetActive(false);
    }

    /// <summary>
    /// Returns to the main menu scene by name.
    /// </summary>
    public void gamePlayBack()
    {
        ClickSound.Play();
        SceneManager.LoadScene("1.MainMenu");
    }

    public static void newSpinnerOpen(GameObject newSpinner)
    {
        // Fills the shared panel: child 3 gets the spinner's sprite, child 5 its score and child 4
        // the sprite's name.
        newSpinnerPanel.transform.GetChild(3).GetComponent<Image>().sprite = newSpinner.GetComponent<Image>().sprite;
        newSpinnerPanel.transform.GetChild(5).GetComponent<Text>().text = newSpinner.GetComponent<SpinnerController>().spinnerScore.ToString();
        newSpinnerPanel.transform.GetChild(4).GetComponent<Text>().text = newSpinner.GetComponent<Image>().sprite.name;
        newSpinnerPanel.SetActive(true);
    }

    public void newSpinnerClose()
    {
        newSpinnerPanel.SetActive(false);
        
    }

    public void RestPanelOpen()
    {
        ClickSound.Play();
        RestPanel.SetActive(true);
    }

    public void RestPaneloff()
    {
        RestPanel.SetActive(false);
    }
    public void ClosePause()
    {
        ClickSound.Play();
        PausedPanel.SetActive(false);

    }

    public void CloseResume()
    {
        ClickSound.Play();
        ResumedPanel.SetActive(false);
        
    }
}
