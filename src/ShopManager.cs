/*
 * Holds per-category shop data in parallel arrays and, for the selected skin, points the active
 * sword arrays and the game manager's position arrays at that category's set. Purchase, upgrade,
 * equip and auto-flip state is kept in PlayerPrefs under keys built from the active category's
 * item name plus a suffix constant. Every spend deducts from gameManager.Money, is added to a
 * per-category running total, and triggers a check that may unlock skins, after which the money
 * HUD is refreshed. SetUpLists must run before any per-item method, because all of them index
 * SwordNameArray.
 */
using System;
using UnityEngine;

public class ShopManager : MonoBehaviourHelper
{

    /// <summary>
    /// These arrays are parallel: index i in every array of one category describes the same item.
    /// </summary>
    public string[] KnivesNameArray, BottlesNameArray, IceCreamNameArray, FlagsNameArray, RandomItemsNameArray;
    public Sprite[] KnifeImages, BottleImages, IceCreamImages, FlagImages, RandomItemsImages;
    public GameObject[] KnifePrefabs, BottlePrefabs, IceCreamPrefabs, FlagPrefabs, RandomItemPrefabs;
    public Vector2[] KnifeStuckInAngles, BottleStuckInAngles, IceCreamStuckInAngles, FlagStuckInAngles, RandomItemStuckInAngles;
    public float[] KnifeResetPosition, BottleResetPosition, IceCreamResetPosition, FlagResetPosition, RandomItemResetPosition;
    public float[] KnifeMaxStuckInPosition, BottleMaxStuckInPosition, IceCreamMaxStuckInPosition, FlagMaxStuckInPosition, RandomItemMaxStuckInPosition;
    public float[] KnifeAutoFlipStuckInPosition, BottleAutoFlipStuckInPosition, IceCreamAutoFlipStuckInPosition, FlagAutoFlipStuckInPosition, RandomItemAutoFlipStuckInPosition;

    public string[] displayNameArray;
    public string[] SwordNameArray;
	public Sprite[] SwordImage;
    /// <summary>
    /// Indexed by item number, in step with SwordNameArray.
    /// </summary>
    public double[] SwordAutoFlipCost, SwordUpgradeCost;
	public string[] SwordStrength;
    public double[] SwordFlipReward, RewardIncrement;

	public GameObject[] SwordPrefabs;
	public Vector2[] ItemStuckInAngles;
	public float[] autoFlipStuckInPosition;
    /// <summary>
    /// Upgrade cost grows by this factor per level; see upgradeSword.
    /// </summary>
    public float upgradeModifier = 1.3f;

    void Awake()
	{
		// Running in Awake lets other components' Start methods find the active arrays already
		// assigned.
		SetUpLists();
	}

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {	

    }
	/// <summary>
	/// Only the fields are redirected to the category's existing arrays, so changes through either
	/// name affect the same array. Skin indices 0 to 4 select knives, bottles, ice cream, flags and
	/// random items; if several skins report selected, the last one wins, and if none does, the
	/// fields keep their earlier values.
	/// </summary>
	public void SetUpLists()
	{
		for(int i=0;i<gameManager.skinsManager.skinsNameList.Length;i++)
		{
			if(gameManager.skinsManager.isSkinSelected(i))
			{
				if(i == 0)
				{
					SwordNameArray = KnivesNameArray;
                    displayNameArray = KnivesNameArray;
					SwordImage = KnifeImages;
					SwordPrefabs = KnifePrefabs;
					ItemStuckInAngles = KnifeStuckInAngles;
					gameManager.swordResetPosition = KnifeResetPosition;
					gameManager.swordMaxStuckInPosition = KnifeMaxStuckInPosition;
					autoFlipStuckInPosition = KnifeAutoFlipStuckInPosition;
				}
				else if(i == 1)
				{
					SwordNameArray = BottlesNameArray;
                    displayNameArray = BottlesNameArray;
                    SwordImage = BottleImages;
					SwordPrefabs = BottlePrefabs;
					ItemStuckInAngles = BottleStuckInAngles;
					gameManager.swordResetPosition = BottleResetPosition;
					gameManager.swordMaxStuckInPosition = BottleMaxStuckInPosition;
					autoFlipStuckInPosition = BottleAutoFlipStuckInPosition;
				}
				else if(i == 2)
				{
					SwordNameArray = IceCreamNameArray;
                    displayNameArray = IceCreamNameArray;
					SwordImage = IceCreamImages;
					SwordPrefabs = IceCreamPrefabs;
					ItemStuckInAngles = IceCreamStuckInAngles;
					gameManager.swordResetPosition = IceCreamResetPosition;
					gameManager.swordMaxStuckInPosition = IceCreamMaxStuckInPosition;
					autoFlipStuckInPosition = IceCreamAutoFlipStuckInPosition;
				}
				else if(i == 3)
				{
					SwordNameArray = FlagsNameArray;
                    displayNameArray = FlagsNameArray;
					SwordImage = FlagImages;
					SwordPrefabs = FlagPrefabs;
					ItemStuckInAngles = FlagStuckInAngles;
					gameManager.swordResetPosition = FlagResetPosition;
					gameManager.swordMaxStuckInPosition = FlagMaxStuckInPosition;
					autoFlipStuckInPosition = FlagAutoFlipStuckInPosition;
				}
				else if(i == 4)
				{
					SwordNameArray = RandomItemsNameArray;
                    displayNameArray = RandomItemsNameArray;
					SwordImage = RandomItemsImages;
					SwordPrefabs = RandomItemPrefabs;
					ItemStuckInAngles = RandomItemStuckInAngles;
					gameManager.swordResetPosition = RandomItemResetPosition;
					gameManager.swordMaxStuckInPosition = RandomItemMaxStuckInPosition;
					autoFlipStuckInPosition = RandomItemAutoFlipStuckInPosition;
				}
			}
		}
	}

