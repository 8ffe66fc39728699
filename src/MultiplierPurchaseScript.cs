/*
 * Shop entry that sells a permanent multiplier for diamonds and records the purchase in
 * PlayerPrefs under a key built from ItemTitle. Update repaints the button every frame from that
 * flag and the diamond balance. PurchaseMultiplier checks both again before charging.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;

public class MultiplierPurchaseScript : MonoBehaviourHelper
{
	public string ItemTitle;
	public string productId;
	public string DisplayPrice;
	public Text ItemTitleText;
	public Text DisplayPriceText;
	public Image ItemBG;
	public Image ButtonBG;
	public Sprite EnabledBG;
	public Sprite EnabledButton;
	public Sprite DisabledBG;
	public Sprite DisabledButton;
	public Sprite UnavailableButton;
	public int multiplier;
	public int cost_diamonds;

	void Start()
	{
		ItemTitleText.text = ItemTitle;
		DisplayPriceText.text = DisplayPrice;
	}

	void Update()
	{
		if (PlayerPrefs.GetInt(Constants.PERMANENT_MULTIPLIER + ItemTitle, 0) == 1)
		{
			ButtonBG.sprite = DisabledButton;
			if (ButtonBG.GetComponent<Button>())
			{
				// Removing the Button makes a bought item unclickable, and the check above avoids
				// repeated Destroy calls on later frames.
				Destroy(ButtonBG.transform.GetComponent<Button>());
			}
		}
		else
		{
			if (gameManager.diamonds >= cost_diamonds)
			{
				ButtonBG.sprite = EnabledButton;
			}
			else
			{
				ButtonBG.sprite = UnavailableButton;
			}
		}
	}

	public void PurchaseMultiplier()
	{
		if (PlayerPrefs.GetInt(Constants.PERMANENT_MULTIPLIER + ItemTitle, 0) == 0)
		{
			if (gameManager.diamonds >= cost_diamonds)
			{
				PlayerPrefs.SetInt(Constants.PERMANENT_MULTIPLIER + ItemTitle, 1);

				// A stored total of 1 counts as none bought, so the first purchase replaces it and
				// later ones add to it. Buying x2 and then x3 stores 2, then 5.
				CommonMethods.SetPermanentMultiplier(CommonMethods.GetPermanentMultiplier() == 1 ? multiplier : (CommonMethods.GetPermanentMultiplier() + multiplier));

				gameManager.diamonds -= cost_diamonds;
				// The new balance is saved and shown at once.
				PlayerPrefs.SetInt(Constants.DIAMONDS, gameManager.diamonds);
				gameManager.uiManager.setDiamondsHUD(gameManager.diamonds);
			}
			else
			{
				Debug.Log("Not Enough Diamonds");
			}
		}
		else
		{
			Debug.Log("Item Already Purchased.");
		}
	}
}
