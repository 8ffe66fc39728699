/*
 * Switches between the sword, shop and prestige sections of the UI. Each tab handler activates its
 * own section and deactivates the other two. It then moves that section's content panel to a fixed
 * local x position and records the choice in gameManager.currentTab.
 */
using UnityEngine;

public class TabsScript : MonoBehaviourHelper {

	public GameObject swordUI;
    public GameObject shopUI;
    public GameObject prestigeUI;

    public GameObject swordContentPanel;
    public GameObject shopContentPanel;
    public GameObject prestigeContentPanel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void FlippersTabPress(){
        swordUI.SetActive(true);
        shopUI.SetActive(false);
        prestigeUI.SetActive(false);

        // The panel is repositioned on every press, so it returns to the same spot whatever offset
        // it was left at.
        swordContentPanel.transform.localPosition = new Vector3(7265.013f, 0f, 0f);

        gameManager.currentTab = Tab.FLIPPERS;
    }

    public void ShopTabPress(){
        swordUI.SetActive(false);
        shopUI.SetActive(true);
        prestigeUI.SetActive(false);

        shopContentPanel.transform.localPosition = new Vector3(3170.02f, 0f, 0f);

        gameManager.currentTab = Tab.SHOP;
    }

    public void PrestigeTabPress(){
        swordUI.SetActive(false);
        shopUI.SetActive(false);
        prestigeUI.SetActive(true);

        prestigeContentPanel.transform.localPosition = new Vector3(440.0016f, 0f, 0f);

        gameManager.currentTab = Tab.PRESTIGE;
    }
}
