/*
 * Handles one spinner on the grid: the player drags it with the mouse, and on drop it merges with
 * an overlapping spinner of the same id, swaps slots with a different one, or snaps back to the
 * centre of its slot. OnTriggerStay2D sets the spinnerMatched and SwapFlag state and remembers the
 * other object, Drop reads that state, and OnTriggerExit2D clears it, so the outcome depends on
 * what was overlapping at the last physics step. A merge spawns the newSpinner prefab in the
 * partner's slot and saves its id and unlock progress through PrefsManager. It also awards gems
 * during events, restarts the grid manager's spawn timer and destroys both original spinners.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinnerController : MonoBehaviour
{

    static bool dragService = true;
    public GameObject newSpinner;
    public GameObject Grid;
    /// <summary>
    /// Two spinners merge only when their spinnerId values are equal.
    /// </summary>
    public int spinnerId;
    /// <summary>
    /// Object last overlapped; it is cleared when its id differs, so during a merge it is the
    /// equal-id partner that receives the new spinner and is destroyed.
    /// </summary>
    GameObject otherSpinner;
    bool isDragServiceON;
    /// <summary>
    /// Shown in the slot's text every frame and on the new-spinner panel when this spinner is first
    /// unlocked.
    /// </summary>
    public int spinnerScore;
    /// <summary>
    /// Text of the slot holding this spinner, which is the slot's first child; the spinner itself
    /// sits after it.
    /// </summary>
    public Text spinnerScoreText;
    bool checkClicked1=false;
    
    bool spinnerMatched;
    bool SwapFlag;
    public AudioClip MergSound;
    public AudioClip NewSpinnerSound;

    /// <summary>
    /// Particle prefab taken from the grid manager in Start.
    /// </summary>
    GameObject fidgetDestoruParticals;

    /// <summary>
    /// Set in OnTriggerStay2D when the overlapping spinner has a different id; SwapObjects uses
    /// them to exchange slots and then clears them.
    /// </summary>
    GameObject coliededObject;
    GameObject draggedObj;
    GameObject draggedObjParent;


    private void Awake()
    {

    }

    public void setScroreText(GameObject obj)
    {
        spinnerScoreText = obj.GetComponent<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Overrides any value passed to setScroreText with the same lookup: the parent slot's
        // first child.
        spinnerScoreText = gameObject.transform.parent.GetChild(0).gameObject.GetComponent<Text>();
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Grid = GameObject.Find("Grid");
        // Needs an active object named Grid carrying a SpinnerInGridManager, otherwise this line
        // throws.
        fidgetDestoruParticals = Grid.GetComponent<SpinnerInGridManager>().fidgetMargerPArticals;
    }
    private void Update()
    {

        if (spinnerScoreText != null)
        {
            spinnerScoreText = gameObject.transform.parent.transform.GetChild(0).gameObject.GetComponent<Text>();
        }

        // Follows the global animation toggle and rewrites the score text each frame, so changes
        // to spinnerScore show at once.
        animationController();
        spinnerScoreText.text = spinnerScore.ToString();
        
        

    }

    public void Drag()
    {
        spinnerScoreText.gameObject.SetActive(false);
        // Puts the spinner under the cursor, converted to world space 10 units in front of the
        // main camera, with its score text hidden while dragging.
        gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

        int currentMouseOverPoint;
        int.TryParse(transform.parent.gameObject.name, out currentMouseOverPoint);
    }

    public void Drop()
    {
        // A merge takes priority over a swap when both flags are set; with neither, the spinner
        // returns to the centre of its slot, because localPosition is relative to that slot.
        if (spinnerMatched)
        {
            spinnersAreMatched();

        }
        else if (SwapFlag) {
            SwapObjects();

        } else {

           transform.localPosition = new Vector3(0,0,0);
        }

        int spinnerDropListPlace;
        int.TryParse(transform.parent.gameObject.name, out spinnerDropListPlace);

    }

    private void SwapObjects()
    {
        if (coliededObject.transform.parent.transform != null)
        {
            // Example: dragging from slot A onto a spinner in slot B parents the dragged spinner
            // to B and the other spinner to A, then centres both.
            draggedObj.transform.parent = coliededObject.transform.parent.transform;
            transform.localPosition = new Vector3(0, 0, 0);
            coliededObject.transform.parent = draggedObjParent.transform;
            coliededObject.transform.localPosition = new Vector3(0, 0, 0);

            coliededObject = null;
            draggedObj = null;
            otherSpinner = null;
            draggedObjParent = null;
        }
    }

    /// <summary>
    /// Runs every physics step while the colliders overlap, so the flags follow the current
    /// partner; an overlap with a non-spinner only updates otherSpinner.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        otherSpinner = other.gameObject;
        if (other.gameObject.GetComponent<SpinnerController>() != null)
        {
            if (gameObject.GetComponent<SpinnerController>().spinnerId == other.gameObject.GetComponent<SpinnerController>().spinnerId)
            {
                // Hides the slot's score text while a merge is pending.
                gameObject.transform.parent.GetChild(0).gameObject.SetActive(false);
                spinnerMatched = true;
            }
            else
            {
                spinnerMatched = false;
                coliededObject = other.gameObject;
                draggedObj = gameObject;
                draggedObjParent = transform.parent.gameObject;
                SwapFlag = true;
                otherSpinner = null;

            }
        }
    }



    /// <summary>
    /// Leaving any overlap cancels both a pending merge and a pending swap.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        spinnerMatched = false;
        SwapFlag = false;
    }

    void spinnersAreMatched()
    {


        if (spinnerMatched)
        {


            // The flag is cleared first, so a repeated call before destruction cannot merge twice.
            spinnerMatched = false;
            isDragServiceON = false;
            GameObject spinner;

            spinner = Instantiate(newSpinner);


            // The new spinner goes into the partner's slot, scaled to 0.9 like spawned spinners.
            spinner.transform.parent = otherSpinner.transform.parent.transform;
            spinner.transform.localScale = new Vector3(.9f, .9f, 0);
            spinner.transform.localPosition = new Vector3(0, 0, 0);

            // Unlock progress only rises: an id above the stored highest is saved and announced on
            // the shared new-spinner panel.
            if (spinner.GetComponent<SpinnerController>().spinnerId > PrefsManager.GetUnlockedSpinner())
            {
                PrefsManager.SetUnlockedSpinner(spinner.GetComponent<SpinnerController>().spinnerId);
                UiManager.newSpinnerOpen(spinner);
            }
            gameObject.GetComponent<Animator>().SetBool("Merg", true);
            otherSpinner.gameObject.GetComponent<Animator>().SetBool("Merg", true);
            GemCalculatorFun();
            // Switches the score display back to coins.
            AppController.coinAndGem = false;
            int spinnerPosition = spinner.transform.parent.gameObject.transform.GetSiblingIndex();
            // Saves the new id under the slot's sibling index so FillScreenWithSpinner can rebuild
            // the grid, and status 1 tells it that a saved layout exists.
            PrefsManager.SetPreviousSpinnerId(spinnerPosition, spinner.GetComponent<SpinnerController>().spinnerId);
            PrefsManager.SetNewGameStatus(1);
            // A merge frees a slot, so this lets the grid manager's Update restart the spawn loop
            // and also starts it directly.
            SpinnerInGridManager.generateNewStatus=true;
            spinner.transform.parent.parent.GetComponent<SpinnerInGridManager>().SpinnerTimeChecker();
            SpinnerDestory();
               
        }
    }

    void SpinnerDestory()
    {

        // Destroy takes effect at the end of the frame, so both objects still exist for the calls
        // made before it.
        Destroy(gameObject);
        Destroy(otherSpinner);
    }

    void animationController()
    {
        if (AppController.AnimationBool)
        {
            gameObject.GetComponent<Animator>().SetBool("appear", true);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("appear", false);
        }
    }

    void GemCalculatorFun()
    {
        // During an event, event numbers 9 to 13 pass 1 to 5 (the number minus 8, so 11 gives 3)
        // to SetTotalGems, and other numbers pass nothing; outside an event, 0 is passed.
        if (AppController.isEventStarted)
        {
            switch (EventManager.randomEventNumber)
            {
                case 9:
                    {
                        PrefsManager.SetTotalGems(1);
                        break;
                    }
                case 10:
                    {
                        PrefsManager.SetTotalGems(2);
                        break;
                    }
                case 11:
                    {
                        PrefsManager.SetTotalGems(3);
                        break;
                    }
                case 12:
                    {
                        PrefsManager.SetTotalGems(4);
                        break;
                    }
                case 13:
                    {
                        PrefsManager.SetTotalGems(5);
                        break;
                    }
            }
        }
        else
        {
            PrefsManager.SetTotalGems(0);
        }
    }

    void SpawingFidgetMargerParticals(GameObject obj)
    {
        // Creates a particle burst textured with the given object's sprite at its position and
        // removes it after two seconds.
        GameObject particals = Instantiate(fidgetDestoruParticals);
        Texture texture = obj.GetComponent<Image>().sprite.texture;
        particals.GetComponent<Renderer>().material.mainTexture = texture;
        particals.transform.position = obj.transform.position;
        Destroy(particals, 2f);
    }
}
