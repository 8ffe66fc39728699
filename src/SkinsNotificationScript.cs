using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Combined badge counting every skin, background and ground that is unlocked but still has IS_USED
/// at 0.
/// </summary>
public class SkinsNotificationScript : MonoBehaviourHelper
{
    public GameObject notification;
    public Text notificationCount;

    void Start()
    {
        
    }

    void Update()
    {
        // This recounts three PlayerPrefs lists every frame.
        checkNotification();
    }

    private void checkNotification()
    {
        int notificationAmount = 0;
        // checking each skin for if it is unlocked and not currently used, if so increase notification amount.
        for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
        {            
            if (gameManager.skinsManager.isSkinUnLocked(i) && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[i] + Constants.IS_USED, 0) == 0)
            {
                notificationAmount++;
            }
        }
        // checking each background for if it is unlocked and not currently used, if so increase notification amount.
        for (int i = 0; i < gameManager.backgroundManager.backgroundNameList.Length; i++)
        {
            // Background and ground keys put Constants.BACKGROUND or Constants.GROUND between the
            // name and IS_USED. This keeps an item sharing a name with a skin on its own flag,
            // since skin keys have no infix.
            if (gameManager.backgroundManager.isBackgroundUnLocked(i) && PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[i] + Constants.BACKGROUND + Constants.IS_USED, 0) == 0)
            {
                notificationAmount++;
            }
        }
        // checking each ground for if it is unlocked and not currently used, if so increase notification amount.
        for (int i = 0; i < gameManager.groundManager.groundNameList.Length; i++)
        {
            if (gameManager.groundManager.isGroundUnLocked(i) && PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[i] + Constants.GROUND + Constants.IS_USED, 0) == 0)
            {
                notificationAmount++;
            }
        }

        // The displayed number is the sum over all three categories. For example, 2 skins, 1
        // background and 0 grounds give "3".
        if (notificationAmount > 0)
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
}
