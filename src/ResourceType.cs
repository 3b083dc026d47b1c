/// <summary>
/// Moves is the zero value, so an unset ResourceType is Moves.
/// </summary>
public enum ResourceType
{
	Moves,
	Time,
}
