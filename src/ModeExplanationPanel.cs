/// <summary>
/// The main menu's explanation of one game mode, shown while the mode tab at tabIndex is the active
/// one, with the button that opens the game in that mode.
/// </summary>
public class ModeExplanationPanel : TransitionPanel
{
	public GameMode gameMode;
	public CustomToggleGroup modeTabs;
	public int tabIndex;
	public PurchasePanel purchasePanel;

	// Shows or hides itself by the active tab instead of appearing at start.
	protected override void Start()
	{
		modeTabs.ActiveToggleChanged += HandleActiveToggleChanged;
		ShowForTab(modeTabs.ActiveToggleIndex);
	}

	private void OnDestroy()
	{
		modeTabs.ActiveToggleChanged -= HandleActiveToggleChanged;
	}

	/// <summary>
	/// The endless mode opens only when the player owns it; otherwise the purchase panel shows.
	/// </summary>
	public void OpenGame()
	{
		if (gameMode == GameMode.Endless && !Singleton<ApplicationManager>.Instance.CurrentPlayer.OwnsProduct(PurchaseType.EndlessMode))
		{
			purchasePanel.TryShowPurchasePanel();
		}
		else
		{
			AnimatePanelDisappear(() => Singleton<ApplicationManager>.Instance.LoadGame(gameMode));
		}
	}

	private void HandleActiveToggleChanged(CustomToggleGroup toggleGroup, int newActiveToggleIndex)
	{
		ShowForTab(newActiveToggleIndex);
	}

	private void ShowForTab(int activeTabIndex)
	{
		if (activeTabIndex == tabIndex)
			AnimatePanelAppear();
		else
			AnimatePanelDisappear();
	}
}
