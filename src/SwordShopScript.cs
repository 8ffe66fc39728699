/*
 * Runs one row of the sword shop, whose sword index is its sibling position and selects entries
 * from the shopManager arrays. init redraws the whole row from those arrays, the sword level
 * stored in PlayerPrefs and gameManager.Money. Update calls init every frame, so prices and
 * affordability sprites follow money changes without events. Click handlers hand buying,
 * upgrading, equipping and auto flip to shopManager and then redraw. Equipping redraws every
 * sibling row, then either defers the sword change while gameManager.isTurnOn or spawns the sword
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordShopScript : MonoBehaviourHelper
{
    /// <summary>
    /// The inspector value is replaced by the sibling index in Start and OnEnable, so reordering
    /// rows changes which sword a row shows.
    /// </summary>
    [Header("Sword Index")]public int number;

    [SerializeField]Text swordName;
    [SerializeField]public Text swordAmountPerFlip;

    [SerializeField]public Text buyOrUpgradeText;
    [SerializeField]public Text upgradeCost;
    public Image BuyOrUpgradeBG;

    public Image AutoFlipBG;
    [SerializeField]public Text swordLevelText;
    [SerializeField]public Text autoFlipCost;
    public Text autoFlipTitle;
    public Text autoFlippingTitle;
    public Toggle autoFlippingOnToggle;

    [SerializeField]public Image swordImage;
    [SerializeField]public Image SwordBG;

    public Color normalColor;
    public Color grayOutColor;

    public Sprite autoFlipNotEnoughImage;
    public Sprite autoFlippingImage;
    public Sprite autoFlipImage;
    public Sprite autoFlippingMiddleImage;
    public Sprite upgradeImage;
    public Sprite upgradeNotEnoughImage;
    public Sprite middleNotEnough;
    public Sprite middleNormalImage;

    void Start()
    {
        number = transform.GetSiblingIndex();
        init();
    }

    void OnEnable()
    {
        number = transform.GetSiblingIndex();
    }

    void Update()
    {
        init();
    }

    public void init()
    {
        if(autoFlippingOnToggle)
            autoFlippingOnToggle.gameObject.SetActive(false);
        autoFlippingTitle.transform.localPosition = new Vector3(-0.7f, -5.6f, 0);
        // Captions come from the current language's row of uiTextsLang; column 5 is the auto flip
        // caption and column 6 the auto flipping caption shown instead while active.
        autoFlipTitle.text = LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 5];
        autoFlippingTitle.text = LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 6];

        swordName.text = gameManager.shopManager.SwordNameArray[number];

        swordImage.sprite = gameManager.shopManager.SwordImage[number];

        upgradeCost.text = CommonMethods.getFormattedUpgradePrice(gameManager.shopManager.SwordUpgradeCost[number]) + "";
        // Reward is base reward plus increment times (level - 1), with level defaulting to 1.
        // Example: base 10, increment 5, level 3 gives 10 + 5 * 2 = 20.
        swordAmountPerFlip.text = CommonMethods.getFormattedAmount(gameManager.shopManager.SwordFlipReward[number] + (gameManager.shopManager.RewardIncrement[number] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[number] + Constants.SWORD_LEVEL, 1) -1)));

        swordLevelText.text = PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[number] + Constants.SWORD_LEVEL, 0) + "";
        // Levels of three digits or more shrink the level font to 26.
        if(PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[number] + Constants.SWORD_LEVEL, 0) > 99)
        {
            swordLevelText.fontSize = 26;
        }
        // checking if sword is already purchased
        if (gameManager.shopManager.isSwordPurchased(number))
        {
            buyOrUpgradeText.text = LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 4];
            // Upgrade price is the base cost times upgradeModifier raised to the current level.
            // Example: cost 100, modifier 1.5, level 2 gives 225. The same expression on the next
            // line decides affordability.
            upgradeCost.text = CommonMethods.getFormattedUpgradePrice(gameManager.shopManager.SwordUpgradeCost[number] * Mathf.Pow(gameManager.shopManager.upgradeModifier, PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[number] + Constants.SWORD_LEVEL, 1))) + "";

            if (gameManager.Money < gameManager.shopManager.SwordUpgradeCost[number]*Mathf.Pow(gameManager.shopManager.upgradeModifier, PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[number] + Constants.SWORD_LEVEL, 1)))
            {
                BuyOrUpgradeBG.sprite = upgradeNotEnoughImage;
            }
            else
            {
                BuyOrUpgradeBG.sprite = upgradeImage;
            }
        }
        else
        {
            buyOrUpgradeText.text = LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 3];
            // Before purchase, the unscaled base cost is both the buy price and the affordability
            // threshold.
            if (gameManager.Money < gameManager.shopManager.SwordUpgradeCost[number])
            {
                BuyOrUpgradeBG.sprite = upgradeNotEnoughImage;
                SwordBG.sprite = middleNotEnough;
            }
            else
            {
                BuyOrUpgradeBG.sprite = upgradeImage;
                SwordBG.sprite = middleNormalImage;
            }
        }
        // The auto flip branch below resets this colour to normal, so an auto flipping sword never
        // shows as greyed even when equipped.
        if(gameManager.shopManager.isSwordEquipped(number))
        {
            SwordBG.color = grayOutColor;
        }
        else
        {
            SwordBG.color = normalColor;
        }


        // Unity's object truth test skips this when the cost text is unassigned.
        if(autoFlipCost)
        {
            autoFlipCost.text = CommonMethods.getFormattedAmount(gameManager.shopManager.SwordAutoFlipCost[number])+"";
        }
        // if sword is on auto flip, display Auto Flip button as continuous.
        if (gameManager.shopManager.isSwordAutoFlip(number))
        {
            autoFlipCost.enabled = false;
            autoFlipTitle.enabled = false;
            AutoFlipBG.sprite = autoFlippingImage;
            autoFlippingTitle.enabled = true;
            SwordBG.color = normalColor;
            SwordBG.sprite = autoFlippingMiddleImage;

            swordAmountPerFlip.color = Color.white;
        }
        else
        {
            // if sword is not in auto flip, check money amount to display cost or Not enough.
            if (gameManager.Money >= gameManager.shopManager.SwordAutoFlipCost[number])
            {
                autoFlipCost.enabled = true;
                autoFlipTitle.enabled = true;
                autoFlippingTitle.enabled = false;
                AutoFlipBG.sprite = autoFlipImage;
                SwordBG.sprite = middleNormalImage;
                autoFlipCost.text = CommonMethods.getFormattedAmount(gameManager.shopManager.SwordAutoFlipCost[number])+"";

                if(autoFlippingOnToggle)
                    autoFlippingOnToggle.gameObject.SetActive(false);
            }
            else
            {
                autoFlipCost.enabled = true;
                autoFlipTitle.enabled = true;
                autoFlippingTitle.enabled = false;
                SwordBG.sprite = middleNormalImage;
                AutoFlipBG.sprite = autoFlipNotEnoughImage;
                autoFlipCost.text = CommonMethods.getFormattedAmount(gameManager.shopManager.SwordAutoFlipCost[number])+"";

                if (autoFlippingOnToggle)
                    autoFlippingOnToggle.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// After a successful purchase, the new sword is equipped at once via swordEquipClick; a failed
    /// call changes nothing until the next Update redraw.
    /// </summary>
    public void swordBuyOrUpgradeClick()
    {
        if (!gameManager.shopManager.isSwordPurchased(number))
        {
            bool swordPurchaseStatus = gameManager.shopManager.purchaseSword(number);
            if (swordPurchaseStatus)
            {
                init();
                swordEquipClick();
            }
        }
        else
        {
            bool swordUpgradeStatus = gameManager.shopManager.upgradeSword(number);
            if (swordUpgradeStatus)
            {
                init();
            }
        }
    }

    public void swordEquipClick()
    {
        // Equipping is blocked only when the sword is auto flip and its auto flip toggle is on.
        if (!gameManager.shopManager.isSwordAutoFlip(number))
            EquipSword(number);
        else
            if (!gameManager.shopManager.isSwordAutoFlipOn(number))
                EquipSword(number);
    }
    public void EquipSword(int number)
    {
        bool swordUpgradeStatus = gameManager.shopManager.equipSword(number);
        if (swordUpgradeStatus)
        {
            // finding all swords to change their status once equip sword action performed.
            SwordShopScript[] swords = transform.parent.GetComponentsInChildren<SwordShopScript>();
            // Every row is refreshed because equipping one sword changes the others' gray state.
            for (int i = 0; i < swords.Length; i++)
            {
                swords[i].init();
            }
            // While a turn is on, the swap is only flagged through changeSword; otherwise the
            // sword is spawned immediately.
            if (gameManager.isTurnOn)
            {
                gameManager.changeSword = true;
            }
            else
            {
                gameManager.spawnSword();
            }
        }
    }
    public void swordAutoFlipClick()
    {
        if (!gameManager.shopManager.isSwordAutoFlip(number))
        {
            Debug.Log("Auto Flip");
            bool swordUpgradeStatus = gameManager.shopManager.autoFlipSword(number);
            if (swordUpgradeStatus)
            {
                init();
                // If the auto flipped sword is the one currently held, the turn is ended and
                // player input is re-enabled.
                gameManager.spawnAutoFlipSowrd(number);

                if (gameManager.swordNumber == number)
                {
                    gameManager.isTurnOn = false;
                    gameManager.inputManager.allowed = true;
                }
            }
        }
        else
        {
            Debug.Log("Sword is already on auto flip.");
        }
    }

    public void OnAutoFlipOnOff()
    {
        // if auto flip on off toggle action performed then change is sword auto flip on or off and spawn sword without any kind of animation.
        Debug.Log("Toggle value : " + autoFlippingOnToggle.isOn);
        // The toggle state is saved before spawning or destroying, so shopManager already reflects
        // the new state when those gameManager calls run.
        gameManager.shopManager.setSwordAutoFlipOnOff(number, autoFlippingOnToggle.isOn);
        if (autoFlippingOnToggle.isOn)
        {
            if (gameManager.shopManager.isSwordEquipped(number))
            {
                // performed this because if auto flip selected the sword will disappear, so do not want to remove this code.
                PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[number] + Constants.IS_EQUIPPED, 0);
                // The equipped flag for this sword is cleared on the line above before spawnSword
                // is called.
                gameManager.spawnSword();
            }
            // if auto flip is on then spawn auto flip sword.
            gameManager.spawnAutoFlipSowrd(number);
        }
        else
            gameManager.destroyAutoFlipSword(number);
    }
}
