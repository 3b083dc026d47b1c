/*
 * Keeps at most one of its toggles on. Awake records the first toggle already on as active, forces
 * any later one off with a warning, and subscribes to each toggle's click. A click then marks that
 * toggle active, turns every other toggle off and raises ActiveToggleChanged with its index.
 */
using UnityEngine;

public class CustomToggleGroup : MonoBehaviour
{
	public	CustomToggle[]	toggles;

	private	int				activeToggleIndex;
	
	public int ActiveToggleIndex
	{
		get { return activeToggleIndex; }
	}

	public delegate void ActiveToggleChangedHandler(CustomToggleGroup toggleGroup, int newActiveToggleIndex);
    public event ActiveToggleChangedHandler ActiveToggleChanged;


	private void Awake()
	{
		// If no toggle is on, activeToggleIndex stays 0.
		var isOnCount = 0;
		
		for (int i = 0; i < toggles.Length; ++i)
		{
			var toggle = toggles[i];
			
			if (toggle.IsOn)
			{
				++isOnCount;
				
				if (isOnCount > 1)
				{
					Debug.LogWarning("Turning toggle off. Only one toggle can be on at any time in a toggle group.");
					toggle.IsOn = false;
				}
				else
				{
					activeToggleIndex = i;
				}
			}
			
			toggle.ToggleClicked += new CustomToggle.ToggleClickedHandler(HandleToggleClicked);
		}
	}
	
	
	private void HandleToggleClicked(CustomToggle clickedToggle)
	{
		for (int i = 0; i < toggles.Length; ++i)
		{
			CustomToggle toggle = toggles[i];
			
			if (toggle == clickedToggle)
			{
				activeToggleIndex = i;
			}
			else
			{
				toggle.IsOn = false;
			}
		}
		
		if (ActiveToggleChanged != null)
		{
			ActiveToggleChanged(this, activeToggleIndex);
		}
	}
}
