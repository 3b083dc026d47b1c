/*
 * Fades an Image's color between offscreenColor and onscreenColor through the shared Tweener. Both
 * fades use the key "color", so a new fade replaces one still running. Start applies the offscreen
 * color unless startsOnscreen. The Immediately overrides set the color with no animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Image))]
public class UITransitionImageColorAnimator : UITransitionAnimator
{
    public Color offscreenColor;
    public Color onscreenColor;

    protected Image image;

    protected override void Awake()
    {
        base.Awake();
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Start runs after this object's Awake, so image is already assigned here.
    /// </summary>
    void Start()
    {
        if (!startsOnscreen)
            image.color = offscreenColor;
    }

    #region Public Functions

    public override void AppearImmediately()
    {
        base.AppearImmediately();
        image.color = onscreenColor;
    }

    public override void DisappearImmediately()
    {
        base.DisappearImmediately();
        image.color = offscreenColor;
    }

    #endregion

    #region Transition Private Functions

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("color", (newColor) => image.color = newColor, offscreenColor, onscreenColor, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        tweener.TweenProperty("color", (newColor) => image.color = newColor, onscreenColor, offscreenColor, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    /// <summary>
    /// Position moves are not handled here, and the completion passed in is never called.
    /// </summary>
    protected override void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null)
    {
    }

    #endregion
}
