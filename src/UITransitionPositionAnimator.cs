using UnityEngine;
using System;

/// <summary>
/// Slides the rect between two anchoredPosition values, which are measured relative to its anchors.
/// </summary>
public class UITransitionPositionAnimator : UITransitionAnimator
{
    public Vector2 offscreenPosition;
    public Vector2 onscreenPosition;

    protected override void Awake()
    {
        base.Awake();

        // The offscreen position is set in Awake, before any Start, so the object is never drawn
        // onscreen for a frame.
        if (!startsOnscreen)
            rectTransform.anchoredPosition = offscreenPosition;
    }

    #region Public Functions

    public override void AppearImmediately()
    {
        base.AppearImmediately();
        rectTransform.anchoredPosition = onscreenPosition;
    }

    public override void DisappearImmediately()
    {
        base.DisappearImmediately();
        rectTransform.anchoredPosition = offscreenPosition;
    }

	/// <summary>
	/// Takes no parameters, so it can be called from Invoke or UnityEvents. It skips the onscreen
	/// check and leaves the flag unchanged.
	/// </summary>
	public void AnimateAppearViaInvoke()
	{
		AnimateAppearPrivate();
	}

    #endregion

    #region Transition Private Functions

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("pos", (newPos) => rectTransform.anchoredPosition = newPos, offscreenPosition, onscreenPosition, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("pos", (newPos) => rectTransform.anchoredPosition = newPos, onscreenPosition, offscreenPosition, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    protected override void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null)
    {
        // This moves transform.position in world space, changes x only and keeps y, and runs at a
        // fixed speed of 2 on the disappear curve. It shares the "pos" key, so it replaces any
        // slide in progress.
        tweener.TweenProperty("pos", (newPos) => transform.position = newPos, transform.position, new Vector2(position.x, transform.position.y), disapperAnimCurve, 2, delay, completion);
    }

    #endregion

    #region Editor Animation Tools

	// Can be called in the inspector to immediately move the animator to the onscreen position.
	[ContextMenu("Move Onscreen")]
    public void MoveOnscreen()
    {
        GetComponent<RectTransform>().anchoredPosition = onscreenPosition;
    }

	// Can be called in the inspector to immediately move the animator to the offscreen position.
	[ContextMenu("Move Offscreen")]
    public void MoveOffscreen()
    {
        GetComponent<RectTransform>().anchoredPosition = offscreenPosition;
    }

	// Can be called in the inspector to set the onscreen position based off the current position.
	[ContextMenu("Set Onscreen Position")]
    public void SetOnscreenPosition()
    {
        // Captures the current anchoredPosition as the onscreen position, for setting up in the
        // editor.
        onscreenPosition = GetComponent<RectTransform>().anchoredPosition;
    }

	// Can be called in the inspector to set the offscreen position based off the current position.
	[ContextMenu("Set Offscreen Position")]
    public void SetOffscreenPosition()
    {
        offscreenPosition = GetComponent<RectTransform>().anchoredPosition;
    }

    #endregion
}
