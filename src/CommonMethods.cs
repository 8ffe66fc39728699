using UnityEngine;

/// <summary>
/// Helpers shared by the scripts: the permanent multiplier, the mini-game A/B flags, money
/// formatting and the first-launch defaults.
/// </summary>
public static class CommonMethods
{
    /// <summary>
    /// The bought permanent multiplier; 1 while none was bought.
    /// </summary>
    public static int GetPermanentMultiplier()
    {
        return PlayerPrefs.GetInt(Constants.PERMANENT_MULTIPLIER, 1);
    }

    public static void SetPermanentMultiplier(int multiplier)
    {
        PlayerPrefs.SetInt(Constants.PERMANENT_MULTIPLIER, multiplier);
    }

    /// <summary>
    /// True once RollManager has stored the player's cohort.
    /// </summary>
    public static bool PlayerPrefsMiniGameSet()
    {
        return PlayerPrefs.GetInt(Constants.PLAYER_PREFS_SET_FOR_MiniGame, 0) == 1;
    }

    /// <summary>
    /// True when the stored cohort plays the mini game.
    /// </summary>
    public static bool ABTestModeMiniGame()
    {
        return PlayerPrefs.GetInt(Constants.AB_TEST_MODE_MiniGame, 0) == 1;
    }

    /// <summary>
    /// Below 1,000 the amount with at most two decimals. From 1,000 on it is divided by the largest
    /// power of 1,000 it reaches and followed by that power's suffix in the current language, for
    /// example 1,500 gives "1.5K"; amounts past the last suffix keep the last one.
    /// </summary>
    public static string getFormattedAmount(double amount)
    {
        return amount < 1000 ? amount.ToString("0.##") : withSuffix(amount);
    }

    /// <summary>
    /// As getFormattedAmount, but whole numbers below 1,000.
    /// </summary>
    public static string getFormattedUpgradePrice(double amount)
    {
        return amount < 1000 ? amount.ToString("0") : withSuffix(amount);
    }

    static string withSuffix(double amount)
    {
        int suffixes = LanguageManager.currencyTextsLang.GetLength(1);
        int power = 0;
        while (power < suffixes && amount >= System.Math.Pow(1000, power + 1))
        {
            power++;
        }
        return (amount / System.Math.Pow(1000, power)).ToString("0.##") + LanguageManager.currencyTextsLang[LanguageManager.currentLanguageNumber, power - 1];
    }

    /// <summary>
    /// First launch: while no world is equipped, world 0, item 0 of every world (level 1),
    /// background 0 and ground 0 are owned, equipped and marked used. It must run before
    /// ShopManager first maps the selected world's tables.
    /// </summary>
    public static void SetFirstLaunchDefaults(GameManager gameManager)
    {
        SkinsManager skins = gameManager.skinsManager;
        for (int i = 0; i < skins.skinsNameList.Length; i++)
        {
            if (skins.isSkinSelected(i))
            {
                return;
            }
        }
        PlayerPrefs.SetInt(skins.skinsNameList[0] + Constants.IS_PURCHASED, 1);
        PlayerPrefs.SetInt(skins.skinsNameList[0] + Constants.IS_EQUIPPED, 1);
        PlayerPrefs.SetInt(skins.skinsNameList[0] + Constants.IS_USED, 1);

        ShopManager shop = gameManager.shopManager;
        foreach (string[] items in new string[][] { shop.KnivesNameArray, shop.BottlesNameArray, shop.IceCreamNameArray, shop.FlagsNameArray, shop.RandomItemsNameArray })
        {
            PlayerPrefs.SetInt(items[0] + Constants.IS_PURCHASED, 1);
            PlayerPrefs.SetInt(items[0] + Constants.IS_EQUIPPED, 1);
            PlayerPrefs.SetInt(items[0] + Constants.SWORD_LEVEL, 1);
        }

        string background = gameManager.backgroundManager.backgroundNameList[0];
        PlayerPrefs.SetInt(background + Constants.IS_PURCHASED, 1);
        PlayerPrefs.SetInt(background + Constants.IS_EQUIPPED, 1);
        PlayerPrefs.SetInt(background + Constants.BACKGROUND + Constants.IS_USED, 1);

        string ground = gameManager.groundManager.groundNameList[0] + Constants.GROUND;
        PlayerPrefs.SetInt(ground + Constants.IS_PURCHASED, 1);
        PlayerPrefs.SetInt(ground + Constants.IS_EQUIPPED, 1);
        PlayerPrefs.SetInt(ground + Constants.IS_USED, 1);
    }
}
