/*
 * Keeps the grid's slots stocked with spinners: each slot holds its score text first and, when
 * occupied, a spinner after it, so a slot with one child counts as empty. On start it rebuilds a
 * saved layout from PrefsManager if one exists, then a two-second coroutine loop places one
 * spinner in the first empty slot per cycle. The static flags are shared with other scripts: the
 * pause button toggles generateSpinner, which blocks spawning, and generateNewStatus is cleared
 * when no slot is free and set again after a merge, letting Update restart the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SpinnerInGridManager : MonoBehaviour
{
    public GameObject grid;
    public GameObject[] spinners;
    public GameObject scoreText;
    /// <summary>
    /// Id for the next timed spawn: each spawn computes it and the following spawn uses it,
    /// starting from 0.
    /// </summary>
    int spinnerToInstenciate;
    UiManager uiManager;
    public static bool generateNewStatus = true;
    public static bool generateSpinner = true;
    /// <summary>
    /// Its animation runs while any slot is free and stops when the grid is full.
    /// </summary>
    GameObject bar;

    public GameObject fidgetMargerPArticals;

    /// <summary>
    /// Result of the last free-slot scan, kept as it was when the grid has no children to scan.
    /// </summary>
    bool status=true;
    // True while a spawn is waiting, so only one spawn loop runs at a time.
    bool spawnWaiting;

    // Start is called before the first frame update
    void Start()
    {
        bar = GameObject.Find("TopTimeBar");
        uiManager = new UiManager();
        grid = GameObject.Find("Grid");
        InvokeRepeating("InstanciateSpinner", 1, 1);
        FillScreenWithSpinner();
     

    }

    // Update is called once per frame
    void Update()
    {
        if (generateNewStatus && generateSpinner)
        {
            SpinnerTimeChecker();
        }
    }

    void FillScreenWithSpinner()
    {
        // Status 1 is saved after a merge, so the grid is rebuilt only once a merge has happened.
        if (PrefsManager.GetNewGameStatus() == 1)
        {
            GameObject oldSpinner = null;
            GameObject restoredSpinner = null;

            for (int i = 0; i < grid.transform.childCount; i++)
            {
                // Removes whatever sits after the slot's text before the saved spinner is placed.
                Destroy(grid.transform.GetChild(i).transform.GetChild(1).gameObject);

                for (int j = 0; j < spinners.Length; j++)
                {
                    int spinnerId = PrefsManager.GetPrevoiusSpinnerId(i);
                   
                    // If no prefab matches the saved id, the prefab found for the previous slot is
                    // used again.
                    if (spinnerId == spinners[j].GetComponent<SpinnerController>().spinnerId)
                    {
                        oldSpinner = spinners[j];
                        break;
                    }
                }
                restoredSpinner = Instantiate(oldSpinner, Vector3.zero, Quaternion.identity);
                restoredSpinner.transform.parent = grid.transform.GetChild(i).transform;
                restoredSpinner.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
                // The slot's text is passed right away, because the new spinner's Start has not
                // run yet.
                restoredSpinner.GetComponent<SpinnerController>().setScroreText(grid.transform.GetChild(i).transform.GetChild(0).gameObject);
            }

            // Re-centres the spinner in the slot at index 23 a tenth of a second later.
            Invoke("FixingLastSpinnerPoistion",.1f);
            
            
        }
    }

    void FixingLastSpinnerPoistion()
    {
        grid.transform.GetChild(23).transform.GetChild(1).GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
    }
    bool isSpaceAvaible()
    {
        
        // Stops at the first empty slot, so the bar animates while any slot is free; if every slot
        // is full, the bar stops and false is returned.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).childCount == 1)
            {
                uiManager.startAnimation(bar);
                status = true;
                break;
            }else
            {
                uiManager.stopAnimation(bar);
                status = false;
            }
        }
        return status;
    }


    public void InstanciateSpinner(int spinnerID)
    {

        // When the grid is full or spawning is paused, generateNewStatus is cleared, so Update
        // stops restarting the loop until a merge sets it again.
        if (isSpaceAvaible() && generateSpinner)
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                if (transform.GetChild(i).childCount == 1)
                {
                    // Event numbers 5 to 8 add 1 to 4 to the saved base id, and other event
                    // numbers keep the previous value; the result is only stored for the next
                    // timed spawn, while this call places spinners[spinnerID].
                    if (AppController.isEventStarted)
                    {
                        switch (EventManager.randomEventNumber)
                        {
                            case 5:
                                {
                                    spinnerToInstenciate = PrefsManager.GetSpinnerToInst()+1;
                                    break;
                                }
                            case 6:
                                {
                                    spinnerToInstenciate = PrefsManager.GetSpinnerToInst()+ 2;
                                    break;
                                }
                            case 7:
                                {
                                    spinnerToInstenciate = PrefsManager.GetSpinnerToInst()+3;
                                    break;
                                }
                            case 8:
                                {
                                    spinnerToInstenciate = PrefsManager.GetSpinnerToInst()+ 4;
                                    break;
                                }
                        }

                    }
                    else
                    {
                        spinnerToInstenciate = PrefsManager.GetSpinnerToInst();

                    }
                    GameObject spinner;
                    spinner = Instantiate(spinners[spinnerID], grid.transform.GetChild(i).transform.position, Quaternion.identity);
                    spinner.transform.parent = grid.transform.GetChild(i);
                    // Scaled to 0.9 and centred in the slot, matching merged spinners.
                    spinner.transform.localScale = new Vector3(0.9f, 0.9f, 0f);
                    spinner.transform.localPosition = new Vector3(0, 0, 0);
                   
                    break;

                }

            }
        }else
        {
            generateNewStatus = false;
        }

    }

    public void spinnerPurchase(int id)
    {
        // Places the bought spinner at once, under the same free-slot and pause checks as timed
        // spawns.
        InstanciateSpinner(id);
    }

    /// <summary>
    /// Starts the self-repeating coroutine unless a spawn is already waiting, so repeated calls
    /// keep one loop.
    /// </summary>
    public void SpinnerTimeChecker()
    {
        if (!spawnWaiting)
        {
            spawnWaiting = true;
            StartCoroutine("SpinnerDelayCoroutine");
        }
    }

    IEnumerator SpinnerDelayCoroutine()
    {
        yield return new WaitForSeconds(2);
        // The flag is cleared before spawning so the SpinnerTimeChecker call below can queue the
        // next cycle, giving one spawn attempt about every two seconds.
        spawnWaiting = false;
        InstanciateSpinner(spinnerToInstenciate);
        SpinnerTimeChecker();
    }
}
