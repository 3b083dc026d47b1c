/*
 * Position animator that also drives a HorizontalScrollSnap. Disappearing lerps the scroll content
 * out. Appearing lerps back to the page recorded before that, when it is not negative. Both then
 * run the normal position tween with the same delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(HorizontalScrollSnap))]
public class UITransitionPositionAnimatorScrollRect : UITransitionPositionAnimator
{
    HorizontalScrollSnap scrollRect;

    protected override void Awake()
    {
        base.Awake();
        scrollRect = GetComponent<HorizontalScrollSnap>();
    }

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        if(scrollRect.LastPageBeforeLerpOut >= 0)
            scrollRect.LerpToPage(scrollRect.LastPageBeforeLerpOut, delay);

        base.AnimateAppearPrivate(delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        scrollRect.LerpOut(delay);

        base.AnimateDisappearPrivate(delay, completion);
    }
}
