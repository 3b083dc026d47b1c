/*
 * Base for UI elements that animate between an onscreen and an offscreen state through the Tweener
 * on the same object. AnimateAppear and AnimateDisappear track the onscreen flag and call the
 * subclass's private animation only when the state changes; otherwise they run the completion at
 * once. The Immediately methods only flip the flag here, and subclasses override them to also set
 * the visual value. AnimateToPosition passes straight through to the subclass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System;

[RequireComponent(typeof(Tweener))]
[RequireComponent(typeof(RectTransform))]
public abstract class UITransitionAnimator : MonoBehaviour
{
    public AnimationCurveAsset appearAnimCurve;
    public float appearAnimSpeed;

    public AnimationCurveAsset disapperAnimCurve;
    public float disappearAnimSpeed;

    public AnimationCurveAsset tapEventAnimCurve;
    public float tapEventAnimSpeed;

    public bool startsOnscreen;

    protected bool onscreen;

    protected RectTransform rectTransform;
    protected Tweener tweener;

    protected virtual void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        tweener = GetComponent<Tweener>();

        // Without startsOnscreen the flag stays false, so the first AnimateAppear animates.
        if (startsOnscreen)
            onscreen = true;
    }

    #region Public Functions

    public void AnimateAppear(float delay = 0, Action completion = null)
    {
        // An inactive object plays no animation, so the completion runs here, and only here.
        if(!gameObject.activeInHierarchy)
        {
            if (completion != null)
                completion();
            // Clearing it stops the code below from running the same completion a second time; the
            // state change and the private animation call still happen.
            completion = null;
        }

        if (!onscreen)
            AnimateAppearPrivate(delay, completion);
        else if (completion != null)
            completion();

        // The flag is set even when nothing animated, so a second AnimateAppear only runs its
        // completion.
        onscreen = true;
    }

    public void AnimateDisappear(float delay = 0, Action completion = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            if (completion != null)
                completion();
            completion = null;
        }

        if (onscreen)
            AnimateDisappearPrivate(delay, completion);
        else if (completion != null)
            completion();

        onscreen = false;
    }

    public virtual void AppearImmediately()
    {
        onscreen = true;
    }

    public virtual void DisappearImmediately()
    {
        onscreen = false;
    }

    public void AnimateToPosition(Vector2 position, float delay = 0, Action completion = null)
    {
        AnimateToPositionPrivate(position, delay, completion);
    }

    /// <summary>
    /// Changes only the flag, unlike the subclass DisappearImmediately overrides, so the visual
    /// stays put and the next AnimateAppear animates from the offscreen value.
    /// </summary>
    public void OverrideToOffscreen()
    {
        onscreen = false;
    }

    #endregion

    #region Protected Functions

    protected abstract void AnimateAppearPrivate(float delay = 0, Action completion = null);
    protected abstract void AnimateDisappearPrivate(float delay = 0, Action completion = null);
    protected abstract void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null);

    #endregion
}
