/*
 * One animated dialog page inside an overlaid dialog panel. It slides in and moves to the top of
 * its siblings on Show, slides out left on Hide and right on Exit, and remembers the index its
 * panel gave it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(UITransitionPositionAlternativeAnimator))]
public class OverlaidDialog : MonoBehaviour
{
    public Button exitButton;

    public int IndexInPanel
    {
        get
        {
            return indexInPanel;
        }
    }

    private RectTransform rectTransform;
    private UITransitionPositionAlternativeAnimator animator;
    /// <summary>
    /// Set by the panel's Start through AddToOverlaidDialogPanel, and 0 until then.
    /// </summary>
    private int indexInPanel;

    protected virtual void Awake()
    {
        animator = GetComponent<UITransitionPositionAlternativeAnimator>();
        rectTransform = GetComponent<RectTransform>();
    }

    public void AddToOverlaidDialogPanel(int panelIndex)
    {
        indexInPanel = panelIndex;
    }

    public virtual void Show(System.Action completion = null)
    {
        animator.AnimateAppear(completion: completion);
        rectTransform.SetAsLastSibling();
    }

    public virtual void Hide(System.Action completion = null)
    {
        animator.AnimateToOffscreenPosition("left", completion: completion);
    }

    public virtual void Exit(System.Action completion = null)
    {
        animator.AnimateToOffscreenPosition("right", completion: completion);
    }

    /// <summary>
    /// Places the dialog offscreen right at once, without animating.
    /// </summary>
    public void ResetPosition()
    {
        animator.MoveToOffscreenPosition("right");
    }
}
