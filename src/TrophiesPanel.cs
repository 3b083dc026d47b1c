using UnityEngine.UI;

/// <summary>
/// The trophies screen's panel (on the object named "Trophies Panel"), which shows the detail of a
/// tapped trophy.
/// </summary>
public class TrophiesPanel : TransitionPanel
{
	public static TrophiesPanel Instance { get; private set; }

	public TrophyDetailPanel detailPanel;

	protected override void Awake()
	{
		base.Awake();
		Instance = this;
	}

	public void ShowDetailPanel(Trophy trophy, Text iconText)
	{
		detailPanel.ConfigureForTrophy(trophy, iconText);
		// The detail slides in through its own animator, the one a swipe slides away again.
		detailPanel.GetComponent<UITransitionAnimator>().AnimateAppear();
	}
}
