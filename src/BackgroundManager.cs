/*
 * Keeps background unlock and selection state in PlayerPrefs, keyed by background name plus a
 * suffix. It applies the selected sprite to the scene background and keeps a badge counting
 * unlocked backgrounds that have not yet been used.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundManager : MonoBehaviourHelper
{

	public string[] backgroundNameList;
	public Sprite[] backgroundList;
	public string[] textToUnLock;
	public Sprite[] backgroundBanners;
	public GameObject notification;
	public Text notificationCount;

	void Start ()
	{
		// Starts from the first sprite as the default; if several IS_EQUIPPED flags are set, the
		// last one in the loop wins.
		gameManager.uiManager.Background.GetComponent<SpriteRenderer> ().sprite = backgroundList [0];

		for (int i = 0; i < (backgroundNameList.Length); i++) {
			if (isBackgroundSelected (i)) {
				gameManager.uiManager.Background.GetComponent<SpriteRenderer> ().sprite = backgroundList [i];
			}
		}
	}

	void Update ()
	{
		// Runs every frame and reads PlayerPrefs for every background each time.
		checkNotification ();
	}

	void checkNotification ()
	{
		int itemsUnLocked = 0;
		for (int i = 0; i < (backgroundNameList.Length); i++) {
			if (isBackgroundUnLocked (i) && PlayerPrefs.GetInt (backgroundNameList [i] + Constants.BACKGROUND + Constants.IS_USED, 0) == 0) {
				itemsUnLocked++;
			}
		}

		if (itemsUnLocked > 0) {
			notification.SetActive (true);
			notificationCount.text = itemsUnLocked + "";
		} else {
			notificationCount.text = "";
			notification.SetActive (false);
		}
	}

	public bool isBackgroundSelected (int number)
	{
		if (PlayerPrefs.GetInt (backgroundNameList [number] + Constants.IS_EQUIPPED, 0) == 1) {
			return true;
		} else {
			return false;
		}
	}

	public bool isBackgroundUnLocked (int number)
	{
		if (PlayerPrefs.GetInt (backgroundNameList [number] + Constants.IS_PURCHASED, 0) == 1) {
			return true;
		} else {
			return false;
		}
	}

	public bool selectBackground (int number)
	{
		// A locked background returns false and nothing changes. Otherwise every flag is cleared
		// first so exactly one stays equipped, and Start reapplies the sprite.
		if (isBackgroundUnLocked (number)) {
			for (int i = 0; i < (backgroundNameList.Length); i++) {
				PlayerPrefs.SetInt (backgroundNameList [i] + Constants.IS_EQUIPPED, 0);
			}

			PlayerPrefs.SetInt (backgroundNameList [number] + Constants.IS_EQUIPPED, 1);
			Start ();
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Writes the purchased flag and always returns true.
	/// </summary>
	public bool unLockBackground (int number)
	{
		PlayerPrefs.SetInt (backgroundNameList [number] + Constants.IS_PURCHASED, 1);
		return true;
	}

	/// <summary>
	/// Does the same as selectBackground but skips the unlock check and returns nothing.
	/// </summary>
	public void SelectBackGround(int number)
	{
		for (int i = 0; i < (backgroundNameList.Length); i++) {
			PlayerPrefs.SetInt (backgroundNameList [i] + Constants.IS_EQUIPPED, 0);
		}

		PlayerPrefs.SetInt (backgroundNameList [number] + Constants.IS_EQUIPPED, 1);
		Start ();
	}
}
