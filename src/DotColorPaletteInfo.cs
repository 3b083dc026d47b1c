/// <summary>
/// A theme's dot colours, one entry per DotType in enum order.
/// </summary>
public class DotColorPaletteInfo
{
	public DotColorEntry[] colors;
}
