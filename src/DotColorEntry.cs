using UnityEngine;

/// <summary>
/// One dot colour of a palette, and the colour of the colorblind icon drawn on it.
/// </summary>
public class DotColorEntry
{
	public Color color;
	public Color colorblindIconColor;
}
