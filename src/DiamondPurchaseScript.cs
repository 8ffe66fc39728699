/*
 * Shows one diamond pack's title and price, and starts its purchase by product id through the
 * purchase SDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondPurchaseScript : MonoBehaviourHelper
{
	public string ItemTitle;
	public string productId;
	public string DisplayPrice;
	public Text ItemTitleText;
	public Text DisplayPriceText;
	public int ItemNumber;

	public void Start ()
	{
		ItemTitleText.text = "+" + ItemTitle;
        // Before IAP is initialized, the price comes from the language table, indexed by the
        // current language and ItemNumber.
        DisplayPriceText.text = gameManager.isIAPInitialized ? VoodooSauce.GetLocalizedProductPrice(productId) : LanguageManager.IAPTextsLang[LanguageManager.currentLanguageNumber, ItemNumber];
	}

	void Update ()
	{

	}


	public void PurchaseDiamonds ()
	{
        VoodooSauce.Purchase(productId);
	}
}
