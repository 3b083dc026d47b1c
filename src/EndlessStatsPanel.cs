using System;
using UnityEngine.UI;

/// <summary>
/// The endless mode's stats: the player's endless score, moves made and squares made, read each
/// time the panel appears.
/// </summary>
public class EndlessStatsPanel : TransitionPanel
{
	public Text scoreText;
	public Text movesText;
	public Text squaresText;

	public override void AnimatePanelAppear(Action completion)
	{
		Player player = Singleton<ApplicationManager>.Instance.CurrentPlayer;
		scoreText.text = player.EndlessScore.ToString();
		movesText.text = player.endlessMoves.ToString();
		squaresText.text = player.endlessSquaresMade.ToString();

		base.AnimatePanelAppear(completion);
	}
}
