/*
 * Wraps PlayerPrefs in static accessors for the game's saved state: coin, gem and spawn counters,
 * the unlocked count, a new-game flag, the hour, minute and second of leaving, and per-spinner
 * prices and ids. Setters for coins, gems and the spawn count add to the stored value instead of
 * replacing it, and SetBuySpinner subtracts from coins; the other setters overwrite. A purchase
 * price comes from a built-in table until one has been saved for that spinner type and id. Keys
 * never written read back as 0, as PlayerPrefs.GetInt returns its default.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour
{
    /// <summary>
    /// Keys for the fixed entries; the per-spinner price and id entries build their keys from ids
    /// at call time instead.
    /// </summary>
    const string TotalCoinsKey = "TotalCoins", TotalGemsKey = "TotalGems", SpinnerToInstKey = "SpinnerToInst", UnlockedSpinnerKey = "UnlockedSpinner", newGameStatus = "newGameStatus", hourKey = "Hour", minKey = "Min", secKey = "Sec";

    /// <summary>
    /// Hour, minute and second are stored as three separate ints; ScoreCalculator writes them on
    /// leaving and subtracts them from the current time to get the seconds spent away.
    /// </summary>
    public static void SetSec(int time)
    {
        PlayerPrefs.SetInt(secKey,time);
    }

    public static int GetSec()
    {
        return PlayerPrefs.GetInt(secKey);
    }

    public static void SetMin(int time)
    {
        PlayerPrefs.SetInt(minKey, time);
    }

    public static int GetMin()
    {
        return PlayerPrefs.GetInt(minKey);
    }

    public static void SetHour(int time)
    {
        PlayerPrefs.SetInt(hourKey,time);
    }

    public static int GetHour()
    {
        return PlayerPrefs.GetInt(hourKey);
    }

    public static void SetNewGameStatus(int status)
    {
        PlayerPrefs.SetInt(newGameStatus, status);
    }
    public static int GetNewGameStatus()
    {
        return PlayerPrefs.GetInt(newGameStatus);
    }

    /// <summary>
    /// The key is "SpinnerId" + id + "Price", so it never collides with the slot keys of
    /// SetPreviousSpinnerId, which end in the bare number.
    /// </summary>
    public static void SetPreviousSpinnerPrice(int SpinnerId, int price)
    {
        PlayerPrefs.SetInt("SpinnerId" + SpinnerId + "Price",price);
    }

    public static int GetPrevoiusSpinnerPrice(int SpinnerId)
    {
        return PlayerPrefs.GetInt("SpinnerId"+SpinnerId+"Price");
    }

    public static void SetPreviousSpinnerId(int SpaceId, int SpinnerId)
    {
        PlayerPrefs.SetInt("SpinnerId"+SpaceId,SpinnerId);
    }

    public static int GetPrevoiusSpinnerId(int SpaceId)
    {
        return PlayerPrefs.GetInt("SpinnerId"+SpaceId);
    }

    /// <summary>
    /// Adds rather than sets: with 200 saved, SetTotalCoins(50) leaves 250, and a negative argument
    /// lowers the total.
    /// </summary>
    public static void SetTotalCoins(int score)
    {
        PlayerPrefs.SetInt(TotalCoinsKey, GetTotalCoins() + score);
    }

    public static int GetTotalCoins()
    {
        return PlayerPrefs.GetInt(TotalCoinsKey);
    }

    public static void SetTotalGems(int score)
    {
        PlayerPrefs.SetInt(TotalGemsKey, GetTotalGems() + score);
    }

    public static int GetTotalGems()
    {
        return PlayerPrefs.GetInt(TotalGemsKey);
    }
    
    /// <summary>
    /// Also cumulative, like the coin and gem setters.
    /// </summary>
    public static void SetSpinnerToInst(int number)
    {
        PlayerPrefs.SetInt(SpinnerToInstKey, GetSpinnerToInst() + number);
    }

    public static int GetSpinnerToInst()
    {
        return PlayerPrefs.GetInt(SpinnerToInstKey);
    }

    /// <summary>
    /// Overwrites the count; PurchaseSpinnerButton treats every spinner id below this count as
    /// unlocked.
    /// </summary>
    public static void SetUnlockedSpinner(int number)
    {
        PlayerPrefs.SetInt(UnlockedSpinnerKey, number);
    }

    public static int GetUnlockedSpinner()
    {
        return PlayerPrefs.GetInt(UnlockedSpinnerKey);
    }

    /// <summary>
    /// Subtracts with no lower bound here; PurchaseSpinnerButton only calls this after checking
    /// that the coins exceed the price.
    /// </summary>
    public static void SetBuySpinner(int score)
    {
        PlayerPrefs.SetInt(TotalCoinsKey, GetTotalCoins() - score);
    }

    /// <summary>
    /// Default common price, indexed by spinner id: id 0 costs 1000 and each later id costs 500
    /// more.
    /// </summary>
    private static int[] spinnerCommon_Prices = new int[]
    {
        1000, 1500, 2000, 2500, 3000,3500, 4000, 4500, 5000, 5500,6000,6500,7000,7500,8000,8500,9000,9500,10000,10500,11000,11500,12000,12500,13000,13500,14000,14500,15000,15500,16000,16500,17000,17500,18000,18500,19000,19500,20000,20500,21000,21500,22000,22500,23000,23500,24000,24500,25000,25500,26000,26500,27000,27500,28000,28500,29000,29500,30000,30500,31000,31500,32000,32500,33000,33500,34000,34500,35000,35500,36000,36500,37000,37500,38000,38500,39000,39500,40000,40500,41000,41500,42000,42500,43000,43500,44000,44500,45000,45500,46000,46500,47000,47500,48000,48500,49000,49500,50000,50500,51000,51500,52000,52500,53000,53500,54000,54500,55000,55500,56000,56500,57000,57500,58000,58500,59000,59500,60000,60500,61000,61500,62000,62500,63000,63500,64000,64500,65000,65500,66000,66500,67000,67500
    };

    /// <summary>
    /// Default epic prices, so only epic ids 0 to 5 have a table entry.
    /// </summary>
    private static int[] spinnerEpic_Prices = new int[]
    {
        10,20,30,40,50,60
    };

    public static void SetSpinnerPurchasePrice(PurchaseSpinnerButton.SpinnerType spinnerType, int SpinnerId, int Price)
    {
        // Key form is "PURCHASE_PRICE_" + type name + "_" + id, for example
        // PURCHASE_PRICE_common_4.
        PlayerPrefs.SetInt("PURCHASE_PRICE_" +spinnerType.ToString()+"_" + SpinnerId,Price);
    }

    public static int GetSpinnerPurchasePrice(PurchaseSpinnerButton.SpinnerType spinnerType, int SpinnerId)
    {
        // Stays -1 only if the type matches neither case below.
        int spinnerPrice = -1;
        // A saved price always wins over the table, so raises made by purchases persist across
        // restarts.
        if (PlayerPrefs.HasKey("PURCHASE_PRICE_" +spinnerType.ToString()+"_" + SpinnerId))
        {
            spinnerPrice = PlayerPrefs.GetInt("PURCHASE_PRICE_" +spinnerType.ToString()+"_" + SpinnerId);
        }
        else
        {
            // An id past the end of the chosen table throws IndexOutOfRangeException instead of
            // returning -1.
            switch (spinnerType)
            {
                case PurchaseSpinnerButton.SpinnerType.common:
                    spinnerPrice = spinnerCommon_Prices[SpinnerId];
                    break;
                case PurchaseSpinnerButton.SpinnerType.epic:
                    spinnerPrice = spinnerEpic_Prices[SpinnerId];
                    break;
            }

        }
        return spinnerPrice;
    }
}
