/*
 * Base for switch-style buttons. Setting IsOn stores the state and asks the subclass to redraw,
 * and Start applies startsOn. A click only ever turns the toggle on and then raises ToggleClicked.
 */
using UnityEngine;

/// <summary>
/// The abstract base class for all custom toggle (switch) controls.
/// </summary>
public abstract class CustomToggle : ButtonExtension
{
	public	bool	startsOn;

	private	bool	isOn;
	
	public bool IsOn
	{
		get
		{
			return isOn;
		}

		set
		{
			isOn = value;
			UpdateAppearance();
		}
	}

	public delegate void ToggleClickedHandler(CustomToggle toggle);
    public event ToggleClickedHandler ToggleClicked;


	protected virtual void Start()
	{
		IsOn = startsOn;
	}

	protected override void HandleButtonClick()
	{
		IsOn = true;
		if (ToggleClicked != null)
		{
			ToggleClicked(this);
		}
	}

	protected abstract void UpdateAppearance();
}
