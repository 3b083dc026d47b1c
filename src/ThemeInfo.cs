using UnityEngine;

/// <summary>
/// One theme's colours and art. Shared by reference (not copied), so the designer's edits of the
/// custom theme reach the instance SettingsManager holds.
/// </summary>
public class ThemeInfo
{
	public ThemeType themeType;
	public string themeName;
	public bool snow;
	public DotColorPaletteInfo[] dotColorPalettes;
	public Color backgroundColor;
	public Color backgroundColorblindColor;
	public Color textColor;
	public Color tealColor;
	public Color salmonColor;
	public Color secondaryTextColor;
	public Vector2 gameBorderOffsetBottom;
	public Vector2 gameBorderOffsetTop;
	public ImageOnBoard[] imagesOnBoard;
	/// <summary>
	/// Price in dots; 0 for a free theme or one sold for money.
	/// </summary>
	public int costInDots;
}