    public bool isSwordEquipped(int number)
    {
        
        // Any exception while reading, such as an out-of-range number, is logged and treated as
        // not equipped; the other lookup methods have no such guard.
        try
        {

            if (PlayerPrefs.GetInt(SwordNameArray[number] + Constants.IS_EQUIPPED, 0) == 1)
            {
                return true;
            }
            
            return false;
        }
        catch(Exception e)
        {
            Debug.Log("Exception : " + e);

            return false;
        }
    }

    public bool isSwordPurchased(int number)
    {
        if(PlayerPrefs.GetInt(SwordNameArray[number]+Constants.IS_PURCHASED, 0) == 1)
        {
            return true;
        }
        return false;
    }

    public bool isSwordAutoFlip(int number)
    {
        if(PlayerPrefs.GetInt(SwordNameArray[number]+Constants.IS_AUTO_FLIP, 0) == 1)
        {
            return true;
        }
        return false;
    }

    public bool isSwordAutoFlipOn(int number)
    {
        // The default is 1, so auto-flip counts as on until it is explicitly switched off.
        if(PlayerPrefs.GetInt(SwordNameArray[number]+Constants.IS_AUTO_FLIP_ON, 1) == 1)
        {
            return true;
        }
        return false;
    }
    
    public void setSwordAutoFlipOnOff(int number, bool value)
    {
        PlayerPrefs.SetInt(SwordNameArray[number]+Constants.IS_AUTO_FLIP_ON, value ? 1 : 0);
    }

    public bool purchaseSword(int number)
    {
        // A purchase succeeds when money equals the cost, unlike upgrades and auto-flip, which
        // need strictly more.
        if(gameManager.Money >= SwordUpgradeCost[number])
        {
            PlayerPrefs.SetInt(SwordNameArray[number] + Constants.IS_PURCHASED, 1);
            // A bought item starts at level 1, which is the level upgradeSword's cost formula also
            // assumes when no level is stored.
            PlayerPrefs.SetInt(SwordNameArray[number] + Constants.SWORD_LEVEL, 1);
            gameManager.Money -= SwordUpgradeCost[number];
            
            double moneySpent = SwordUpgradeCost[number];
            // The spend is recorded before unLockWorldCheck so the new total can cross the unlock
            // threshold in the same purchase.
            updateSpentMoney(moneySpent);
            unLockWorldCheck();
            
            gameManager.uiManager.setMoneyHUD(gameManager.Money);

            checkToUnLockOnSwordPurchase(number);

            // The event uses the 1-based position, so buying item numbers 1, 9, 14 or 19 sends it.
            if (number + 1 == 2 || number + 1 == 10 || number + 1 == 15 || number + 1 == 20)
            {
                gameManager.sendKnifeUnlockEvent(number + 1);
            }
            return true;    
      
        }
        return false;
    }

    public bool upgradeSword(int number)
    {
        // Cost is base cost times upgradeModifier to the power of the current level; with base 100
        // and modifier 1.3, level 1 costs 130 and level 2 costs 169. The power is computed in
        // float by Mathf.Pow and the same expression is evaluated again on the next line.
        if(gameManager.Money > SwordUpgradeCost[number] * Mathf.Pow(upgradeModifier,PlayerPrefs.GetInt(SwordNameArray[number]+Constants.SWORD_LEVEL, 1)))
        {
            double moneySpent = SwordUpgradeCost[number] * Mathf.Pow(upgradeModifier, PlayerPrefs.GetInt(SwordNameArray[number] + Constants.SWORD_LEVEL, 1));
            gameManager.Money -= moneySpent;
            
            updateSpentMoney(moneySpent);
            unLockWorldCheck();
            
            // The stored level is read again and incremented after money is deducted, so the next
            // upgrade costs one more factor of upgradeModifier.
            PlayerPrefs.SetInt(SwordNameArray[number] + Constants.SWORD_LEVEL, PlayerPrefs.GetInt(SwordNameArray[number] + Constants.SWORD_LEVEL, 1) + 1);
            gameManager.uiManager.setMoneyHUD(gameManager.Money);
            return true;
        }
        return false;
    }

