using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Chooses the offscreen position from the parent panel's transition state, so a panel can leave or
/// enter from the left or the right.
/// </summary>
public class UITransitionPositionAlternativeAnimator : UITransitionPositionAnimator
{
    public LeftRightTransitionPanel parentPanel;
    public AltOffscreenPosition[] altOffscreenPositions;
    private Dictionary<string, Vector2> altPosDict;

    protected override void Awake()
    {
        base.Awake();

        UpdateAltPositions();
    }

    /// <summary>
    /// Call this again after altOffscreenPositions changes at runtime. A repeated name keeps the
    /// last entry.
    /// </summary>
    public void UpdateAltPositions()
    {
        // Make a new position dictionary on when accessed.
        // This is optimal for cases where the alt positions might change during runtime.
        altPosDict = new Dictionary<string, Vector2>();

        foreach (AltOffscreenPosition pos in altOffscreenPositions)
        {
            altPosDict[pos.name] = pos.pos;
        }
    }

    #region Public Functions

    public void AnimateToOffscreenPosition(string positionName, float delay = 0, Action completion = null)
    {
        Vector2 start = rectTransform.anchoredPosition;
        // An unknown name throws KeyNotFoundException.
        Vector2 end = altPosDict[positionName];
        tweener.TweenProperty("pos", (newPos) => rectTransform.anchoredPosition = newPos, start, end, appearAnimCurve, appearAnimSpeed, delay, completion);

        // onscreen is set at once, before the tween finishes.
        onscreen = false;
    }

    #endregion

    #region Transition Private Functions

    // NOTE: This overrides the appear animation to use the parent panel state.
    // This means that appearing is driven by the state to use the correct offsets.
    protected override void AnimateAppearPrivate(float delay = 0, Action completion = null)
    {
        Vector2 start;

        if(parentPanel != null)
        {
            // States other than DisappearingLeft or DisappearingRight give an empty name, which is
            // absent from the dictionary and makes the lookup throw.
            string altPos = OffscreenPosNameForTransitionState(parentPanel.transitionState);
            start = altPosDict[altPos];
        }
        else
        {
            // With no parent panel, appearing starts from wherever the rect currently sits.
            start = rectTransform.anchoredPosition;
        }

        tweener.TweenProperty("pos", (newPos) => rectTransform.anchoredPosition = newPos, start, onscreenPosition, appearAnimCurve, appearAnimSpeed, delay, completion);
    }

    // NOTE: This overrides the disappear animation to use the parent panel state.
    // This means that disapperaring is driven by the state to use the correct offsets.
    protected override void AnimateDisappearPrivate(float delay = 0, Action completion = null)
    {
        Vector2 end;

        if (parentPanel != null)
        {
            string altPos = OffscreenPosNameForTransitionState(parentPanel.transitionState);
            end = altPosDict[altPos];
        }
        else
        {
            end = offscreenPosition;
        }

        tweener.TweenProperty("pos", (newPos) => rectTransform.anchoredPosition = newPos, onscreenPosition, end, disapperAnimCurve, disappearAnimSpeed, delay, completion);
    }

    /// <summary>
    /// This is an instant jump and leaves the onscreen flag unchanged.
    /// </summary>
    public void MoveToOffscreenPosition(string positionName)
    {
        rectTransform.anchoredPosition = altPosDict[positionName];
    }

    #endregion

    string OffscreenPosNameForTransitionState(LeftRightTransitionPanel.TransitionState transitionState)
    {
        switch (transitionState)
        {
            case LeftRightTransitionPanel.TransitionState.DisappearingRight:
                return "right";
            case LeftRightTransitionPanel.TransitionState.DisappearingLeft:
                return "left";
            default:
                Debug.LogError("Unrecognized alt position name.");
                return string.Empty;
        }
    }
}
