using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PriceTests
{
    [Theory]
    [InlineData(999UL, "999")]
    [InlineData(1500UL, "1.5k")]
    [InlineData(25000UL, "25k")]
    [InlineData(250000UL, "250k")]
    [InlineData(2500000UL, "2.5M")]
    [InlineData(25000000UL, "25M")]
    [InlineData(250000000UL, "250M")]
    public void FormatPriceValueSteps(ulong price, string shown)
    {
        Assert.Equal(shown, new Converter().FormatPriceValue(price));
    }

    [Fact]
    public void PurchaseChargesTheTablePriceThenSavesItTimesOnePointThree()
    {
        Play.Fresh();
        PurchaseSpinnerButton button = null;
        Engine.AddScene("grid", () =>
        {
            GameObject spinner = Engine.Prefab(new GameObject("one"));
            spinner.AddComponent<SpinnerController>();
            spinner.AddComponent<Animator>();
            new GameObject("fx").transform.parent = spinner.transform;
            GameObject grid = new GameObject("Grid");
            grid.AddComponent<SpinnerInGridManager>().spinners = new[] { spinner };
            GameObject cell = new GameObject("0");
            cell.transform.parent = grid.transform;
            new GameObject("score").AddComponent<Text>().transform.parent = cell.transform;
            button = new GameObject("buy").AddComponent<PurchaseSpinnerButton>();
            button.gameObject.AddComponent<Button>();
            button.ClickSound = button.gameObject.AddComponent<AudioSource>();
            button.purchaseButtonText = button.gameObject.AddComponent<Text>();
        });
        Engine.Start();
        PlayerPrefs.SetInt("UnlockedSpinner", 1);
        PlayerPrefs.SetInt("TotalCoins", 5000);
        Play.Wait(0.5f);
        Assert.Equal("1000", button.purchaseButtonText.text);
        button.spinnerPurchase();
        Play.Wait(0.5f);
        Assert.Equal(4000, PrefsManager.GetTotalCoins());
        Assert.Equal(1300, PrefsManager.GetSpinnerPurchasePrice(PurchaseSpinnerButton.SpinnerType.common, 0));
        Assert.Equal(2, GameObject.Find("0").transform.childCount);
        Assert.Equal("Full", button.purchaseButtonText.text);
    }
}
