using System;
using UnityEngine;

/// <summary>
/// The completion fires only once every animator has reported done.
/// </summary>
[Serializable]
public class UITransitionAnimatorGroup
{
    public UITransitionAnimator[] transitionAnimators;

    #region Transitions

    public void AppearImmediately()
    {
        foreach (UITransitionAnimator transitionAnimator in transitionAnimators)
            transitionAnimator.AppearImmediately();
    }

    public void DisappearImmediately()
    {
        foreach (UITransitionAnimator transitionAnimator in transitionAnimators)
            transitionAnimator.DisappearImmediately();
    }

    public void AnimateAppear(float delay = 0, Action completion = null)
    {
        // Each call captures its own counter, so overlapping group calls count separately.
        int doneCount = 0; // Keeps track of how many animations are complete.
        foreach (UITransitionAnimator transitionAnimator in transitionAnimators)
        {
            // Pass in the completion call for each animator, but only actually call the group completion after all animators are done.
            transitionAnimator.AnimateAppear(delay, () =>
            {
                doneCount++; // Indicate that one more animation is complete.
                // An empty array never reaches this, so the group completion never runs. An
                // animator that finishes twice counts twice.
                if (doneCount == transitionAnimators.Length) // If all animations are complete, call the group completion call.
                {
                    if (completion != null)
                        completion();
                }
            });
        }
    }

    public void AnimateDisappear(float delay = 0, Action completion = null)
    {
        int doneCount = 0; // Keeps track of how many animations are complete.
        foreach (UITransitionAnimator transitionAnimator in transitionAnimators)
        {
            // Pass in the completion call for each animator, but only actually call the group completion after all animators are done.
            transitionAnimator.AnimateDisappear(delay, () =>
            {
                doneCount++; // Indicate that one more animation is complete.
                if (doneCount == transitionAnimators.Length) // If all animations are complete, call the group completion call.
                {
                    if (completion != null)
                        completion();
                }
            });
        }
    }

    #endregion
}
