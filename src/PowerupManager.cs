/// <summary>
/// What each powerup is called, does and costs. The TimeStop adds moves in a moves round and
/// stops the clock in a timed one.
/// </summary>
public class PowerupManager : Singleton<PowerupManager>
{
	private static readonly PowerupInfo timeStopForTime = new PowerupInfo
	{
		name = "Time Stop",
		description = "Stops the clock for 5 seconds.",
		icomoonCharacter = "t",
		dotType = DotType.Blue,
		costForFive = 100
	};

	private static readonly PowerupInfo timeStopForMoves = new PowerupInfo
	{
		name = "Extra Moves",
		description = "Adds 5 moves.",
		icomoonCharacter = "m",
		dotType = DotType.Blue,
		costForFive = 100
	};

	private static readonly PowerupInfo shrinker = new PowerupInfo
	{
		name = "Shrinker",
		description = "Removes one dot from the board.",
		icomoonCharacter = "s",
		dotType = DotType.Red,
		costForFive = 150
	};

	private static readonly PowerupInfo expander = new PowerupInfo
	{
		name = "Expander",
		description = "Removes every dot of one color.",
		icomoonCharacter = "e",
		dotType = DotType.Green,
		costForFive = 200
	};

	public PowerupInfo GetPowerupInfo(PowerupType type, GameMode mode)
	{
		switch (type)
		{
			case PowerupType.TimeStop:
				return mode == GameMode.Timed ? timeStopForTime : timeStopForMoves;
			case PowerupType.Shrinker:
				return shrinker;
			case PowerupType.Expander:
				return expander;
			default:
				return null;
		}
	}
}
