/// <summary>
/// A trophy: its name and how to earn it (localization keys), its icon-font glyph, and the dots
/// it pays once earned.
/// </summary>
public class Trophy
{
	public string name;
	public string triggerDescription;
	public string imageName;
	public int dotBonus;
}
