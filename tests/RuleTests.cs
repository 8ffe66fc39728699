/*
 * Tests the scoring and shop rules by driving a launched game scene and reading its money,
 * counters, texts and saved PlayerPrefs keys. Drop poses the sword in hand at a chosen angle and
 * lets gravity land it, so each fact can chain several landings and check how earnings and streaks
 * build up. Purchases and switches go through Run, which clicks or toggles named UI objects.
 * Earlier steps in a test leave state that later steps rely on.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the stick and perfect windows, rewards, unlock thresholds,
/// prices and their refusals, earnings on returning to a world, multiplier stacking, the
/// interstitial slider and the auto-flip switch.</summary>
public class RuleTests : GameTest
{
    /// <summary>Lets the sword in hand fall onto the wood from above at a fixed angle, as a throw
    /// in progress (past its first 0.2 s) would.</summary>
    void Drop(float angle)
    {
        Player sword = Sword();
        Gm.isTurnOn = true;
        Gm.checkPlayerCollision = true;
        // Resetting the wood's collision count lets each drop register a fresh landing, even after
        // an earlier drop in the same test.
        Gm.woodCollider.CollisionCount = 0;
        sword.transform.eulerAngles = new Vector3(0, 0, angle);
        sword.transform.position = new Vector3(0, -0.3f, 0);
        Rigidbody2D body = sword.GetComponent<Rigidbody2D>();
        body.gravityScale = 1;
        body.constraints = RigidbodyConstraints2D.None;
        // The 1.5 s wait gives the sword time to land and the reward to be paid before the caller
        // reads any state.
        Game.Run("wait 1.5");
    }

    [Fact]
    public void OnlyTheStickWindowPaysAndOnlyThePerfectWindowPaysDouble()
    {
        Launch();
        (float angle, double pay, int perfects, int fails)[] cases =
        {
            (226, 20, 1, 0), (215, 10, 0, 0), (195, 10, 0, 0), (188, 0, 0, 1), (262, 0, 0, 2),
        };
        // Cases run in order and share state: a miss clears the perfect streak, and the second
        // miss raises the fail streak to 2.
        foreach (var c in cases)
        {
            double before = Gm.Money;
            Drop(c.angle);
            Assert.Equal(c.pay, Gm.Money - before);
            Assert.Equal(c.perfects, Gm.perfectFlipInARow);
            Assert.Equal(c.fails, Gm.failedFlipInARow);
        }
        Gm.alwaysPerfect = true;
        Drop(200);
        // The earlier cases paid 20 + 10 + 10 = 40, so this checks that 200, which pays 10 on its
        // own, pays 20 while alwaysPerfect is set.
        Assert.Equal(20, Gm.Money - 40);
        Assert.Equal(1, Gm.perfectFlipInARow);
    }

    [Fact]
    public void TheRewardGrowsWithLevelPermanentMultiplierAndDoubling()
    {
        CommonMethods.SetPermanentMultiplier(2);
        Launch();
        PlayerPrefs.SetInt("HUNT" + Constants.SWORD_LEVEL, 3);
        Gm.everyThingDouble = true;
        Drop(226);
        Assert.Equal(160, Gm.Money);
        // The text shows 80 before doubling, which the 160 balance confirms.
        Assert.Equal("80 x 2", Text("RewardedAmountText"));
        Assert.Equal(Color.red, Gm.uiManager.RewardedAmountText.color);
    }

    [Fact]
    public void ItemsUnlockAtTheirCountStreakSpendingAndPurchaseThresholds()
    {
        PlayerPrefs.SetInt(Constants.PERFECT_FLIP_COUNT, 9);
        Launch();
        // This one perfect drop raises the saved count from 9 to 10 and the streak from 2 to 3.
        Gm.perfectFlipInARow = 2;
        Drop(226);
        Assert.Equal(1, Pref("GOLD" + Constants.GROUND + Constants.IS_PURCHASED));
        Assert.Equal(1, Pref("TIMES SQUARE" + Constants.IS_PURCHASED));
        Assert.Equal(0, Pref("FLAGS" + Constants.IS_PURCHASED));

        PlayerPrefs.SetInt(Constants.PERFECT_FLIP_COUNT, 199);
        Drop(226);
        Assert.Equal(1, Pref("FLAGS" + Constants.IS_PURCHASED));

        // The first miss makes the fail streak 19 and unlocks nothing; the second makes it 20 and
        // unlocks DESERT.
        Gm.failedFlipInARow = 18;
        Drop(262);
        Assert.Equal(0, Pref("DESERT" + Constants.IS_PURCHASED));
        Drop(262);
        Assert.Equal(1, Pref("DESERT" + Constants.IS_PURCHASED));

        // Recorded spending starts just below a large total, so the purchase made with 200 cash
        // pushes it over and unlocks two items.
        PlayerPrefs.SetString(Constants.KNIFE_MONEY_SPENT, "999999900");
        SetCash(200);
        Run("click BuyButton7");
        Assert.Equal(1, Pref("SUSHI BAR" + Constants.IS_PURCHASED));
        Assert.Equal(1, Pref("ICE CREAMS" + Constants.IS_PURCHASED));
    }

    [Fact]
    public void BuyingTakesTheExactPriceWhileUpgradesAndAutoFlipsNeedMore()
    {
        Launch();
        SetCash(20);
        Run("click BuyButton1");
        Assert.Equal(0, Gm.Money);
        Assert.Equal(1, Pref("ICE SABER" + Constants.IS_PURCHASED));

        // The first upgrade costs the base cost times 1.3.
        Gm.Money = Gm.shopManager.SwordUpgradeCost[1] * Mathf.Pow(1.3f, 1);
        Run("click BuyButton1");
        Assert.Equal(1, Pref("ICE SABER" + Constants.SWORD_LEVEL));
        SetCash(27);
        Run("click BuyButton1");
        Assert.Equal(2, Pref("ICE SABER" + Constants.SWORD_LEVEL));
        // With 27 cash, 1 is left after the second upgrade, so that step cost 26.
        Assert.Equal(1, Gm.Money, 3);

        SetCash(1000);
        Run("click AutoFlipButton2");
        // AutoFlipButton2 takes nothing here, even though 1000 cash is available.
        Assert.Equal(1000, Gm.Money);
        SetCash(100);
        Run("click AutoFlipButton1");
        Assert.Equal(0, Pref("ICE SABER" + Constants.IS_AUTO_FLIP));
        // Exactly 100 was refused, yet 101 buys and leaves 1, so the price is 100 but the balance
        // must be larger.
        SetCash(101);
        Run("click AutoFlipButton1");
        Assert.Equal(1, Pref("ICE SABER" + Constants.IS_AUTO_FLIP));
        Assert.Equal(1, Gm.Money);
        Assert.Equal("Knife 1(Clone)", Flippers()[0].name);
        // The auto flipper takes the place of the sword in hand, so no Player remains.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Player>());
    }

    [Fact]
    public void TheAutoFlipSwitchRemovesAndBringsBackTheFlipper()
    {
        Own("ICE SABER");
        PlayerPrefs.SetInt("ICE SABER" + Constants.IS_AUTO_FLIP, 1);
        Launch();
        Assert.Single(Flippers());
        Run("toggle AutoFlipToggle1 off");
        Assert.Empty(Flippers());
        Assert.Equal(0, Pref("ICE SABER" + Constants.IS_AUTO_FLIP_ON));
        Run("toggle AutoFlipToggle1 on");
        Assert.Single(Flippers());
    }

    [Fact]
    public void ReturningToAWorldPaysWhatItsFlippersEarnedWhileAway()
    {
        Own("ICE CREAMS");
        Own("ICE SABER");
        PlayerPrefs.SetInt("ICE SABER" + Constants.IS_AUTO_FLIP, 1);
        Launch();
        SetCash(50);
        Run("click WorldButton", "click WorldTile2");
        // The balance shown in world 2 is 0, so each world keeps its own money.
        Assert.Equal("0", Text("MoneyText"));
        PlayerPrefs.SetString(Constants.QUIT_TIME + "_KNIVES", DateTime.Now.AddSeconds(-100).ToString());
        Run("click WorldButton", "click WorldTile0");
        // The quit time is set 100 s in the past, so returning pays 400 on top of the 50 held.
        Assert.Equal("450", Text("MoneyText"));
        Assert.Equal("400", Text("TimeWarpAmountText"));
    }

    [Fact]
    public void MultipliersStackAndNeedEnoughDiamonds()
    {
        Launch();
        Gm.OnPurchaseComplete("60_diamonds");
        Run("click ShopTab", "click MultiplierButton1");
        Assert.Contains("Not Enough Diamonds", Output);
        Assert.Equal(1, CommonMethods.GetPermanentMultiplier());
        Run("click MultiplierButton0");
        Gm.OnPurchaseComplete("150_diamonds");
        // 60 + 150 = 210 diamonds were bought, and 15 remain after both multipliers.
        Run("click MultiplierButton1");
        Assert.Equal(5, CommonMethods.GetPermanentMultiplier());
        Assert.Equal("15", Text("DiamondsText"));
        // An unknown product id leaves the diamond count unchanged.
        Gm.OnPurchaseComplete("unknown_product");
        Assert.Equal(15, Pref(Constants.DIAMONDS));
    }

    [Fact]
    public void EveryFifthMissShowsAnInterstitialUnlessAdsWereRemoved()
    {
        Launch();
        for (int i = 0; i < 5; i++) Drop(262);
        Assert.Single(Output.FindAll(l => l == "[ads] interstitial shown"));
        // The slider goes back to 0 once the interstitial is shown.
        Assert.Equal(0, Gm.uiManager.InterstitialSlider.value);
        PlayerPrefs.SetInt(Constants.REMOVE_ADS, 1);
        for (int i = 0; i < 5; i++) Drop(262);
        // Once REMOVE_ADS is set, five more misses add no further interstitial.
        Assert.Single(Output.FindAll(l => l == "[ads] interstitial shown"));
    }
}
