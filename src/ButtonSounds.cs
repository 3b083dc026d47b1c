/*
 * Plays the "Button Click" sound once per interaction while the button is enabled: on pointer
 * enter when PlayEffectOnEnter is set, otherwise on click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSounds : ButtonExtension
{
    public bool PlayEffectOnEnter = true;

    protected override void HandleButtonClick()
    {
        if (!PlayEffectOnEnter && button.enabled)
            AudioManager.Instance.PlaySound("Button Click");

    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (PlayEffectOnEnter && button.enabled)
            AudioManager.Instance.PlaySound("Button Click");

    }
}
