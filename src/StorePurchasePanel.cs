/// <summary>
/// The store screen's panel; its navigation (OpenCustomize, OpenMainMenu) comes from TransitionPanel.
/// </summary>
public class StorePurchasePanel : TransitionPanel
{
}
