/// <summary>
/// The member names double as the names of the powerup sounds.
/// </summary>
public enum PowerupType
{
	None,
	TimeStop,
	Shrinker,
	Expander,
}
