/*
 * Tracks per-skin state in PlayerPrefs, using keys made from each skinsNameList entry plus a
 * Constants suffix. IS_PURCHASED marks a skin unlocked, IS_EQUIPPED marks it selected, and IS_USED
 * is only read here, to drive a notification badge. Every frame, Update counts skins that are
 * unlocked but not marked used, and shows that count on the badge or hides the badge at zero.
 * Selecting a skin clears the equipped flag on every skin and sets it on one. Start is then rerun
 * so uiManager refreshes the skin button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsManager : MonoBehaviourHelper
{
    /// <summary>
    /// An index into this array is the skin number used by every method, and each name is the key
    /// prefix, so renaming an entry stops its saved values from being read.
    /// </summary>
    public string[] skinsNameList;
    public string[] textToUnLock;
    public Sprite[] skinBanners;

    public GameObject notification;
    public Text notificationCount;

    void Start()
    {
        gameManager.uiManager.showSkinButton();

        // Needs textToUnLock to have at least three entries; these two slots are overwritten each
        // time Start runs, including reruns from selectSkin and SelectSkin.
        textToUnLock[1] = "Unlock Pinko Ice Cream";
        textToUnLock[2] = "Unlock Dazzle Knife";
    }
    
    void Update()
    {
        checkNotification();
    }

    private void checkNotification()
    {
        int notificationAmount = 0;
        for (int i = 0; i < skinsNameList.Length; i++)
        {
            // checking each skin for if it is unlocked and not currently used, if so increase notification amount.
            if(isSkinUnLocked(i) && PlayerPrefs.GetInt(skinsNameList[i] + Constants.IS_USED, 0) == 0)
            {
                notificationAmount++;
            }
        }
        // Example: 3 unlocked skins, one already marked used, shows the badge with "2".
        if(notificationAmount > 0)
        {
            notification.SetActive(true);
            notificationCount.text = notificationAmount + "";
        }
        else
        {
            notificationCount.text = string.Empty;
            notification.SetActive(false);
        }
    }

    public bool isSkinSelected(int number)
    {
        // A missing key reads as 0, so a skin never saved counts as not selected; only a stored 1
        // counts.
        if (PlayerPrefs.GetInt(skinsNameList[number] + Constants.IS_EQUIPPED, 0) == 1)
        {
            return true;
        }
        return false;
    }

    public bool isSkinUnLocked(int number)
    {
        if (PlayerPrefs.GetInt(skinsNameList[number] + Constants.IS_PURCHASED, 0) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Refuses locked skins and reports the outcome, whereas SelectSkin below equips any index
    /// without checking the unlocked state.
    /// </summary>
    public bool selectSkin(int number)
    {
            if (isSkinUnLocked(number))
            {
                for (int i = 0; i < skinsNameList.Length; i++)
                {
                    PlayerPrefs.SetInt(skinsNameList[i] + Constants.IS_EQUIPPED, 0);
                }
                PlayerPrefs.SetInt(skinsNameList[number] + Constants.IS_EQUIPPED, 1);
                Debug.Log("Going to start again");
                Start();
                Debug.Log("Going to return true");
                return true;
            }
        Debug.Log("Going to return false");
        return false;
    }

    public bool unLockSkin(int number)
    {
            // Returns true unconditionally; no price or prior state is checked, and repeat calls
            // only rewrite 1.
            PlayerPrefs.SetInt(skinsNameList[number] + Constants.IS_PURCHASED, 1);

            return true;
    }

    public void SelectSkin(int number)
    {
        for (int i = 0; i < skinsNameList.Length; i++)
        {
            PlayerPrefs.SetInt(skinsNameList[i] + Constants.IS_EQUIPPED, 0);
        }
        PlayerPrefs.SetInt(skinsNameList[number] + Constants.IS_EQUIPPED, 1);
        Start();
    }

    public string getSelectedSkin()
    {
        // Scans every skin, so if several are flagged, the highest index wins; with none flagged,
        // it returns the empty string.
        string returningSkin = string.Empty;
        for (int i = 0; i < skinsNameList.Length; i++)
        {
            if (isSkinSelected(i))
            {
                returningSkin = skinsNameList[i];
            }
        }
        return returningSkin;
    }
}
