using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test per job, each played through the start's objects and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void LaunchSetsFirstLaunchDefaultsAndARelaunchRestoresTheSave()
    {
        // With four games stored, the launch raises the count to five and the relaunch to six, one
        // per run.
        PlayerPrefs.SetInt(Constants.GAMES_COUNT, 4);
        Launch();
        Assert.Equal(1, Pref("KNIVES" + Constants.IS_EQUIPPED));
        foreach (string item in new[] { "HUNT", "BOTTLE 1", "ICE CREAM 1", "FLAG 1", "ITEM 1" })
        {
            Assert.Equal(1, Pref(item + Constants.IS_PURCHASED));
            Assert.Equal(1, Pref(item + Constants.IS_EQUIPPED));
        }
        Assert.Equal(1, Pref("CLASSIC" + Constants.IS_EQUIPPED));
        Assert.Equal(1, Pref("LOG" + Constants.GROUND + Constants.IS_EQUIPPED));
        Assert.Equal("Knife 0(Clone)", Sword().name);
        Assert.Equal("5", Text("DiamondsText"));
        Assert.Equal("0", Text("MoneyText"));
        Assert.Contains("[ads] banner shown", Output);
        Assert.Equal(5, Pref(Constants.GAMES_COUNT));
        Assert.Equal(1, Pref("FOREST" + Constants.IS_PURCHASED));

        // The perfect throw earns 20, which the relaunch must read back from the save; auto-flip
        // ownership and ad removal are written straight into PlayerPrefs to check that a launch
        // honours them.
        Run(PerfectSwipe, "wait 2");
        Own("ICE SABER");
        PlayerPrefs.SetInt("ICE SABER" + Constants.IS_AUTO_FLIP, 1);
        PlayerPrefs.SetInt(Constants.REMOVE_ADS, 1);
        // The log is cleared first so the banner check sees only the relaunch's lines.
        Output.Clear();
        Relaunch();
        Assert.Equal("20", Text("MoneyText"));
        Assert.Equal("Knife 1(Clone)", Flippers().Single().name);
        Assert.DoesNotContain("[ads] banner shown", Output);
        Assert.Equal(6, Pref(Constants.GAMES_COUNT));
    }

    [Fact]
    public void ADragShowsTheDotsAndOnlyALongUpwardReleaseThrows()
    {
        Launch();
        // Pointer y grows upward here: a drag held from 400 to 700 shows all ten trajectory dots.
        Input.SetPointer(540, 400, true);
        Game.Frames(1);
        Input.SetPointer(540, 700, true);
        Game.Frames(1);
        Assert.Equal(10, Sword().trajectoryDots.Count(d => d.gameObject.activeSelf));
        // Released after 360 pixels, the drag is too short to throw and the dots hide again; the
        // 400-pixel swipe below does throw.
        Input.SetPointer(540, 760, false);
        Game.Frames(1);
        Assert.True(Sword().isOnGround);
        Assert.DoesNotContain(Sword().trajectoryDots, d => d.gameObject.activeSelf);

        // A downward swipe, even one of 800 pixels, leaves the sword on the ground.
        Run("swipe 540 1000 540 200");
        Assert.True(Sword().isOnGround);

        Run("swipe 540 400 540 800", "wait 0.1");
        Assert.False(Sword().isOnGround);
        Assert.True(Sword().GetComponent<Rigidbody2D>().velocity.y > 0);
        // Rounding to whole degrees keeps float noise from deciding this comparison.
        Assert.NotEqual(226, Math.Round(Sword().transform.eulerAngles.z));
    }

    [Fact]
    public void AStickPaysAMissResetsAndAThrowOutOfBoundsUnlocksGroundSeven()
    {
        Launch();
        // The 1.3 s wait lets the perfect throw land and be paid before the checks; the money then
        // stays 20 through the miss that follows.
        Run(PerfectSwipe, "wait 1.3");
        Assert.Equal("20", Text("MoneyText"));
        Assert.Equal("PERFECT", Text("PerfectText"));
        Assert.Equal(1, Pref(Constants.PERFECT_FLIP_COUNT));
        Assert.Equal(1, Gm.perfectFlipInARow);
        Assert.Equal(1, Pref("JUPITER" + Constants.IS_PURCHASED));

        // The twentieth miss in a row unlocks DESERT; the throw out of bounds 2 s later unlocks LAVA,
        // whose pop-up stays its full 2 s.
        Gm.failedFlipInARow = 19;
        // The 1.5 s wait lets the sword reset before the miss. The miss pays nothing, fills the
        // interstitial slider and puts the sword back at its start point with input allowed again.
        Run("wait 1.5", MissSwipe, "wait 2");
        Assert.Equal("20", Text("MoneyText"));
        Assert.Equal(20, Gm.failedFlipInARow);
        Assert.Equal(1, Gm.uiManager.InterstitialSlider.value);
        Assert.Equal(new Vector3(0, -0.95f, 0), Sword().transform.position);
        Assert.True(Gm.inputManager.allowed);

        // This swipe runs from right to left, so the throw leaves the scene sideways instead of
        // landing; the sword still returns to the same start point.
        Run("swipe 1000 400 100 1000", "wait 1.5");
        Assert.Equal(1, Pref("LAVA" + Constants.GROUND + Constants.IS_PURCHASED));
        Assert.NotNull(Find("ItemUnlockedPopUp"));
        Assert.Equal(1, Gm.throwOfTheBoundInARow);
        Assert.Equal(new Vector3(0, -0.95f, 0), Sword().transform.position);
    }

    [Fact]
    public void TheSwordShopBuysUpgradesEquipsAndRefuses()
    {
        Launch();
        SetCash(100);
        // Sword 1 costs 20 to buy (100 to 80), and its upgrades then cost 26 (80 to 54) and 34. A
        // bought sword is equipped at once, which greys its background.
        Run("click BuyButton1");
        Assert.Equal("80", Text("MoneyText"));
        Assert.Equal("UPGRADE", Text("BuyText1"));
        Assert.Equal("1", Text("SwordLevel1"));
        Assert.Equal("26", Text("BuyCost1"));
        Assert.Equal("Knife 1(Clone)", Sword().name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Find("SwordBG1").GetComponent<Image>().color);

        Run("click BuyButton1");
        Assert.Equal("54", Text("MoneyText"));
        Assert.Equal("2", Text("SwordLevel1"));
        Assert.Equal("34", Text("BuyCost1"));
        Assert.Equal("25", Text("SwordPerFlip1"));

        // The host's click, without its frame: the old sword waits for its destroy beside one new sword.
        Find("EquipButton0").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(2, Object.FindObjectsOfType<Player>().Length);
        // A short wait lets the pending destroy run, leaving the equipped sword 0 alone.
        Run("wait 0.02");
        Assert.Equal("Knife 0(Clone)", Sword().name);
        Assert.Equal(Color.white, Find("SwordBG1").GetComponent<Image>().color);
        // Sword 0's upgrade costs 13 here: 54 to 41.
        Run("click BuyButton0");
        Assert.Equal("41", Text("MoneyText"));
        Assert.Equal("2", Text("SwordLevel0"));

        // Sword 5 costs more than the 41 left, so the buy is refused and nothing is stored.
        Run("click BuyButton5");
        Assert.Equal("41", Text("MoneyText"));
        Assert.Equal("BUY", Text("BuyText5"));
        Assert.Equal(0, Pref("BREAD" + Constants.IS_PURCHASED));
    }

    [Fact]
    public void AnAutoFlipSwordFlipsByItselfAndPaysWhenItSticks()
    {
        Launch();
        SetCash(120);
        // From 120, sword 1 costs 20 and making sword 0 auto-flip costs 50, which leaves 50. The
        // auto-flipper's first child is put on GameScene.AutoFlipLayer.
        Run("click BuyButton1", "click AutoFlipButton0");
        Assert.Equal("50", Text("MoneyText"));
        AutoFlipScript flipper = Flippers().Single();
        Assert.Equal("Knife 0(Clone)", flipper.name);
        Assert.Equal(GameScene.AutoFlipLayer, flipper.transform.GetChild(0).gameObject.layer);

        // The money rises by 10 within 8.5 s and by 10 more in the next 5 s, one paid stick each.
        Run("wait 8.5");
        Assert.Equal("60", Text("MoneyText"));
        Run("wait 5");
        Assert.Equal("70", Text("MoneyText"));
    }

    [Fact]
    public void AWorldSwitchKeepsEachWorldsCoinsAndSwapsTheShop()
    {
        Launch();
        ShopManager shop = Gm.shopManager;
        // Both tables are replaced by distinct copies of the knife table, so Assert.Same can tell
        // which one the shop switches to.
        float[] bottleTable = shop.BottleAutoFlipStuckInPosition = (float[])shop.KnifeAutoFlipStuckInPosition.Clone();
        float[] iceCreamTable = shop.IceCreamAutoFlipStuckInPosition = (float[])shop.KnifeAutoFlipStuckInPosition.Clone();
        SetCash(300);
        // BuyButton9 costs 180 here: the knife world keeps 120, seen when the test returns to it.
        // The purchase also unlocks the ICE CREAMS world and equips Knife 9.
        Run("click BuyButton9");
        Assert.Equal(1, Pref("ICE CREAMS" + Constants.IS_PURCHASED));
        // Each world has its own coins, so the ice-cream world opens at 0, and choosing a world
        // closes the panel.
        Run("click WorldButton", "click WorldTile2");
        Assert.Equal("0", Text("MoneyText"));
        Assert.Same(iceCreamTable, shop.autoFlipStuckInPosition);
        Assert.Equal("ICE CREAM 1", Text("SwordName0"));
        Assert.Equal("IceCream 0(Clone)", Sword().name);
        Assert.Null(Find("SkinPanel"));

        // WorldTile1 is the bottle world, not owned yet, so this click changes nothing and the
        // panel stays open for the WorldTile0 click.
        Run("click WorldButton", "click WorldTile1");
        Assert.Equal(1, Pref("ICE CREAMS" + Constants.IS_EQUIPPED));
        Run("click WorldTile0");
        Assert.Equal("120", Text("MoneyText"));
        Assert.Equal("HUNT", Text("SwordName0"));
        Assert.Equal("Knife 9(Clone)", Sword().name);

        // Once BOTTLES is owned, the same tile switches worlds and the shop takes the bottle
        // table.
        Own("BOTTLES");
        Run("click WorldButton", "click WorldTile1");
        Assert.Same(bottleTable, shop.autoFlipStuckInPosition);
    }

    [Fact]
    public void ABackgroundChangesTheSkyAndEachTileShowsItsState()
    {
        Own("SPACE");
        Launch();
        Run("click WorldButton", "click BackgroundsTab");
        // Tile 1 is locked and shows its progress, with the newline flattened before comparing;
        // the owned SPACE tile shows as unlocked.
        Assert.Equal("0 / 50 PERFECTS", Text("BackgroundTile1Progress").Replace("\n", " "));
        Assert.Equal("Locked", Find("BackgroundTile1").GetComponent<Image>().sprite.name);
        Assert.Equal("Unlocked", Find("BackgroundTile2").GetComponent<Image>().sprite.name);

        // Clicking the locked tile 1 leaves the default sky, while the owned tile 2 sets its sky
        // and moves the tick from tile 0.
        Run("click BackgroundTile1");
        Assert.Equal("Background0", Gm.uiManager.Background.GetComponent<SpriteRenderer>().sprite.name);
        Run("click BackgroundTile2");
        Assert.Equal("Background2", Gm.uiManager.Background.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("BackgroundTile2Tick").GetComponent<Image>().enabled);
        Assert.False(Find("BackgroundTile0Tick").GetComponent<Image>().enabled);
    }

    [Fact]
    public void AGroundChangesTheWoodAndEachTileShowsItsState()
    {
        PlayerPrefs.SetInt("ICE" + Constants.GROUND + Constants.IS_PURCHASED, 1);
        Launch();
        Run("click WorldButton", "click GroundsTab");
        // An owned ground tile still shows its unlock condition. Tile 4 counts games, which is 1
        // after this first launch.
        Assert.Equal("THROW AN ICE CREAM", Text("GroundTile2Progress"));
        Assert.Equal("1 / 10 GAMES", Text("GroundTile4Progress").Replace("\n", " "));
        // Tile 4 is locked, so the wood stays on WoodBG0; the owned tile 2 swaps both wood
        // sprites.
        Run("click GroundTile4");
        Assert.Equal("WoodBG0", Gm.uiManager.WoodBG.GetComponent<SpriteRenderer>().sprite.name);
        Run("click GroundTile2");
        Assert.Equal("WoodBG2", Gm.uiManager.WoodBG.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("WoodInFront2", Gm.uiManager.WoodInFront.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("GroundTile2Tick").GetComponent<Image>().enabled);
    }

    [Fact]
    public void TheCosmeticsPanelShowsThreeTabsAndClosingGivesInputBack()
    {
        Own("SPACE");
        Launch();
        // While the cosmetics panel is open a perfect swipe pays nothing; after it closes the same
        // swipe pays 20.
        Run("click WorldButton", PerfectSwipe, "wait 2");
        Assert.Equal("0", Text("MoneyText"));
        Assert.Equal("WORLD", Text("SkinPanelTitle"));
        Assert.Equal("1 / 5", Text("SkinPanelProgress"));
        Run("click BackgroundsTab");
        // Two of 11 backgrounds are owned once SPACE is added, and the panel slider shows the same
        // 2.
        Assert.Equal("2 / 11", Text("SkinPanelProgress"));
        Assert.Equal(2, Find("SkinPanelSlider").GetComponent<Slider>().value);
        Assert.Null(Find("WorldsList"));
        Run("click GroundsTab");
        Assert.Equal("GROUND", Text("SkinPanelTitle"));
        Assert.Equal("1 / 11", Text("SkinPanelProgress"));
        Run("click CloseSkinPanelButton", PerfectSwipe, "wait 2");
        Assert.Null(Find("SkinPanel"));
        Assert.Equal("20", Text("MoneyText"));
    }

    [Fact]
    public void BadgesCountUnusedUnlocksPerListAndCombined()
    {
        Own("SPACE");
        Own("CITY");
        Own("FLAGS");
        PlayerPrefs.SetInt("STONE" + Constants.GROUND + Constants.IS_PURCHASED, 1);
        Launch();
        // The world badge sums the unused unlocks of the three lists: 1 skin, 2 backgrounds and 1
        // ground make 4.
        Assert.Equal("4", Text("WorldBadgeCount"));
        Run("click WorldButton");
        Assert.Equal("1", Text("SkinsBadgeCount"));
        Assert.Equal("2", Text("BackgroundsBadgeCount"));
        Assert.Equal("1", Text("GroundsBadgeCount"));
        // Using one background removes it from both counts: 2 to 1 and 4 to 3.
        Run("click BackgroundsTab", "click BackgroundTile2");
        Assert.Equal("3", Text("WorldBadgeCount"));
        Assert.Equal("1", Text("BackgroundsBadgeCount"));
    }

    [Fact]
    public void PrestigeOpensOnceEverythingIsOwnedAndResetsTheSwords()
    {
        Launch();
        SetCash(500);
        Run("click PrestigeTab");
        // Prestige 0 stays disabled, showing its x1, until the cheat unlocks everything.
        Assert.False(Find("PrestigeButton0").GetComponent<Button>().interactable);
        Assert.Equal("AVAILABLE WHEN ALL UNLOCKED x1", Text("PrestigeButtonText0"));
        Run("click CheatButton", "click UnlockAllButton");
        Assert.Equal("AVAILABLE", Text("PrestigeButtonText0"));
        // Not now closes the dialog with nothing spent. Unlock prestiges: money goes to 0, bought
        // swords are lost, HUNT is equipped again, the auto-flipper is marked prestige, and the
        // next button offers x2.
        Run("click PrestigeButton0", "click PrestigeNotNowButton");
        Assert.Null(Find("PrestigeDialog"));
        Run("click PrestigeButton0", "click PrestigeUnlockButton");
        Assert.Null(Find("PrestigeDialog"));
        Assert.Equal("0", Text("MoneyText"));
        Assert.Equal("OWNED", Text("PrestigeButtonText0"));
        Assert.Equal(0, Pref("ICE SABER" + Constants.IS_PURCHASED));
        Assert.Equal(1, Pref("HUNT" + Constants.IS_EQUIPPED));
        Assert.True(Flippers().Single().isPrestige);
        Assert.Equal("AVAILABLE WHEN ALL UNLOCKED x2", Text("PrestigeButtonText1"));
    }

    [Fact]
    public void TheDiamondShopShowsTablePricesAndOnlyACompletedPurchaseCredits()
    {
        Launch();
        Run("click ShopTab");
        Assert.Equal("$1.99", Text("DiamondPrice0"));
        Assert.Equal("+2000 DIAMONDS", Text("DiamondTitle6"));
        Run("click DiamondButton2");
        Assert.Contains("Purchase Failure : 150_diamonds, Reason : PurchasingUnavailable", Output);
        Assert.Equal("5", Text("DiamondsText"));
        Gm.OnPurchaseComplete("150_diamonds");
        Assert.Equal("155", Text("DiamondsText"));
        Assert.Equal(155, Pref(Constants.DIAMONDS));
    }

    [Fact]
    public void APermanentMultiplierIsBoughtWithDiamondsAndMultipliesRewards()
    {
        Launch();
        // This credits 60 diamonds (5 to 65). The x2 multiplier costs 50, leaving 15, and its
        // button loses its Button component, so a perfect stick then pays 40 instead of 20.
        Gm.OnPurchaseComplete("60_diamonds");
        Run("click ShopTab", "click MultiplierButton0");
        Assert.Equal(2, CommonMethods.GetPermanentMultiplier());
        Assert.Equal("15", Text("DiamondsText"));
        Assert.Null(Find("MultiplierButton0").GetComponent<Button>());
        Run("click FlippersTab", PerfectSwipe, "wait 1.3");
        Assert.Equal("40", Text("MoneyText"));
    }

    [Fact]
    public void ATimeWarpPaysTheAutoFlipEarningsOfItsTime()
    {
        Own("ICE SABER");
        PlayerPrefs.SetInt("ICE SABER" + Constants.IS_AUTO_FLIP, 1);
        PlayerPrefs.SetInt("ICE SABER" + Constants.SWORD_LEVEL, 3);
        Launch();
        // With ICE SABER auto-flipping at level 3, a time warp pays 21.6K at once and costs all 5
        // starting diamonds. A second try with 0 diamonds opens no panel and logs the refusal.
        Run("click ShopTab", "click TimeWarpButton0");
        Assert.Equal("21.6K", Text("MoneyText"));
        Assert.Equal("EARNED", Text("TimeWarpTitleText"));
        Assert.Equal("21.6K", Text("TimeWarpAmountText"));
        Assert.Equal("0", Text("DiamondsText"));
        Run("click TimeWarpCloseButton", "click TimeWarpButton0");
        Assert.Null(Find("TimeWarpPanel"));
        Assert.Contains("Not Enough Diamonds", Output);
    }

    [Fact]
    public void SettingsOpenCloseRestorePrivacyAndRemoveAds()
    {
        Launch();
        Animator animator = Find("Settings").GetComponent<Animator>();
        Assert.NotNull(Find("GDPRButton"));
        // Each SettingsButton click opens the menu, and Restore and GDPR each close it, which
        // gives the alternating trigger list.
        Run("click SettingsButton", "click SoundButton", "click SettingsButton", "click RestoreButton", "click SettingsButton", "click GDPRButton");
        Assert.Equal(new[] { "OpenSettings", "CloseSettings", "OpenSettings", "CloseSettings", "OpenSettings", "CloseSettings" }, animator.Triggers);
        Assert.Contains("[billing] restore: nothing to restore", Output);
        Assert.Contains("[ads] privacy settings shown", Output);

        Run("click RemoveAdsButton");
        Assert.NotNull(Find("RemoveAdsPopUp"));
        // Buying closes the pop-up even though the purchase fails; only OnPurchaseComplete stores
        // REMOVE_ADS and hides the banner.
        Run("click RemoveAdsBuyButton");
        Assert.Null(Find("RemoveAdsPopUp"));
        Assert.Contains("Purchase Failure : if_remove_ads, Reason : PurchasingUnavailable", Output);
        Assert.Equal(0, Pref(Constants.REMOVE_ADS));
        Gm.OnPurchaseComplete("if_remove_ads");
        Assert.Equal(1, Pref(Constants.REMOVE_ADS));
        Assert.Contains("[ads] banner hidden", Output);
    }

    [Fact]
    public void TabsShowOneListEach()
    {
        Launch();
        // Each tab shows its own list and removes the previous one, so the checks test which list
        // objects exist.
        Run("click ShopTab");
        Assert.Equal(Tab.SHOP, Gm.currentTab);
        Assert.NotNull(Find("ShopUI"));
        Assert.Null(Find("SwordUI"));
        Run("click PrestigeTab");
        Assert.Equal(Tab.PRESTIGE, Gm.currentTab);
        Assert.NotNull(Find("PrestigeUI"));
        Assert.Null(Find("ShopUI"));
        Run("click FlippersTab");
        Assert.Equal(Tab.FLIPPERS, Gm.currentTab);
        Assert.NotNull(Find("SwordUI"));
        Assert.Null(Find("PrestigeUI"));
    }

    [Fact]
    public void TheCheatPanelResetsUnlocksSetsCashColoursAndAlwaysPerfect()
    {
        Launch();
        // An empty cash input sets 0. Setting cash closes the panel either way, so each cheat step
        // opens it again.
        Run("click CheatButton", "type CashInput", "click SetCashButton");
        Assert.Equal("0", Text("MoneyText"));
        Assert.Null(Find("CheatPanel"));
        Run("click CheatButton", "type CashInput 1234", "click SetCashButton");
        // 1234 is shown divided by a thousand with two decimals kept: 1.23K.
        Assert.Equal("1.23K", Text("MoneyText"));
        Assert.Null(Find("CheatPanel"));

        Run("click CheatButton", "type ColourInput FF0000", "click SetColourButton");
        Assert.Equal(Color.red, Camera.main.backgroundColor);
        // Turning on always-perfect also hides MenuUI.
        Run("click CheatButton", "click AlwaysPerfectButton");
        Assert.True(Gm.alwaysPerfect);
        Assert.Null(Find("MenuUI"));
        Run("click CheatButton", "click UnlockAllButton");
        Assert.Equal(1, Pref("FISH" + Constants.IS_PURCHASED));

        // Reset clears the money, always-perfect, the camera colour and the unlocks, and equips
        // HUNT again.
        Run("click CheatButton", "click ResetButton");
        Assert.Equal("0", Text("MoneyText"));
        Assert.False(Gm.alwaysPerfect);
        Assert.Equal(Color.black, Camera.main.backgroundColor);
        Assert.Equal(0, Pref("FISH" + Constants.IS_PURCHASED));
        Assert.Equal(1, Pref("HUNT" + Constants.IS_EQUIPPED));
    }

    [Fact]
    public void SlicingARollingItemThenStickingStartsRageModeUntilAKnifeHitsAKnife()
    {
        Environment.SetEnvironmentVariable("AB_COHORT", "MiniGame");
        Launch();
        // In the MiniGame cohort, a perfect throw 3 s in slices, as the slice log line shows. Rage
        // mode then starts with ArcadeLog in the scene and its counter at 0.
        Run("wait 3", PerfectSwipe, "wait 1.5");
        Assert.True(Gm.rollingWoodMode);
        Assert.Contains(Output, l => l.StartsWith("[slice]"));
        Assert.Equal("0", Text("StuckInAmountText"));
        Assert.NotNull(Find("ArcadeLog"));

        // Each tap throws a knife at the log: a stick raises the counter, parents the knife to
        // ArcadeLog and triggers Hit.
        Run("tap 540 400", "wait 0.5");
        Assert.Equal("1", Text("StuckInAmountText"));
        Assert.Equal("ArcadeLog", Object.FindObjectsOfType<Player>().First().transform.parent.name);
        Assert.Contains("Hit", Find("ArcadeLog").GetComponent<Animator>().Triggers);

        // At most 60 taps are tried, stopping once rage mode ends. Afterwards the log is gone and
        // the first sword is back with no parent and input allowed.
        for (int tap = 0; tap < 60 && Gm.rollingWoodMode; tap++) Run("tap 540 400", "wait 0.3");
        Assert.False(Gm.rollingWoodMode);
        Assert.True(Gm.arcadeKnifeStuckCount >= 1);
        Assert.Null(Find("ArcadeLog"));
        Assert.Equal("Knife 0(Clone)", Sword().name);
        Assert.Null(Sword().transform.parent);
        Assert.True(Gm.inputManager.allowed);
    }

    [Fact]
    public void FiveIdleSecondsWithTheFirstSwordShowTheDemoSwipeAndATapHidesIt()
    {
        Launch();
        // The tap restarts the idle time: 4.5 s later there is no demo, and 5.7 s later the demo
        // panel and its dots show.
        Run("tap 540 400", "wait 4.5");
        Assert.Null(Find("TutorialPanel"));
        Run("wait 1.2");
        Assert.NotNull(Find("TutorialPanel"));
        Assert.Contains(Sword().trajectoryDots, d => d.gameObject.activeSelf);
        Run("tap 540 400");
        Assert.Null(Find("TutorialPanel"));
    }

    [Fact]
    public void FocusLossPauseAndQuitSaveAndTheBackKeyQuits()
    {
        Launch();
        // Losing focus saves this world's money and quit time under keys ending in _KNIVES, and
        // saves the diamonds. The quit time only has to fall within a minute of now.
        Run(PerfectSwipe, "wait 2", "focus off");
        Assert.Equal("20", PlayerPrefs.GetString(Constants.MONEY + "_KNIVES"));
        DateTime saved = DateTime.Parse(PlayerPrefs.GetString(Constants.QUIT_TIME + "_KNIVES"));
        Assert.True((DateTime.Now - saved).TotalMinutes < 1);
        Assert.Equal(5, Pref(Constants.DIAMONDS));

        // The escape key stops the host and saves the money reached by then, which is past 20, and
        // logs the game count.
        Run("focus on", PerfectSwipe, "wait 2", "key escape");
        Assert.True(Game.Stopped);
        Assert.NotEqual(20, Gm.Money);
        Assert.Equal("" + Gm.Money, PlayerPrefs.GetString(Constants.MONEY + "_KNIVES"));
        Assert.Contains("GameCount : 1", Output);

        // A fresh launch followed by quit logs the analytics event for the second game played.
        Launch();
        Game.Run("quit");
        Assert.Contains("[analytics] event 2_games_played", Output);
    }

    [Fact]
    public void TheSystemLanguagePicksEveryTextRow()
    {
        // German comes from CurrentUICulture. The amount still uses the invariant decimal point
        // that GameTest sets, while the diamond price shows the German row of its table.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        Launch();
        Assert.Equal("KAUFEN", Text("BuyText1"));
        Assert.Equal("VERBESSERN", Text("BuyText0"));
        Assert.Equal("AUTO-FLIPPEN", Text("AutoFlipTitle0"));
        SetCash(2500000);
        Assert.Equal("2.5Mil", Text("MoneyText"));
        Run("click ShopTab");
        Assert.Equal("2,29 €", Text("DiamondPrice0"));
    }

    [Fact]
    public void EarningsWhileAwayArePaidOnLaunch()
    {
        Own("ICE SABER");
        PlayerPrefs.SetInt("ICE SABER" + Constants.IS_AUTO_FLIP, 1);
        // The quit time is written in the current culture, which is invariant here. A quit 102 s
        // ago with one auto-flip sword makes the launch pay 400 and show it as earned while away.
        PlayerPrefs.SetString(Constants.QUIT_TIME + "_KNIVES", DateTime.Now.AddSeconds(-102).ToString());
        Launch();
        Assert.Equal("400", Text("MoneyText"));
        Assert.Equal("EARNED   WHILE YOU WERE AWAY", Text("TimeWarpTitleText").Replace("\n", " "));
        Assert.Equal("400", Text("TimeWarpAmountText"));
    }
}
