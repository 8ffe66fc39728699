/*
 * Renders one entry of the skin selection list and handles switching to it. Display comes from
 * skinsManager and PlayerPrefs: locked skins get the locked background, unlocked ones show a tick
 * when selected or a notification until first used. Selecting a skin saves the current skin's
 * money and time, switches skins, loads the new skin's own money, then rebuilds the shop arrays
 * and the spawned swords. Every sibling entry is refreshed by calling its Start directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkinItemScript : MonoBehaviourHelper {

    public int number;
    public Text tile;
    public Text textToUnLock;
    public Image selectedTick;
    public Image notificationImage;
    public Sprite lockedBG, unLockedBG;
    public Image itemBanner, itemBackground;
    
    // Use this for initialization
    void Start () {
        tile.text = gameManager.skinsManager.skinsNameList[number];

        textToUnLock.text = gameManager.skinsManager.textToUnLock[number];

        // Unity's implicit bool check is false for a missing sprite, in which case the banner is
        // tinted black instead.
        if(gameManager.skinsManager.skinBanners[number])
        {
            itemBanner.sprite = gameManager.skinsManager.skinBanners[number];
        }
        else
        {
            itemBanner.color = Color.black;
        }


        if (gameManager.skinsManager.isSkinUnLocked(number))
        {
            itemBackground.sprite = unLockedBG;
            if (gameManager.skinsManager.isSkinSelected(number))
            {
                selectedTick.enabled = true;
                notificationImage.enabled = false;
            }
            else
            {
                selectedTick.enabled = false;
                if (PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[number] + Constants.IS_USED, 0) == 1)
                {
                    notificationImage.enabled = false;
                }
                else
                {
                    notificationImage.enabled = true;
                }
            }
        }
        else
        {
            // For locked skins the tick and notification images are left in whatever state they
            // already had.
            itemBackground.sprite = lockedBG;
        }

    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnEnable()
    {
        // Re-running Start refreshes the entry each time the panel is shown; on first activation
        // it runs twice because Unity also calls Start.
        Start();
    }

    public void selectSkin()
    {
        if (gameManager.skinsManager.isSkinUnLocked(number) && !gameManager.skinsManager.isSkinSelected(number))
        {
            for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
            {
                if (gameManager.skinsManager.isSkinSelected(i))
                {
                    // Money is kept per skin: the outgoing skin's balance and the current time are
                    // saved under keys suffixed with its name.
                    PlayerPrefs.SetString(Constants.MONEY + "_" + gameManager.skinsManager.skinsNameList[i], gameManager.Money.ToString());
                    DateTime currentTime = System.DateTime.Now;
                    PlayerPrefs.SetString(Constants.QUIT_TIME + "_" + gameManager.skinsManager.skinsNameList[i], currentTime.ToString());

                    Debug.Log(Constants.QUIT_TIME + "_" + gameManager.skinsManager.skinsNameList[i] + " : " + currentTime.ToString());
                }
            }

            bool result = gameManager.skinsManager.selectSkin(number);
            if (result)
            {
                PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[number] + Constants.IS_USED, 1);

                SkinItemScript[] itemList = this.gameObject.transform.parent.GetComponentsInChildren<SkinItemScript>();
                for (int i = 0; i < itemList.Length; i++)
                {
                    // Siblings are refreshed so the old selection loses its tick and the new one
                    // gains it.
                    itemList[i].Start();
                }


                for (int i = 0; i < gameManager.skinsManager.skinsNameList.Length; i++)
                {
                    if (gameManager.skinsManager.isSkinSelected(i))
                    {
                        // The newly selected skin's saved balance replaces Money, defaulting to 0;
                        // switching from a skin holding 500 to one saved at 1200 leaves Money at
                        // 1200 with 500 stored for the old skin.
                        gameManager.Money = Convert.ToDouble(PlayerPrefs.GetString(Constants.MONEY + "_" + gameManager.skinsManager.skinsNameList[i], "0"));
                    }
                }

                gameManager.uiManager.setMoneyHUD(gameManager.Money);

                gameManager.DestroyAutoFlipSwords();
                // SetUpLists runs before the spawn calls so that the shop's active arrays already
                // belong to the new category when they run.
                gameManager.shopManager.SetUpLists();
                gameManager.spawnSword();
                gameManager.spawnAutoFlipSwords();

                gameManager.skinPanelScript.closePanelPress();
                gameManager.uiManager.Start();
            }
        }
    }
}
