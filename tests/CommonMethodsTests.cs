/*
 * Checks money formatting with no game objects. Below 1000 an amount keeps at most two decimals.
 * From 1000 up it is divided down and takes the suffix of its power of a thousand, and the suffix
 * row follows LanguageManager.currentLanguageNumber.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules that need no game objects: money formatting and the stored flags.</summary>
public class CommonMethodsTests : GameTest
{
    [Fact]
    public void AmountsBelowAThousandKeepAtMostTwoDecimals()
    {
        Assert.Equal("999", CommonMethods.getFormattedAmount(999));
        Assert.Equal("12.35", CommonMethods.getFormattedAmount(12.345678));
        // The upgrade price drops the decimals below a thousand: 130.4 gives "130", while the
        // amount format would keep up to two decimals.
        Assert.Equal("130", CommonMethods.getFormattedUpgradePrice(130.4));
    }

    [Fact]
    public void LargeAmountsAreDividedAndTakeTheSuffixOfTheirPower()
    {
        Assert.Equal("1K", CommonMethods.getFormattedAmount(1000));
        Assert.Equal("1.5K", CommonMethods.getFormattedUpgradePrice(1500));
        Assert.Equal("2.25M", CommonMethods.getFormattedAmount(2250000));
        Assert.Equal("999.99B", CommonMethods.getFormattedAmount(999990000000));
        // 1e27 stays at 1000 with the Sp suffix rather than moving on to a further suffix.
        Assert.Equal("1000Sp", CommonMethods.getFormattedAmount(1e27));
    }

    [Fact]
    public void TheSuffixRowFollowsTheLanguage()
    {
        LanguageManager.currentLanguageNumber = 4;
        Assert.Equal("3Мил", CommonMethods.getFormattedAmount(3000000));
    }
}
