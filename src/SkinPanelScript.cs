/*
 * Drives a three-tab customization panel for skins, backgrounds and grounds, and shows how many
 * entries in the active tab are unlocked, both as a slider and as "unlocked / total" text. Each
 * tab handler turns on only its own tab object and colours its button text with selectedColor. It
 * then sets the title, resets that tab's content panel to a fixed vertical offset and recounts
 * unlocked entries from the matching manager on gameManager. OnEnable always opens on the skins
 * tab, and closing gives input back to gameManager.inputManager before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPanelScript : MonoBehaviourHelper
{
    public Text title;

    public Button skinButton;
    public Button backgroundButton;
    public Button groundButton;
    public GameObject SKIN_TAB;
    public GameObject BACKGROUND_TAB;
    public GameObject GROUND_TAB;

    public Color selectedColor;
    public Color normalColor;

    public Transform SkinsContentPanel;
    public Transform BackgroundContentPanel;
    public Transform GroundContentPanel;

    public Text progressText;
    public Slider slider;

    /// <summary>
    /// Total and unlocked counts for whichever tab was shown last; every handler recomputes both
    /// from zero, so nothing carries over between tabs.
    /// </summary>
    private int sliderMax;
    private int sliderValue;



    private void Start()
    {
        // Background and ground panels take a different vertical offset when gameManager.isIPAD is
        // set, while the skins panel always takes the same one.
        BackgroundContentPanel.localPosition = new Vector3(BackgroundContentPanel.localPosition.x, gameManager.isIPAD ? -558f : -383.8659f, BackgroundContentPanel.localPosition.z);
        GroundContentPanel.localPosition = new Vector3(GroundContentPanel.localPosition.x, gameManager.isIPAD ? -558f : -383.8659f, GroundContentPanel.localPosition.z);
        SkinsContentPanel.localPosition = new Vector3(SkinsContentPanel.localPosition.x, -529.8126f, SkinsContentPanel.localPosition.z);

        // Unity runs OnEnable before Start on first activation, so this repeats the skins count
        // that SKINSButtonPress has just made, and both agree.
        sliderMax = gameManager.skinsManager.skinsNameList.Length;
        sliderValue = 0;
        for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
        {
            if(gameManager.skinsManager.isSkinUnLocked(i))
            {
                sliderValue++;
            }
        }

        // Example: 5 skin names with 2 unlocked gives maxValue 5, value 2 and the text "2 / 5".
        slider.maxValue = sliderMax;
        slider.value = sliderValue;
        progressText.text = sliderValue + " / " + sliderMax;        
    }

    void OnEnable()
    {
        SKINSButtonPress();
    }

    void Update()
    {
    }

    public void SKINSButtonPress()
    {
        SKIN_TAB.SetActive(true);
        BACKGROUND_TAB.SetActive(false);
        GROUND_TAB.SetActive(false);
        // Each tab button needs a Text component on its own GameObject; without one, GetComponent
        // returns null and the colour assignment throws.
        skinButton.GetComponent<Text>().color = selectedColor;
        backgroundButton.GetComponent<Text>().color = normalColor;
        groundButton.GetComponent<Text>().color = normalColor;

        // Only the title text differs per tab; the title shown for the skins tab is set here.
        title.text = "WORLD";
        SkinsContentPanel.localPosition = new Vector3(SkinsContentPanel.localPosition.x, -529.8126f, SkinsContentPanel.localPosition.z);

        sliderMax = gameManager.skinsManager.skinsNameList.Length;
        sliderValue = 0;
        // Counting walks every index of the manager's name list, so the slider maximum is that
        // list's length, including locked entries.
        for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
        {
            if (gameManager.skinsManager.isSkinUnLocked(i))
            {
                sliderValue++;
            }
        }

        slider.maxValue = sliderMax;
        slider.value = sliderValue;
        progressText.text = sliderValue + " / " + sliderMax;
    }

    public void BACKGROUNDButtonPress()
    {
        SKIN_TAB.SetActive(false);
        BACKGROUND_TAB.SetActive(true);
        GROUND_TAB.SetActive(false);
        skinButton.GetComponent<Text>().color = normalColor;
        backgroundButton.GetComponent<Text>().color = selectedColor;
        groundButton.GetComponent<Text>().color = normalColor;

        title.text = "BACKGROUND";
        // The same isIPAD choice as in Start is reapplied on every switch, so a list scrolled
        // earlier returns to its start position.
        BackgroundContentPanel.localPosition = new Vector3(BackgroundContentPanel.localPosition.x, gameManager.isIPAD ? -558f : -383.8659f, BackgroundContentPanel.localPosition.z);

        sliderMax = gameManager.backgroundManager.backgroundNameList.Length;
        sliderValue = 0;
        for (int i = 0; i < gameManager.backgroundManager.backgroundNameList.Length; i++)
        {
            if (gameManager.backgroundManager.isBackgroundUnLocked(i))
            {
                sliderValue++;
            }
        }

        slider.maxValue = sliderMax;
        slider.value = sliderValue;
        progressText.text = sliderValue + " / " + sliderMax;
    }
    public void GROUNDButtonPress()
    {
        SKIN_TAB.SetActive(false);
        BACKGROUND_TAB.SetActive(false);
        GROUND_TAB.SetActive(true);
        skinButton.GetComponent<Text>().color = normalColor;
        backgroundButton.GetComponent<Text>().color = normalColor;
        groundButton.GetComponent<Text>().color = selectedColor;

        title.text = "GROUND";
        GroundContentPanel.localPosition = new Vector3(GroundContentPanel.localPosition.x, gameManager.isIPAD ? -558f : -383.8659f, GroundContentPanel.localPosition.z);

        // With zero ground names, max and value are both 0 and the text reads "0 / 0".
        sliderMax = gameManager.groundManager.groundNameList.Length;
        sliderValue = 0;
        for (int i = 0; i < gameManager.groundManager.groundNameList.Length; i++)
        {
            if (gameManager.groundManager.isGroundUnLocked(i))
            {
                sliderValue++;
            }
        }

        slider.maxValue = sliderMax;
        slider.value = sliderValue;
        progressText.text = sliderValue + " / " + sliderMax;
    }
    public void closePanelPress()
    {
        // Input is re-allowed first, because once the GameObject is deactivated this component no
        // longer runs.
        gameManager.inputManager.allowed = true;
        gameObject.SetActive(false);
    }
}
