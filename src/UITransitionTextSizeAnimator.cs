/*
 * Animates a Text's fontSize and reads only the x component of offscreenSize, onscreenSize and
 * tapDownSize. Appear and disappear use the float tween, and taps use the vector tween, all under
 * the key "size", so any new tween replaces the running one. Each value is cast to int, which
 * truncates: halfway from 30 to 41 gives 35.5, written as 35. As in the size animator,
 * isAnimatingOffScreen blocks taps from the start of a disappear until the next appear or
 * Immediately call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UITransitionTextSizeAnimator : UITransitionAnimator
{
    public Vector2 offscreenSize;
    public Vector2 onscreenSize;

    public Vector2 tapDownSize;

    protected Text text;

	private bool isAnimatingOffScreen = false;

	#region Public Functions

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
    }

	// Initialise on screen if startOnScreen is false.
	void Start()
	{
        if (!startsOnscreen)
        {
            text.fontSize = (int)offscreenSize.x;
        }
	}

    public override void AppearImmediately()
    {
        base.AppearImmediately();

        isAnimatingOffScreen = false;
        text.fontSize = (int)onscreenSize.x;
    }

    public override void DisappearImmediately()
    {
        base.DisappearImmediately();

        isAnimatingOffScreen = false;
        text.fontSize = (int)offscreenSize.x;
    }

	#endregion

	#region Transition Private Functions

    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        isAnimatingOffScreen = false;
        tweener.TweenProperty("size", (newSize) => text.fontSize = (int)newSize, offscreenSize.x, onscreenSize.x, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        isAnimatingOffScreen = true;
        tweener.TweenProperty("size", (newSize) => text.fontSize = (int)newSize, onscreenSize.x, offscreenSize.x, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    protected override void AnimateToPositionPrivate(Vector2 position, float delay = 0, Action completion = null)
    {
    }

    public void AnimateTapUp(float delay = 0, Action completion = null)
    {
        if (!isAnimatingOffScreen)
        {
            // The Vector2 sizes convert implicitly to Vector4 and pick the Vector4 overload, so
            // the setter reads newSize.x.
            tweener.TweenProperty("size", (newSize) => text.fontSize = (int)newSize.x, tapDownSize, onscreenSize, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
        }
    }

    public void AnimateTapDown(float delay = 0, Action completion = null)
    {
        if (!isAnimatingOffScreen)
        {
            tweener.TweenProperty("size", (newSize) => text.fontSize = (int)newSize.x, onscreenSize, tapDownSize, tapEventAnimCurve, tapEventAnimSpeed, delay, completion);
        }
    }

	#endregion
}