    public bool equipSword(int number)
    {
		if(isSwordPurchased(number))
		{
            // Clearing every item's flag first leaves at most one item of the active category
            // marked as equipped.
            for (int i = 0; i < SwordNameArray.Length; i++)
            {
		    	PlayerPrefs.SetInt(SwordNameArray[i] + Constants.IS_EQUIPPED, 0);
            }
			PlayerPrefs.SetInt(SwordNameArray[number] + Constants.IS_EQUIPPED, 1);
            return true;
		}
        return false;
    }

    public bool autoFlipSword(int number)
    {
        if(isSwordPurchased(number))
        {
            if(gameManager.Money > SwordAutoFlipCost[number])
            {
                gameManager.Money -= SwordAutoFlipCost[number];
                       
                double moneySpent = SwordAutoFlipCost[number];
                updateSpentMoney(moneySpent);
                unLockWorldCheck();
                
                // The auto-flip flag is stored per item and never cleared here, so a second
                // successful call charges again with no further effect on the flag.
                PlayerPrefs.SetInt(SwordNameArray[number]+Constants.IS_AUTO_FLIP, 1);
                Debug.Log("AutoFlipEnabled");
                gameManager.uiManager.setMoneyHUD(gameManager.Money);
                if(gameManager.shopManager.isSwordEquipped(number))
                {
                    // An equipped item is unequipped before gameManager.spawnSword is called.
                    PlayerPrefs.SetInt(SwordNameArray[number] + Constants.IS_EQUIPPED, 0);
                    gameManager.spawnSword();
                }

                return true;

            }
        }
        return false;
    }

    public void checkToUnLockOnSwordPurchase(int number)
    {
        // Each unlock is granted only while its target is still unpurchased, so the unlock
        // animation plays at most once per target.
        if (gameManager.shopManager.SwordNameArray[number].Equals("SUSHI") && PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[5] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[5] + Constants.IS_PURCHASED, 1);

            gameManager.uiManager.playItemUnlocked();
        }
        if (gameManager.shopManager.SwordNameArray[number].Equals("DAZZLE") && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[2] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[2] + Constants.IS_PURCHASED, 1);

            gameManager.uiManager.playItemUnlocked();
        }
        if (gameManager.shopManager.SwordNameArray[number].Equals("PINKO") && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[1] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[1] + Constants.IS_PURCHASED, 1);

            gameManager.uiManager.playItemUnlocked();
        }
    }

    public void unLockWorldCheck()
    {
        // Spend totals are stored as strings and parsed here; a total of at least 1,000,000,000 in
        // the knife category unlocks skin 2, and the same in the ice cream category unlocks skin
        // 1.
        if (Convert.ToDouble(PlayerPrefs.GetString(Constants.KNIFE_MONEY_SPENT, "0")) >= 1000000000 && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[2] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[2] + Constants.IS_PURCHASED, 1);

            gameManager.uiManager.playItemUnlocked();
        }
        if (Convert.ToDouble(PlayerPrefs.GetString(Constants.IceCream_MONEY_SPENT, "0")) >= 1000000000 && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[1] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[1] + Constants.IS_PURCHASED, 1);

            gameManager.uiManager.playItemUnlocked();
        }
    }

    public void updateSpentMoney(double moneySpent)
    {
        // Only knife (skin 0) and ice cream (skin 2) spending is tracked; while any other skin is
        // equipped the spend is not recorded. The total is kept as a string because PlayerPrefs
        // has no double type.
        if (PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[0] + Constants.IS_EQUIPPED, 0) == 1)
        {
            double money = Convert.ToDouble(PlayerPrefs.GetString(Constants.KNIFE_MONEY_SPENT, "0"));
            money += moneySpent;
            PlayerPrefs.SetString(Constants.KNIFE_MONEY_SPENT, money.ToString());
        }
        else if (PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[2] + Constants.IS_EQUIPPED, 0) == 1)
        {
            double money = Convert.ToDouble(PlayerPrefs.GetString(Constants.IceCream_MONEY_SPENT, "0"));
            money += moneySpent;
            PlayerPrefs.SetString(Constants.IceCream_MONEY_SPENT, money.ToString());
        }
    }

}
