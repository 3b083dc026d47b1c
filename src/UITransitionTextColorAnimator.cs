/*
 * Fades a Text's color between offscreenColor and onscreenColor through the shared Tweener, keyed
 * "color", so a new fade replaces a running one. Start applies the offscreen color unless
 * startsOnscreen. The Immediately overrides set the color with no animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Text))]
public class UITransitionTextColorAnimator : UITransitionAnimator
{
    public Color offscreenColor;
    public Color onscreenColor;

    protected Text text;

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
    }

    /// <summary>
    /// Runs after Awake, so text is already assigned when the offscreen color is applied.
    /// </summary>
    void Start()
    {
        if (!startsOnscreen)
            text.color = offscreenColor;
    }

    #region Public Functions

    public override void AppearImmediately()
    {
        base.AppearImmediately();
        text.color = onscreenColor;
    }

    public override void DisappearImmediately()
    {
        base.DisappearImmediately();
        text.color = offscreenColor;
    }

    #endregion

    #region Transition Private Functions

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("color", (newColor) => text.color = newColor, offscreenColor, onscreenColor, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("color", (newColor) => text.color = newColor, onscreenColor, offscreenColor, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    /// <summary>
    /// Position moves are not handled, and the completion is never called.
    /// </summary>
    protected override void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null)
    {
    }

    #endregion
}
