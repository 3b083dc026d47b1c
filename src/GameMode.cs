/// <summary>
/// The game's modes; values index Player.playedGameModes, and None has no high score.
/// </summary>
public enum GameMode
{
	None,
	Timed,
	Moves,
	Endless,
}
