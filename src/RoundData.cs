/// <summary>
/// A round's state, saved when the player leaves the game for settings or themes and read by the
/// post-game screen.
/// </summary>
public class RoundData
{
	public int score;
	public int resourceLeft;
	// The exact seconds left of a timed round.
	public float timeLeft;
}
