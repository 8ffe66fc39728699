/*
 * One tile in the background picker. Start fills the title, banner, lock state, selection tick and
 * new-item dot from gameManager.backgroundManager and PlayerPrefs, then writes the unlock
 * progress. OnEnable reruns Start so the tile reflects changes made while it was hidden. Selecting
 * a tile reruns Start on every sibling tile, so only the chosen one keeps its tick.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class BackgroundItemScript : MonoBehaviourHelper
{
	public int number;
	public Text tile;
	public Text textToUnLock;
	public Image selectedTick;
	public Image notificationImage;
	public Sprite lockedBG;
	public Sprite unLockedBG;
	public Image itemBanner;
	public Image itemBackground;

	void Start ()
	{
		tile.text = gameManager.backgroundManager.backgroundNameList [number];

		if (gameManager.backgroundManager.backgroundBanners [number]) {
			itemBanner.sprite = gameManager.backgroundManager.backgroundBanners [number];
		} else {
			itemBanner.color = Color.black;
		}
        
		if (gameManager.backgroundManager.isBackgroundUnLocked (number)) {
			itemBackground.sprite = unLockedBG;

			if (gameManager.backgroundManager.isBackgroundSelected (number)) {
				selectedTick.enabled = true;
				notificationImage.enabled = false;
			} else {
				selectedTick.enabled = false;

				// The dot shows only for unlocked, unselected backgrounds whose
				// name+BACKGROUND+IS_USED key has never been set to 1; selectBackground sets that
				// key.
				if (PlayerPrefs.GetInt (gameManager.backgroundManager.backgroundNameList [number] + Constants.BACKGROUND + Constants.IS_USED, 0) == 1) {
					notificationImage.enabled = false;
				} else {
					notificationImage.enabled = true;
				}
			}
		} else {
			itemBackground.sprite = lockedBG;
		}

		showProgress ();
	}

	void Update ()
	{

	}

	void OnEnable ()
	{
		Start ();   
	}

	public void selectBackground ()
	{
		if (gameManager.backgroundManager.isBackgroundUnLocked (number)) {
			bool isBGSelected = gameManager.backgroundManager.selectBackground (number);

			if (isBGSelected) {
				PlayerPrefs.SetInt (gameManager.backgroundManager.backgroundNameList [number] + Constants.BACKGROUND + Constants.IS_USED, 1);
				// All sibling tiles under the same parent are refreshed, because selecting one
				// background clears the equipped flag of every other.
				BackgroundItemScript[] backgroundItems = transform.parent.gameObject.GetComponentsInChildren<BackgroundItemScript> ();

				for (int i = 0; i < backgroundItems.Length; i++) {
					backgroundItems [i].Start ();
				}
			}
		}
	}

	/// <summary>
	/// Each case clamps a saved counter to its target. For example, GAMES_COUNT 73 shows "50 / 50"
	/// on tile 3 and "73 / 200" on tile 2. Tile 5 uses configured text, and tiles outside 1–10 keep
	/// whatever text they already had.
	/// </summary>
	public void showProgress ()
	{
		if (number == 1) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) < 50 ? PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) + "" : "50") + " / 50" + "\n" + "PERFECTS";
		} else if (number == 2) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) < 200 ? PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) + "" : "200") + " / 200" + "\n" + "GAMES";
		} else if (number == 3) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) < 50 ? PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) + "" : "50") + " / 50" + "\n" + "GAMES";
		} else if (number == 4) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) < 5 ? PlayerPrefs.GetInt (Constants.GAMES_COUNT, 0) + "" : "5") + " / 5" + "\n" + "GAMES";
		} else if (number == 5) {
			textToUnLock.text = gameManager.backgroundManager.textToUnLock [number];
		} else if (number == 6) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) < 1 ? PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) + "" : "1") + " / 1" + "\n" + "PERFECTS";
		} else if (number == 7) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) < 500 ? PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) + "" : "500") + " / 500" + "\n" + "PERFECTS";
		} else if (number == 8) {
			// Tiles 8 and 9 read in-memory streak counters on gameManager rather than PlayerPrefs.
			// Once unlocked, they show the full target whatever the current streak is.
			if (!gameManager.backgroundManager.isBackgroundUnLocked (8)) {
				textToUnLock.text = (gameManager.failedFlipInARow < 20 ? gameManager.failedFlipInARow + "" : "20") + " / 20" + "\n" + "Failed in a Row";
			} else {
				textToUnLock.text = "20 / 20" + "\n" + "Failed in a Row";
			}
		} else if (number == 9) {
			if (!gameManager.backgroundManager.isBackgroundUnLocked (9)) {
				textToUnLock.text = (gameManager.perfectFlipInARow < 3 ? gameManager.perfectFlipInARow + "" : "3") + " / 3" + "\n" + "Perfect in a Row";
			} else {
				textToUnLock.text = "3 / 3" + "\n" + "Perfect in a Row";
			}
		} else if (number == 10) {
			textToUnLock.text = (PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) < 100 ? PlayerPrefs.GetInt (Constants.PERFECT_FLIP_COUNT, 0) + "" : "100") + " / 100" + "\n" + "PERFECTS";
		}
	}


}
