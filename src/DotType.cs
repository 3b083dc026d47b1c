/// <summary>
/// The dot colours in palette order; the value indexes the theme's palette.
/// </summary>
public enum DotType
{
	Blue,
	Red,
	Green,
	Yellow,
	Purple,
}
