/*
 * Runs a modal sequence of dialogs over a dimming overlay image. Start numbers each dialog by its
 * array position and deactivates them all. Show reactivates them, resets them offscreen, brings in
 * dialog 0 and enables swipe-to-close. NextDialog and GoToDialog move on, hiding the previous
 * dialog, and any index past the end hides the whole panel. Hide exits the current dialog and,
 * once its animation completes, removes the overlay, deactivates every dialog and runs the
 * caller's completion.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OverlaidDialogPanel : Panel
{
    public Image overlayImage;
    public OverlaidDialog[] dialogs;
    public UISwipeToClose swipeToClose;
    /// <summary>
    /// Set by Hide and cleared by Show. Subclasses check it to drop asynchronous results that
    /// arrive after the panel began closing.
    /// </summary>
    protected bool hiding = false;
    private OverlaidDialog currentDialog;
    /// <summary>
    /// Records whether the outer swipe controller was already disabled before Show, so
    /// DisableSwipeToClose leaves it disabled in that case.
    /// </summary>
    private bool swipeToCloseWasAlreadyLocked = false;

    protected override void Awake()
    {
        base.Awake();
        overlayImage.enabled = false;
    }

    protected void Start()
    {
        for (int i = 0; i < dialogs.Length; i++)
        {
            dialogs[i].AddToOverlaidDialogPanel(i);
        }

        foreach (OverlaidDialog dialog in dialogs)
        {
            dialog.gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        foreach (OverlaidDialog dialog in dialogs)
        {
            dialog.gameObject.SetActive(true);
        }

        rectTransform.SetAsLastSibling();
        overlayImage.enabled = true;

        ResetDialogs();
        TransitionToDialog(dialogs[0]);
        EnableSwipeToClose();

        hiding = false;
    }

    public void NextDialog()
    {
        if (currentDialog == null)
        {
            Debug.LogError("Attempting to move to next dialog when there is no current dialog.");

            return;
        }

        GoToDialog(currentDialog.IndexInPanel + 1);
    }

    public void GoToDialog(int dialogIndex)
    {
        // Example: with three dialogs, index 3 hides the panel instead of reading past the end of
        // the array.
        if (dialogIndex >= dialogs.Length)
        {
            Hide();
        }
        else
        {
            TransitionToDialog(dialogs[dialogIndex]);
        }
    }

    public void Hide()
    {
        Hide(null);
    }

    public virtual void Hide(Action completion)
    {
        // A Hide while already hiding returns at once and never runs its completion.
        if (hiding)
        {
            return;
        }

        Action hideCompletion = () =>
        {
            overlayImage.enabled = false;

            foreach (OverlaidDialog dialog in dialogs)
            {
                dialog.gameObject.SetActive(false);
            }

            if (completion != null)
            {
                completion();
            }
        };

        // Needs a current dialog. Removing the overlay and deactivating the dialogs wait for the
        // exit animation's completion.
        currentDialog.Exit(hideCompletion);

        currentDialog = null;

        DisableSwipeToClose();

        hiding = true;
    }

    private void ResetDialogs()
    {
        foreach (OverlaidDialog dialog in dialogs)
        {
            dialog.ResetPosition();
        }
    }

    private void TransitionToDialog(OverlaidDialog dialog)
    {
        if (currentDialog != null)
        {
            currentDialog.Hide();
        }

        currentDialog = dialog;

        swipeToClose.swipeableItems = new UITransitionAnimator[] { currentDialog.GetComponent<UITransitionAnimator>() };
        swipeToClose.backButton = currentDialog.exitButton;

        currentDialog.Show();
    }

    private void EnableSwipeToClose()
    {
        swipeToClose.allowSwipeToClose = true;

        if (swipeToCloseController)
        {
            swipeToCloseWasAlreadyLocked = !swipeToCloseController.allowSwipeToClose;
            swipeToCloseController.allowSwipeToClose = false;
        }
    }

    private void DisableSwipeToClose()
    {
        swipeToClose.allowSwipeToClose = false;

        if (swipeToCloseController && !swipeToCloseWasAlreadyLocked)
            swipeToCloseController.allowSwipeToClose = true;
    }
}
