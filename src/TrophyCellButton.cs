/*
 * Opens the detail panel for the cell's last trophy, then makes that panel's animator the only
 * extra item the swipe-to-close view dismisses.
 */
using UnityEngine;

public class TrophyCellButton : ButtonExtension
{
	public TrophyCell	cell;
	
	protected override void HandleButtonClick()
	{
		TrophiesPanel.Instance.ShowDetailPanel(cell.LastTrophy, cell.trophyFontImage);
		var secondary = new UITransitionAnimator[1];
		secondary[0] = FindObjectOfType<TrophyDetailPanel>().GetComponent<UITransitionAnimator>();
		FindObjectOfType<UISwipeToClose>().secondarySwipeableItems = secondary;
	}
}
