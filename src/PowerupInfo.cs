/// <summary>
/// How a powerup is shown and sold: name and description (localization keys), its icon-font
/// glyph, the dot colour of its icon, and the price in dots of five.
/// </summary>
public class PowerupInfo
{
	public string name;
	public string description;
	public string icomoonCharacter;
	public DotType dotType;
	public int costForFive;
}
