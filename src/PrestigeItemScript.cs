/*
 * Drives one prestige entry in a shop list: it shows the configured title and price and keeps its
 * button in one of three states. The button stays disabled, with an "AVAILABLE WHEN ALL UNLOCKED
 * xN" label, until every sword in shopManager.SwordNameArray is purchased. Once all are purchased
 * it becomes enabled as AVAILABLE, and it is disabled as OWNED whenever this item's saved purchase
 * flag is 1. Update calls Init every frame, so the state follows purchases made while the entry is
 * visible, and a press opens the PrestigeManager confirmation dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeItemScript : MonoBehaviourHelper
{
    public string ItemTitle;
    public string productId;
    public string DisplayPrice;

    public Text ItemTitleText;
    public Text DisplayPriceText;

    /// <summary>
    /// Init recounts this from zero; Start relies on the field starting at 0.
    /// </summary>
    private int purchasedSwordCount;

    public Button AvailableButton;
    public int ItemNumber;

    // Start is called before the first frame update
    void Start()
    {
        ItemTitleText.text = ItemTitle;
        DisplayPriceText.text = DisplayPrice;

        for (int s = 0; s < gameManager.shopManager.SwordNameArray.Length; s++)
        {
            if (gameManager.shopManager.isSwordPurchased(s))
            {
                purchasedSwordCount++;
            }
        }

        if (purchasedSwordCount < gameManager.shopManager.SwordNameArray.Length)
        {
            AvailableButton.interactable = false;

            // The label number is one-based: ItemNumber 0 shows x1, and ItemNumber 2 shows x3.
            int xValue = this.ItemNumber + 1;
            AvailableButton.GetComponentInChildren<Text>().text = "AVAILABLE WHEN ALL UNLOCKED x" + xValue;
        }
        else
        {
            AvailableButton.interactable = true;
            AvailableButton.GetComponentInChildren<Text>().text = "AVAILABLE";
        }

        // Checked last so that ownership overrides the availability result. The key is this item's
        // name in prestigeManager.ItemNameArray plus the purchased suffix, and a missing key reads
        // as 0.
        if (PlayerPrefs.GetInt(gameManager.prestigeManager.ItemNameArray[ItemNumber] + Constants.IS_PURCHASED, 0) == 1)
        {
            AvailableButton.interactable = false;
            AvailableButton.GetComponentInChildren<Text>().text = "OWNED";
        }
    }

    void Update()
    {
        Init();
    }

    public void Init()
    {
        ItemTitleText.text = ItemTitle;
        DisplayPriceText.text = DisplayPrice;

        purchasedSwordCount = 0;
        for (int s = 0; s < gameManager.shopManager.SwordNameArray.Length; s++)
        {
            if (gameManager.shopManager.isSwordPurchased(s))
            {
                purchasedSwordCount++;
            }
        }

        if (purchasedSwordCount < gameManager.shopManager.SwordNameArray.Length)
        {
            AvailableButton.interactable = false;

            int xValue = this.ItemNumber + 1;
            AvailableButton.GetComponentInChildren<Text>().text = "AVAILABLE WHEN ALL UNLOCKED x" + xValue;
        }
        else
        {
            AvailableButton.interactable = true;
            AvailableButton.GetComponentInChildren<Text>().text = "AVAILABLE";
        }

        if (PlayerPrefs.GetInt(gameManager.prestigeManager.ItemNameArray[ItemNumber] + Constants.IS_PURCHASED, 0) == 1)
        {
            AvailableButton.interactable = false;
            AvailableButton.GetComponentInChildren<Text>().text = "OWNED";
        }
    }

    /// <summary>
    /// Only opens the dialog; the reset and the ownership flag are written when the dialog's Unlock
    /// button is pressed.
    /// </summary>
    public void ButtonPressAvailable()
    {
        gameManager.prestigeManager.ShowConfirmation(ItemNumber);
    }

    /// <summary>
    /// Resets progress: money goes to 0, and every sword is set to unpurchased, unequipped, level 1
    /// and without auto flip. Sword 0 is then given back as purchased and equipped; this must come
    /// after the loop, which would otherwise clear it again. Existing AutoFlipScript objects are
    /// destroyed before the swords are spawned anew.
    /// </summary>
    private void OwnPrestigeSword()
    {
        gameManager.Money = 0;
        gameManager.uiManager.setMoneyHUD(gameManager.Money);
        for (int s = 0; s < gameManager.shopManager.SwordNameArray.Length; s++)
        {
            PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[s] + Constants.IS_PURCHASED, 0);
            PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[s] + Constants.SWORD_LEVEL, 1);
            PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[s] + Constants.IS_AUTO_FLIP, 0);
            PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[s] + Constants.IS_EQUIPPED, 0);
        }

        PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[0] + Constants.IS_PURCHASED, 1);
        PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[0] + Constants.IS_EQUIPPED, 1);
        PlayerPrefs.SetInt(gameManager.shopManager.SwordNameArray[0] + Constants.SWORD_LEVEL, 1);

        PlayerPrefs.SetInt(gameManager.prestigeManager.ItemNameArray[ItemNumber] + Constants.IS_PURCHASED, 1);

        AutoFlipScript[] Objects = FindObjectsOfType<AutoFlipScript>();
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i])
            {
                Destroy(Objects[i].gameObject);
            }
        }

        gameManager.spawnSword();
        gameManager.spawnAutoFlipSwords();
    }
}
