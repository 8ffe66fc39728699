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
        Assert.Equal("130", CommonMethods.getFormattedUpgradePrice(130.4));
    }

    [Fact]
    public void LargeAmountsAreDividedAndTakeTheSuffixOfTheirPower()
    {
        Assert.Equal("1K", CommonMethods.getFormattedAmount(1000));
        Assert.Equal("1.5K", CommonMethods.getFormattedUpgradePrice(1500));
        Assert.Equal("2.25M", CommonMethods.getFormattedAmount(2250000));
        Assert.Equal("999.99B", CommonMethods.getFormattedAmount(999990000000));
        Assert.Equal("1000Sp", CommonMethods.getFormattedAmount(1e27));
    }

    [Fact]
    public void TheSuffixRowFollowsTheLanguage()
    {
        LanguageManager.currentLanguageNumber = 4;
        Assert.Equal("3Мил", CommonMethods.getFormattedAmount(3000000));
    }

    [Fact]
    public void ThePermanentMultiplierIsOneUntilOneIsStored()
    {
        Assert.Equal(1, CommonMethods.GetPermanentMultiplier());
        CommonMethods.SetPermanentMultiplier(5);
        Assert.Equal(5, CommonMethods.GetPermanentMultiplier());
    }

    [Fact]
    public void TheMiniGameFlagsReadWhatRollManagerStores()
    {
        Assert.False(CommonMethods.PlayerPrefsMiniGameSet());
        PlayerPrefs.SetInt(Constants.PLAYER_PREFS_SET_FOR_MiniGame, 1);
        Assert.True(CommonMethods.PlayerPrefsMiniGameSet());
        Assert.False(CommonMethods.ABTestModeMiniGame());
        PlayerPrefs.SetInt(Constants.AB_TEST_MODE_MiniGame, 1);
        Assert.True(CommonMethods.ABTestModeMiniGame());
    }
}
