using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the game's button behaviours: a click on the Button of the same object runs
/// HandleButtonClick, and the pointer entering runs OnPointerEnter.
/// </summary>
[RequireComponent(typeof(Button))]
public abstract class ButtonExtension : MonoBehaviour, IPointerEnterHandler
{
	protected Button button;

	// Wired in Awake, because subclasses declare their own Start.
	private void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(HandleButtonClick);
	}

	protected virtual void OnDestroy()
	{
		button.onClick.RemoveListener(HandleButtonClick);
	}

	protected abstract void HandleButtonClick();

	/// <summary>
	/// The base hover does nothing beyond the Button's own highlight; subclasses override it to
	/// react to the pointer entering (a sound, for instance).
	/// </summary>
	public virtual void OnPointerEnter(PointerEventData eventData)
	{
	}
}
