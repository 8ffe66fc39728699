/*
 * One entry in the ground selection list, showing a ground's name, banner and a locked or unlocked
 * background. It shows a tick when the ground is selected and a notification badge until the
 * player has picked that ground once. It also shows unlock progress text. Start does the whole
 * refresh; it reruns from OnEnable and, after a selection, on every sibling entry so the ticks
 * stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundItemScript : MonoBehaviourHelper
{

    public int number;
    public Text tile;
    public Text textToUnLock;
    public Image selectedTick;
    public Image notificationImage;
    public Sprite lockedBG, unLockedBG;
    public Image itemBanner, itemBackground;
    // Use this for initialization
    void Start()
    {

        // number indexes the ground manager's parallel lists: names, banners and unlock text.
        tile.text = (gameManager.groundManager.groundNameList[number]);

        if (gameManager.groundManager.groundBanners[number] != null)
        {
            itemBanner.sprite = gameManager.groundManager.groundBanners[number];

        }
        else {
            // With no banner sprite, the image is tinted black instead.
            itemBanner.color = Color.black;
        }
        if (gameManager.groundManager.isGroundUnLocked(number))
        {

            itemBackground.sprite = unLockedBG;
            if (gameManager.groundManager.isGroundSelected(number))
            {
                selectedTick.enabled = true;
                notificationImage.enabled = false;

            }
            else {
                selectedTick.enabled = false;
                // The badge shows until IS_USED is set, which selectGround does on a successful
                // pick.
                if (PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[number] + Constants.GROUND + Constants.IS_USED, 0) == 1)
                {
                    notificationImage.enabled = false;
                }
                else
                {
                    notificationImage.enabled = true;
                }
            }

        }
        else {
            itemBackground.sprite = lockedBG;
        }
        showProgress();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnEnable()
    {
        // Rerunning Start whenever the entry is enabled refreshes it from saved state each time
        // the panel reopens.
        Start();
    }


    public void selectGround()
    {
        if (gameManager.groundManager.isGroundUnLocked(number))
        {
            // Continues only if the ground manager reports success. Then every GroundItemScript
            // under the same parent reruns Start, which moves the tick to the new choice.
            if (gameManager.groundManager.selectGround(number))
            {
                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[number] + Constants.GROUND + Constants.IS_USED, 1);
                GroundItemScript[] profiles = this.gameObject.transform.parent.GetComponentsInChildren<GroundItemScript>();
                for (int i = 0; i < profiles.Length; i++)
                {
                    profiles[i].Start();
                }
            }
        }
    }

    public void showProgress() {
        // Counters are capped at their target. For example, a GAMES_COUNT of 37 on entry 9 shows
        // "37 / 500" above "GAMES", and 2600 shows "500 / 500". Entries 2, 6 and 7 use fixed text
        // from the ground manager, and numbers not listed leave the text unchanged. The targets
        // for entries 1, 4 and 9 match the launch counts at which GameManager's Start unlocks
        // those grounds.
        if (number == 1)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) < 2000 ? PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) + "" : "2000") + " / 2000" + "\n" + "GAMES";
        }
        else if (number == 2)
        {
            textToUnLock.text = (gameManager.groundManager.textToUnLock[number]);
        }
        else if (number == 3)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) < 5000 ? PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) + "" : "5000") + " / 5000" + "\n" + "PERFECTS";
        }
        else if (number == 4)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) < 10 ? PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) + "" : "10") + " / 10" + "\n" + "GAMES";

        }
        else if (number == 5)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) < 1000 ? PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) + "" : "1000") + " / 1000" + "\n" + "PERFECTS";

        }
        else if (number == 6)
        {
            textToUnLock.text = (gameManager.groundManager.textToUnLock[number]);
        }
        else if (number == 7)
        {
            textToUnLock.text = (gameManager.groundManager.textToUnLock[number]);

        }
        else if (number == 8)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) < 10 ? PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) + "" : "10") + " / 10" + "\n" + "PERFECTS";
        }
        else if (number == 9)
        {
            textToUnLock.text = (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) < 500 ? PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) + "" : "500") + " / 500" + "\n" + "GAMES";
        }
        else if (number == 10)
        {
            // Uses GameManager's in-memory streak, so the shown progress follows the current run.
            // Once the ground is unlocked, it shows the full 6 / 6.
            if (!gameManager.groundManager.isGroundUnLocked(10)) {
                textToUnLock.text = (gameManager.perfectFlipInARow < 6 ? gameManager.perfectFlipInARow + "" : "6") + " / 6" + "\n" + "Perfect in a Row";
            }
            else {
                textToUnLock.text = "6 / 6" + "\n" + "Perfect in a Row";

            }
        }
    }
}
