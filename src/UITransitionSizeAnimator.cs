/*
 * Animates a RectTransform's sizeDelta between offscreenSize and onscreenSize to appear and
 * disappear, and between onscreenSize and tapDownSize for taps. Every tween uses the key "size",
 * so a newer one replaces any running tween on the Tweener. isAnimatingOffScreen is set when a
 * disappear starts. An appear or either Immediately method clears it. While it is set, tap events
 * are ignored, so a tap cannot pull the element back out of its disappear.
 */
using UnityEngine;
using System;

public class UITransitionSizeAnimator : UITransitionAnimator {

    public Vector2 offscreenSize;
    public Vector2 onscreenSize;
	public Vector2 tapDownSize;

	/// <summary>
	/// Nothing clears this when the disappear tween finishes, so taps stay blocked until the next
	/// appear or Immediately call.
	/// </summary>
	private bool isAnimatingOffScreen = false;

    #region Public Functions

	// Initialise on screen if startOnScreen is false.
	void Start ()
	{
		if(!startsOnscreen)
		{
			this.rectTransform.sizeDelta = offscreenSize;
		}
	}

    public override void AppearImmediately()
    {
        base.AppearImmediately();

		isAnimatingOffScreen = false;
		rectTransform.sizeDelta = onscreenSize;
    }

    public override void DisappearImmediately()
    {
        base.DisappearImmediately();

		isAnimatingOffScreen = false;
        rectTransform.sizeDelta = offscreenSize;
    }

    #endregion

    #region Transition Private Functions

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
		isAnimatingOffScreen = false;
        tweener.TweenProperty("size", (newSize) => rectTransform.sizeDelta = newSize, offscreenSize, onscreenSize, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
		// Set before the tween starts, so a tap arriving during the delay or the animation is
		// already ignored.
		isAnimatingOffScreen = true;
        tweener.TweenProperty("size", (newSize) => rectTransform.sizeDelta = newSize, onscreenSize, offscreenSize, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    protected override void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null)
    {
    }

	public void AnimateTapUp(float delay = 0, Action completion = null)
	{
		if(!isAnimatingOffScreen)
		{
            // Tap up starts from tapDownSize, not from the current size. A release halfway through
            // the press tween therefore jumps to the full pressed size before growing back.
            tweener.TweenProperty("size", (newSize) => rectTransform.sizeDelta = newSize, tapDownSize, onscreenSize, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
		}
	}

	public void AnimateTapDown(float delay = 0, Action completion = null)
	{
		if(!isAnimatingOffScreen)
		{
            tweener.TweenProperty("size", (newSize) => rectTransform.sizeDelta = newSize, onscreenSize, tapDownSize, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
		}
	}

    #endregion

    #region Editor Animation Tools

    // Can be called in the inspector to immediately move the animator to the onscreen position.
    [ContextMenu("Move Onscreen")]
    public void MoveOnscreen()
    {
        // These editor helpers write sizeDelta directly and leave the onscreen flag and
        // isAnimatingOffScreen unchanged.
        GetComponent<RectTransform>().sizeDelta = onscreenSize;
    }

    // Can be called in the inspector to immediately move the animator to the offscreen position.
    [ContextMenu("Move Offscreen")]
    public void MoveOffscreen()
    {
        GetComponent<RectTransform>().sizeDelta = offscreenSize;
    }

    #endregion
}
