/*
 * Checks that Converter.FormatPriceValue prints values below 1000 unchanged and larger ones with a
 * k or M suffix, keeping a decimal only when needed.
 */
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
}
