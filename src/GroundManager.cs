/*
 * Keeps each ground's unlock, equip and use flags in PlayerPrefs, keyed by its name in
 * groundNameList, and paints the equipped ground's three sprites onto the wood renderers held by
 * gameManager.uiManager. The sprite arrays run parallel to groundNameList, so index i in each one
 * refers to the same ground. Every frame the badge is refreshed from the flags. Selecting a ground
 * rewrites the equip flags and then runs Start again to repaint.
 */
using UnityEngine;

public class GroundManager : MonoBehaviourHelper
{
    public string[] groundNameList;
    public string[] textToUnLock;

    public Sprite[] woodBGList;
    public Sprite[] woodInFrontList;
    public Sprite[] woodInFrontAutoFlipList;
    public Sprite[] groundBanners;

    public GameObject notification;
    public UnityEngine.UI.Text notificationCount;

    // Start is called before the first frame update
    void Start()
    {
        // Index 0 is applied first and stays as the fallback when no ground is flagged as
        // equipped.
        gameManager.uiManager.WoodBG.GetComponent<SpriteRenderer>().sprite = woodBGList[0];
        gameManager.uiManager.WoodInFront.GetComponent<SpriteRenderer>().sprite = woodInFrontList[0];
        gameManager.uiManager.WoodInFrontAutoFlip.GetComponent<SpriteRenderer>().sprite = woodInFrontAutoFlipList[0];
        // If more than one ground is flagged as equipped, the last one in the list wins.
        for (int i=0; i<groundNameList.Length; i++)
        {
            if(isGroundSelected(i))
            {
                gameManager.uiManager.WoodBG.GetComponent<SpriteRenderer>().sprite = woodBGList[i];
                gameManager.uiManager.WoodInFront.GetComponent<SpriteRenderer>().sprite = woodInFrontList[i];
                gameManager.uiManager.WoodInFrontAutoFlip.GetComponent<SpriteRenderer>().sprite = woodInFrontAutoFlipList[i];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        checkNotification();
    }

    void checkNotification()
    {
        int count = 0;
        for (int i = 0; i < groundNameList.Length; i++)
        {
            if (isGroundUnLocked(i))
            {
                // Counts grounds that are unlocked but whose used flag is still 0. With three
                // grounds where only ground 1 is unlocked and unused and ground 2 is unlocked and
                // used, count is 1 and the badge shows "1".
                if (PlayerPrefs.GetInt(groundNameList[i] + Constants.GROUND + Constants.IS_USED, 0) == 0)
                {
                    count++;
                }
            }
        }
        // When the count is zero, the text is cleared before the badge is hidden.
        if(count>0)
        {
            notification.SetActive(true);
            notificationCount.text = count + "";
        }
        else
        {
            notificationCount.text = "";
            notification.SetActive(false);
        }
    }

    public bool isGroundSelected(int number)
    {
        if (PlayerPrefs.GetInt(groundNameList[number]+ Constants.GROUND + Constants.IS_EQUIPPED, 0) == 1)
        {
            return true;
        }
        return false;
    }

    public bool isGroundUnLocked(int number)
    {
        if (PlayerPrefs.GetInt(groundNameList[number] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false and changes nothing when the ground is locked. Otherwise it clears every equip
    /// flag, so only the chosen ground stays set.
    /// </summary>
    public bool selectGround(int number)
    {
        if (isGroundUnLocked(number))
        {
            // reset all grounds to not equipped
            for (int i=0; i < groundNameList.Length; i++)
            {
                PlayerPrefs.SetInt(groundNameList[i] + Constants.GROUND + Constants.IS_EQUIPPED, 0);
            }

            PlayerPrefs.SetInt(groundNameList[number] + Constants.GROUND + Constants.IS_EQUIPPED, 1);

            // Start runs again here so the new ground's sprites appear at once.
            Start();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sets the purchased flag with no cost check and always returns true.
    /// </summary>
    public bool unLockGround(int number)
    {
        PlayerPrefs.SetInt(groundNameList[number] + Constants.GROUND + Constants.IS_PURCHASED, 1);
        return true;
    }

    /// <summary>
    /// Works like selectGround, but with no unlock check and no result.
    /// </summary>
    public void SelectGround(int number)
    {
        for (int i = 0; i < groundNameList.Length; i++)
        {
            PlayerPrefs.SetInt(groundNameList[i] + Constants.GROUND + Constants.IS_EQUIPPED, 0);
        }

        PlayerPrefs.SetInt(groundNameList[number] + Constants.GROUND + Constants.IS_EQUIPPED, 1);

        Start();
    }

}
