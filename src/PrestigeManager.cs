/*
 * Runs the confirmation dialog for prestige purchases. ShowConfirmation opens the dialog, binds
 * Unlock to the chosen item number and binds Not Now to closing it. Unlock resets money and sword
 * progress, saves the item as owned, rebuilds the sword objects and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeManager : MonoBehaviourHelper
{
    /// <summary>
    /// Item names used as PlayerPrefs key prefixes, indexed by each PrestigeItemScript's
    /// ItemNumber.
    /// </summary>
    public string[] ItemNameArray;
    public GameObject[] PrestigeItemPrefabs;

    public float[] prestigeSwordXPositions;
    public float[] prestigeSwordResetPosition;

    public GameObject PrestigeConfirmationDialog;
    public Button UnlockButton;
    public Button NotNowButton;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowConfirmation(int ItemNumber)
    {
        PrestigeConfirmationDialog.SetActive(true);
        // Earlier listeners are removed so that one Unlock click applies only to the item that
        // opened the dialog this time; the lambda captures this call's ItemNumber.
        UnlockButton.onClick.RemoveAllListeners();
        NotNowButton.onClick.RemoveAllListeners();
        UnlockButton.onClick.AddListener(() => OwnPrestigeSword(ItemNumber));
        NotNowButton.onClick.AddListener(() => DismissDialog());
    }

    public void DismissDialog()
    {
        PrestigeConfirmationDialog.SetActive(false);
    }

    /// <summary>
    /// All swords are cleared first and sword 0 is restored afterwards, so the two blocks must stay
    /// in this order. Destroy takes effect at frame end, and the objects were collected before
    /// spawning, so the newly spawned swords are not removed.
    /// </summary>
    private void OwnPrestigeSword(int ItemNumber)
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

        DismissDialog();
    }
}
