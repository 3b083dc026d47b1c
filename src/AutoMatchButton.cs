/*
 * Button extension with a transition panel field and an empty click handler.
 */
using UnityEngine;

public class AutoMatchButton : ButtonExtension
{
    public TransitionPanel transitionPanel;

    protected override void HandleButtonClick()
    {
    }
}
