using System;

/// <summary>
/// A panel that leaves to the left or to the right. Its alternative-position animators read
/// transitionState, both when leaving and when coming back, so the panel returns from the side it
/// last left to.
/// </summary>
public class LeftRightTransitionPanel : TransitionPanel
{
	/// <summary>
	/// Only these two: UITransitionPositionAlternativeAnimator has an offscreen position for each
	/// and fails on any other state.
	/// </summary>
	public enum TransitionState
	{
		DisappearingRight,
		DisappearingLeft,
	}

	// Starts on the right, so the panel first comes in from the right.
	public TransitionState transitionState = TransitionState.DisappearingRight;

	public void AnimatePanelDisappearLeft()
	{
		transitionState = TransitionState.DisappearingLeft;
		// The plain group disappear, not an override's, so only this panel leaves.
		base.AnimatePanelDisappear(null);
	}

	public virtual void AnimatePanelDisappearRight(Action completion = null)
	{
		transitionState = TransitionState.DisappearingRight;
		base.AnimatePanelDisappear(completion);
	}
}
