/*
 * Debug panel whose buttons change money, sword unlocks, background colour and the always-perfect
 * flag on gameManager. Each button closes the panel afterwards by deactivating its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatScript : MonoBehaviourHelper {

	public InputField colourInput;
	public InputField cashInput;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnResetButtonClick()
	{
		// Reset clears the purchase, level, equip and auto-flip flags of every sword, then
		// re-grants and equips the first sword at level 1, so it is owned and equipped afterwards.
		gameManager.Money = (double)0;
		gameManager.uiManager.setMoneyHUD (gameManager.Money);
		gameManager.alwaysPerfect = false;
		gameManager.uiManager.changeBackgroundColour ("000000FF");

		for (int i = 0; i < (gameManager.shopManager.SwordNameArray.Length); i++) {
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.IS_PURCHASED, 0);
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.SWORD_LEVEL, 1);
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.IS_EQUIPPED, 0);
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.IS_AUTO_FLIP, 0);
		}
		PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [0] + Constants.IS_PURCHASED, 1);
		PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [0] + Constants.IS_EQUIPPED, 1);
		PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [0] + Constants.SWORD_LEVEL, 1);
		// Existing auto-flip swords are destroyed before spawnAutoFlipSwords, so none outlive the
		// cleared IS_AUTO_FLIP flags.
		AutoFlipScript[] autoFlipScripts = FindObjectsOfType<AutoFlipScript> ();
		for (int i = 0; i < (autoFlipScripts.Length); i++) {
			if (autoFlipScripts [i]) {
				Destroy (autoFlipScripts [i].gameObject);
			}
		}
		gameManager.spawnAutoFlipSwords ();
		gameManager.spawnSword ();
		OnCloseButtonClick ();
	}

	public void OnUnlockAllKnivesClick()
	{
		for (int i = 0; i < (gameManager.shopManager.SwordNameArray.Length); i++) {
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.IS_PURCHASED, 1);
			// Unlocking every sword also resets each sword's level to 1.
			PlayerPrefs.SetInt (gameManager.shopManager.SwordNameArray [i] + Constants.SWORD_LEVEL, 1);
		}
		gameManager.spawnSword ();
		OnCloseButtonClick ();
	}

	public void OnUpdateCashButtonClick()
	{
		double cash;
		// Text that does not parse as a double leaves the money unchanged, though the panel still
		// closes.
		if (double.TryParse (cashInput.text, out cash)) {
			gameManager.Money = cash;
			gameManager.uiManager.setMoneyHUD (gameManager.Money);
		}
		OnCloseButtonClick ();
	}

	public void OnUpdateBGColourClick()
	{
		gameManager.uiManager.changeBackgroundColour (colourInput.text);
		OnCloseButtonClick ();
	}

	public void OnAlwaysPerfectButtonClick()
	{
		// This toggles the flag, so a second press turns always-perfect back off.
		gameManager.alwaysPerfect = !gameManager.alwaysPerfect;
		gameManager.uiManager.hideUIOnAlwaysPerfect ();
		OnCloseButtonClick ();
	}

	public void OnCloseButtonClick()
	{
		gameObject.SetActive (false);
	}
}
