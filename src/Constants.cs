/// <summary>
/// PlayerPrefs keys and the suffixes that are appended to item names to build keys. Every value is
/// distinct, so no two kinds of state share a key.
/// </summary>
public static class Constants
{
    public const string MONEY = "MONEY";
    public const string DIAMONDS = "DIAMONDS";
    public const string GAMES_COUNT = "GAMES_COUNT";
    public const string PERFECT_FLIP_COUNT = "PERFECT_FLIP_COUNT";
    public const string QUIT_TIME = "QUIT_TIME";
    public const string REMOVE_ADS = "REMOVE_ADS";
    public const string AUTO_FLIP_VISIBLE = "AUTO_FLIP_VISIBLE";
    public const string PERMANENT_MULTIPLIER = "PERMANENT_MULTIPLIER";
    public const string KNIFE_MONEY_SPENT = "KNIFE_MONEY_SPENT";
    public const string IceCream_MONEY_SPENT = "IceCream_MONEY_SPENT";
    public const string PLAYER_PREFS_SET_FOR_MiniGame = "PLAYER_PREFS_SET_FOR_MiniGame";
    public const string AB_TEST_MODE_MiniGame = "AB_TEST_MODE_MiniGame";

    public const string IS_PURCHASED = "_IS_PURCHASED";
    public const string IS_EQUIPPED = "_IS_EQUIPPED";
    public const string IS_USED = "_IS_USED";
    public const string IS_AUTO_FLIP = "_IS_AUTO_FLIP";
    public const string IS_AUTO_FLIP_ON = "_IS_AUTO_FLIP_ON";
    public const string SWORD_LEVEL = "_SWORD_LEVEL";
    public const string BACKGROUND = "_BACKGROUND";
    public const string GROUND = "_GROUND";
}
