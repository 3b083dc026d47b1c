using UnityEngine;
using System;

/// <summary>
/// Reacts only to tap events. Appear and disappear only run the completions they are given.
/// </summary>
public class UITransitionScaleAnimator : UITransitionAnimator {

	public Vector3 originalScale;
	public Vector3 tapDownScale;

	/// <summary>
	/// Never set to true here, so the tap animations always run.
	/// </summary>
	private bool isAnimatingOffScreen = false;

	#region Public Functions
	// Initialise on screen if startOnScreen is false.
	void Start ()
	{
		if(!startsOnscreen)
		{
			this.rectTransform.localScale = originalScale;
		}
	}
	#endregion

	#region Transition Private Functions
	protected override void AnimateAppearPrivate (float delay = 0, Action completion = null)
	{
		// Not Relevant
		if (completion != null)
			completion();
		return;
	}

	protected override void AnimateDisappearPrivate (float delay = 0, Action completion = null)
	{
		// Not Relevant
		if (completion != null)
			completion();
		return;
	}

	protected override void AnimateToPositionPrivate (Vector2 position, float delay = 0, System.Action completion = null)
	{
		// Not Relevant
		return;
	}
	#endregion

	#region Event Hook Functions
	public void AnimateTapUp(float delay = 0, Action completion = null)
	{
		if(!isAnimatingOffScreen)
		{
            // Both tap tweens use the key "scale", so a release during the press tween replaces it.
            tweener.TweenProperty("scale", (newSize) => rectTransform.localScale = newSize, tapDownScale, originalScale, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
		}
	}

	public void AnimateTapDown(float delay = 0, Action completion = null)
	{
		if(!isAnimatingOffScreen)
		{
            tweener.TweenProperty("scale", (newSize) => rectTransform.localScale = newSize, originalScale, tapDownScale, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
		}
	}
	#endregion
}
