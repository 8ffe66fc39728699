/*
 * Drives the settings panel's open/close animation and routes its buttons to sound, purchase
 * restore, GDPR and remove-ads actions. Most buttons toggle the panel after acting, so they close
 * it when pressed from an open panel. A GDPR applicability result decides whether the GDPR
 * settings button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingOpenCloseScript : MonoBehaviourHelper {

    public bool isSettingsOpen;
    private Animator animator;

    public GameObject PopUpObject;
    public System.Action onGDPR;
    public System.Action<bool> onGDPRRequestApplicability;
    public GameObject GDPRSettingsButton;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        // OnEnable runs before Start, so the handler is already attached when the delegate is
        // passed here; because delegates are immutable, the SDK receives the handlers subscribed
        // at this moment.
        VoodooSauce.RequestGdprApplicability(onGDPRRequestApplicability);
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnEnable()
    {
        onGDPR += OnGDPRSettings;
        onGDPRRequestApplicability += OnRequestGDPRAvailability;
    }

    void OnDisable()
    {
        onGDPR -= OnGDPRSettings;
        onGDPRRequestApplicability -= OnRequestGDPRAvailability;
    }

    public void ButtonPressSettings()
    {
        // isSettingsOpen must track the animator's state; setting the wrong trigger leaves the
        // panel out of step with the flag.
        if(isSettingsOpen)
        {
            animator.SetTrigger("CloseSettings");
            isSettingsOpen = false;
        }
        else
        {
            animator.SetTrigger("OpenSettings");
            isSettingsOpen = true;
        }
    }

    public void ButtonPressSwitchSound()
    {
        Debug.Log("Sound ON/OFF");

        ButtonPressSettings();
    }

    public void ButtonPressRestoreInAppPurchase()
    {
        Debug.Log("Restore Purchase");

        VoodooSauce.RestorePurchases();

        ButtonPressSettings();
    }

    public void ButtonPressPrivacyPolicy()
    {
        Debug.Log("Privacy Policy");
        
        VoodooSauce.ShowGDPRSettings(onGDPR);

        ButtonPressSettings();
    }

    public void ButtonRemoveAds()
    {
        Debug.Log("Remove Ads");

        // The purchase is only started while the REMOVE_ADS pref is still 0, so a player who
        // already removed ads gets no second purchase prompt.
        if (PlayerPrefs.GetInt(Constants.REMOVE_ADS, 0) == 0)
        {
            VoodooSauce.Purchase("if_remove_ads");
        }
    }

    public void OpenRemoveAdsPopUp()
    {
        PopUpObject.SetActive(true);
        ButtonPressSettings();
    }

    public void CloseRemoveAdsPopUp()
    {
        PopUpObject.SetActive(false);
        // Closing the pop-up also attempts the remove-ads purchase.
        ButtonRemoveAds();
    }
    
    public void OnGDPRSettings()
    {        
        
    }

    /// <summary>
    /// Shows the GDPR settings button exactly when the SDK reports that GDPR applies.
    /// </summary>
    public void OnRequestGDPRAvailability(bool result)
    {        
        if (result)
        {
            GDPRSettingsButton.SetActive(true);
        }
        else
        {
            GDPRSettingsButton.SetActive(false);
        }
    }    
}
