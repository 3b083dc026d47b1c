using UnityEngine;

/// <summary>
/// Passes the engine's mouse messages for this object on as events.
/// </summary>
public class MouseInputReceiver : MonoBehaviour
{
	public delegate void MouseEventHandler(MouseInputReceiver receiver);

	public event MouseEventHandler MouseDown;
	public event MouseEventHandler MouseEnter;

	private void OnMouseDown()
	{
		if (MouseDown != null)
			MouseDown(this);
	}

	// Raised whether or not the button is held; listeners check the button themselves.
	private void OnMouseEnter()
	{
		if (MouseEnter != null)
			MouseEnter(this);
	}
}
