/*
 * Sells a time warp for diamonds and pays out a span of earnings at once. Update redraws the
 * title, the price and the button sprite every frame from the current diamond balance. BuyTimeWarp
 * deducts the cost, saves the balance to PlayerPrefs and refreshes the HUD. CalculateTimeWarp then
 * totals the rewards and passes them to uiManager.ShowTimeWarpPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeWarpScript : MonoBehaviourHelper {
    
    public string ItemTitle;
    public string productId;
    public Text ItemTitleText;
    public string DisplayPrice;
    public Text DisplayPriceText;
    public Image ItemBG;
    public Image ButtonBG;
    public Sprite EnabledBG, EnabledButton, DisabledBG, DisabledButton, UnavailableButton;

    public double time_warp_seconds;
    public int cost_diamonds;
    
    void Start () {
    }
    
    void Update () {
        ItemTitleText.text = ItemTitle;
        DisplayPriceText.text = DisplayPrice;

        // The check uses >=, so a balance exactly equal to cost_diamonds counts as affordable,
        // here and in BuyTimeWarp.
        if(gameManager.diamonds >= cost_diamonds){
            ButtonBG.sprite = EnabledButton;
        }else{
            ButtonBG.sprite = UnavailableButton;
        }
    }

    public void BuyTimeWarp(){
        if(gameManager.diamonds >= cost_diamonds){
            gameManager.diamonds = gameManager.diamonds - cost_diamonds;
            PlayerPrefs.SetInt(Constants.DIAMONDS, gameManager.diamonds);
            gameManager.uiManager.setDiamondsHUD(gameManager.diamonds);
            CalculateTimeWarp();
        }else{
            Debug.Log("Not Enough Diamonds");
        }
    }

    void CalculateTimeWarp(){
        double earnings = time_warp_seconds;

        double time_warp_earning = 0;

        // The cast applies before the division, so 23.9 seconds becomes 23 / 5 = 4 flips.
        int numberOfFlip = (int)earnings / 5;

        Debug.Log("Number of flips : "+numberOfFlip);

        for(int i = 0; i < gameManager.shopManager.SwordNameArray.Length; i++){
            // A sword counts only if its saved auto-flip flag is 1 and the shop manager also
            // reports auto flip on.
            if(PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[i] + Constants.IS_AUTO_FLIP, 0) == 1 && gameManager.shopManager.isSwordAutoFlipOn(i)){

                // An unsaved level defaults to 1, which adds no increment. For example, 4 flips
                // with reward 10, increment 2 and level 3 earn 4 * (10 + 2 * 2) = 56 before the
                // multiplier.
                double time_warp_earning_log = numberOfFlip * (gameManager.shopManager.SwordFlipReward[i] + gameManager.shopManager.RewardIncrement[i] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[i] + Constants.SWORD_LEVEL,1)- 1));

                Debug.Log("Sword Name : "+gameManager.shopManager.SwordNameArray[i]+ " - Earned : " + time_warp_earning_log);

                time_warp_earning += time_warp_earning_log * CommonMethods.GetPermanentMultiplier();
            }
        }

        Debug.Log("Time Wrap Earning : "+time_warp_earning);
        gameManager.uiManager.ShowTimeWarpPanel(time_warp_earning);
    }

}
