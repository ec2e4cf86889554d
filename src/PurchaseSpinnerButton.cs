/*
 * Drives one shop button that places a spinner of a given type and id into the first free grid
 * cell. Each frame, Update sets the label and interactability from three checks in order:
 * unlocked, a free cell, enough coins. A click only raises a flag, and the next Update that passes
 * all three checks performs the purchase. Buying deducts coins through PrefsManager, then raises
 * and saves this button's price. A cell counts as free when it has exactly one child.
 */
using UnityEngine;
using UnityEngine.UI;


public class PurchaseSpinnerButton : MonoBehaviour
{
    public int spinnerId;
    public SpinnerType spinnerType;
    public int spinnerprice;
    public AudioSource ClickSound;
    public Text purchaseButtonText;
    /// <summary>
    /// Set by a click and cleared right after the purchase runs.
    /// </summary>
    private bool spinnerPurchaseBool;
    private GameObject grid;
    /// <summary>
    /// Applied to the price after each purchase and truncated to int: 1000 becomes 1300, then 1690.
    /// </summary>
    private float SPINNER_PRICE_INCREMENT_RATION = 1.3f;
    /// <summary>
    /// Limits how many purchases raise the price; being a field initializer, it restarts at 600
    /// whenever the component is created.
    /// </summary>
    private int purchase_counter = 600;



    public enum SpinnerType
    {
        common,
        epic
    }
    void Start()
    {
        grid = GameObject.Find("Grid");
        // Loads the saved price, or the table default if none has been saved yet.
        spinnerprice = PrefsManager.GetSpinnerPurchasePrice(spinnerType, spinnerId);

    }

    // Update is called once per frame
    void Update()
    {

        // The order fixes the label: a locked spinner shows "Lock" even when the grid is full or
        // coins are short.
        if (isUnlocked())
        {

            if (isPlaceAvailabe())
            {
                if (isEnoughCoins())
                {
                    // The purchase can only happen here, after all three checks have passed in
                    // this frame.
                    if (spinnerPurchaseBool)
                    {
                        PurchaseSpinner(spinnerprice);
                        spinnerPurchaseBool = false;
                    }
                    UpdateButtonText(spinnerprice.ToString());
                    gameObject.GetComponent<Button>().interactable = true;
                }
                else
                {
                    UpdateButtonText(spinnerprice.ToString());
                    gameObject.GetComponent<Button>().interactable = false;
                }
            }
            else
            {
                UpdateButtonText("Full");
                gameObject.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            UpdateButtonText("Lock");
            gameObject.GetComponent<Button>().interactable = false;
        }

    }
    private void PurchaseSpinner(int SpinnerPrice)
    {
        for (int loop = 0; loop < grid.transform.childCount; loop++)
        {
            // A cell holding only its own first child is empty; the new spinner becomes child 1,
            // which ScoreCalculator reads when scoring.
            if (grid.transform.GetChild(loop).childCount == 1)
            {
                GameObject SpinnerObject = Instantiate(grid.GetComponent<SpinnerInGridManager>().spinners[spinnerId], grid.transform.GetChild(loop).transform.position, Quaternion.identity);
                SpinnerObject.transform.parent = grid.transform.GetChild(loop);
                SpinnerObject.transform.localScale = new Vector3(0.9f, 0.9f, 0f);
                SpinnerObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                // Deducts the price passed in, which is the price before the raise below.
                PrefsManager.SetBuySpinner(SpinnerPrice);
                if (purchase_counter > 0)
                {
                    // With a price of 2000, the next purchase costs (int)(2000 * 1.3) = 2600.
                    spinnerprice = (int)(spinnerprice * SPINNER_PRICE_INCREMENT_RATION);
                    PrefsManager.SetSpinnerPurchasePrice(spinnerType, spinnerId, spinnerprice);
                    purchase_counter--;
                }
                // Stops after the first free cell, so each click places at most one spinner.
                break;
            }
        }
    }

    private void UpdateButtonText(string buttonText)
    {
        purchaseButtonText.text = buttonText;
    }

    private void UpdatePurchaseBottonState()
    {
        spinnerPurchaseBool = true;
    }

    public bool isUnlocked()
    {
        // Unlocked means spinnerId < GetUnlockedSpinner(): with 3 unlocked, ids 0 to 2 pass and id
        // 3 shows "Lock".
        if (spinnerId > PrefsManager.GetUnlockedSpinner() - 1)
        {
            return false;
        }

        return true;
    }

    private bool isPlaceAvailabe()
    {
        for (int loop = 0; loop < grid.transform.childCount; loop++)
        {
            if (grid.transform.GetChild(loop).childCount == 1)
            {
                return true;
            }
        }
        return false;

    }

    private bool isEnoughCoins()
    {
        // Strictly greater, so coins exactly equal to the price are not enough.
        if (PrefsManager.GetTotalCoins() > spinnerprice)
            return true;
        return false;
    }

    /// <summary>
    /// Plays the click sound and leaves the buying to the next Update.
    /// </summary>
    public void spinnerPurchase()
    {
        ClickSound.Play();
        UpdatePurchaseBottonState();

    }



}
