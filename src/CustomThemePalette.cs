using UnityEngine;

/// <summary>
/// The swatch colours the designer offers for one custom colour slot.
/// </summary>
public class CustomThemePalette
{
	public Color[] colors;
}
