using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the HUD: money and diamonds, the reward and PERFECT texts, the interstitial slider, the
/// item-unlocked pop-up, the earnings panel, the tutorial panels and the arcade mode switch.
/// </summary>
public class UIManager : MonoBehaviourHelper
{
    public GameObject TutorialPanel;
    public GameObject PurchaseTutorialPanel;
    public GameObject AutoFlipTutorialPanel;
    public Text RewardedAmountText;
    public Text PerfectText;
    public GameObject RewardAmountPrefab;
    public GameObject HUDPanel;
    public GameObject Background;
    public GameObject WoodBG;
    public GameObject WoodInFront;
    public GameObject WoodInFrontAutoFlip;

    public Text MoneyText;
    public Text DiamondsText;
    public Slider InterstitialSlider;
    public Text StuckInAmountText;
    public GameObject ItemUnlockedPopUp;
    public GameObject TimeWarpPanel;
    public Text TimeWarpTitleText;
    public Text TimeWarpAmountText;
    public GameObject MenuUI;
    public GameObject SkinButton;

    private bool tutorialSubscribed;

    /// <summary>
    /// Runs at launch and again after a world switch: refreshes the HUD and pays the auto-flip
    /// earnings for the time since the selected world was left.
    /// </summary>
    public void Start()
    {
        if (!tutorialSubscribed)
        {
            InputManager.OnShowTutorial += ShowTutorial;
            tutorialSubscribed = true;
        }
        setMoneyHUD(gameManager.Money);
        setDiamondsHUD(gameManager.diamonds);

        for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
        {
            if (gameManager.skinsManager.isSkinSelected(i))
            {
                // The quit time is written with DateTime's default format, so it is read back the
                // same way.
                string quitTime = PlayerPrefs.GetString(Constants.QUIT_TIME + "_" + gameManager.skinsManager.skinsNameList[i], "");
                DateTime leftAt;
                if (quitTime != "" && DateTime.TryParse(quitTime, out leftAt))
                {
                    double earnings = getAutoFlipEarnings((DateTime.Now - leftAt).TotalSeconds);
                    if (earnings > 0)
                    {
                        showEarnings(earnings, LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 1]);
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        InputManager.OnShowTutorial -= ShowTutorial;
    }

    /// <summary>
    /// One auto-flip every 5 s for each sword that is on auto flip and switched on, as a time warp
    /// pays it.
    /// </summary>
    double getAutoFlipEarnings(double seconds)
    {
        int numberOfFlip = (int)seconds / 5;
        double earnings = 0;
        for (int i = 0; i < gameManager.shopManager.SwordNameArray.Length; i++)
        {
            if (gameManager.shopManager.isSwordAutoFlip(i) && gameManager.shopManager.isSwordAutoFlipOn(i))
            {
                earnings += numberOfFlip * (gameManager.shopManager.SwordFlipReward[i] + gameManager.shopManager.RewardIncrement[i] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[i] + Constants.SWORD_LEVEL, 1) - 1)) * CommonMethods.GetPermanentMultiplier();
            }
        }
        return earnings;
    }

    void ShowTutorial()
    {
        TutorialPanel.SetActive(true);
    }

    public void OnTutorialPanelClick()
    {
        TutorialPanel.SetActive(false);
    }

    public void setMoneyHUD(double money)
    {
        MoneyText.text = CommonMethods.getFormattedAmount(money);
    }

    public void setDiamondsHUD(int diamonds)
    {
        DiamondsText.text = diamonds + "";
    }

    /// <summary>Shows the pop-up for 2 s; a new unlock starts the 2 s again.</summary>
    public void playItemUnlocked()
    {
        ItemUnlockedPopUp.SetActive(true);
        CancelInvoke("hideItemUnlocked");
        Invoke("hideItemUnlocked", 2f);
    }

    void hideItemUnlocked()
    {
        ItemUnlockedPopUp.SetActive(false);
    }

    public void SetStuckInAmount(int amount)
    {
        StuckInAmountText.text = amount + "";
    }

    /// <summary>
    /// One step per missed throw. A full slider empties and, unless ads were removed, an
    /// interstitial is shown.
    /// </summary>
    public void UpdateInterstitialSlider()
    {
        InterstitialSlider.value += 1;
        if (InterstitialSlider.value >= InterstitialSlider.maxValue)
        {
            InterstitialSlider.value = 0;
            if (PlayerPrefs.GetInt(Constants.REMOVE_ADS, 0) == 0)
            {
                VoodooSauce.ShowInterstitial(gameManager.onInterstitialComplete);
            }
        }
    }

    /// <summary>
    /// RAGE MODE: the player's sword goes, the spinning log and the knife generator come, and no
    /// rolling items are spawned.
    /// </summary>
    public void SetRollingWoodModeOn()
    {
        gameManager.rollingWoodMode = true;
        gameManager.rollManager.stopSpawningRolls();
        gameManager.DestroySword();
        SetStuckInAmount(0);
        StuckInAmountText.gameObject.SetActive(true);
        gameManager.rollingWoodScript.gameObject.SetActive(true);
        gameManager.knifeGenerateScript.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends RAGE MODE: spawnSword clears every arcade knife while the log is still shown, then the
    /// log and generator hide, rolls start again and input is allowed.
    /// </summary>
    public void SetRollingWoodModeOff()
    {
        gameManager.rollingWoodMode = false;
        gameManager.spawnSword();
        gameManager.rollingWoodScript.gameObject.SetActive(false);
        gameManager.knifeGenerateScript.gameObject.SetActive(false);
        StuckInAmountText.gameObject.SetActive(false);
        gameManager.rollManager.startSpawningRolls();
        gameManager.inputManager.allowed = true;
    }

    public void ShowTimeWarpPanel(double earnings)
    {
        showEarnings(earnings, LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 0]);
    }

    void showEarnings(double earnings, string title)
    {
        gameManager.Money += earnings;
        setMoneyHUD(gameManager.Money);
        TimeWarpTitleText.text = title;
        TimeWarpAmountText.text = CommonMethods.getFormattedAmount(earnings);
        TimeWarpPanel.SetActive(true);
    }

    /// <summary>
    /// hex is "RRGGBB" or "RRGGBBAA" without the '#'.
    /// </summary>
    public void changeBackgroundColour(string hex)
    {
        Color colour;
        if (ColorUtility.TryParseHtmlString("#" + hex, out colour))
        {
            Camera.main.backgroundColor = colour;
        }
    }

    public void hideUIOnAlwaysPerfect()
    {
        MenuUI.SetActive(!gameManager.alwaysPerfect);
    }

    public void showSkinButton()
    {
        SkinButton.SetActive(true);
    }
}
