/*
 * Plays the dot sound for numDots when the pointer enters; a click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MusicBoxButton : ButtonExtension
{
    public int numDots;

    protected override void HandleButtonClick()
    {
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        Singleton<AudioManager>.Instance.PlayDotSound(numDots, false);
    }
}
