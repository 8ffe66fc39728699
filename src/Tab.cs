/// <summary>
/// The three tabs of the bottom menu; TabsScript records the one shown in GameManager.currentTab.
/// </summary>
public enum Tab
{
    FLIPPERS,
    SHOP,
    PRESTIGE
}
