using UnityEngine;

/// <summary>
/// Runs the round for the current game mode: Moves spends one move per cleared chain, Timed counts
/// seconds down in game time, and Endless has no resource and adds to the player's endless
/// totals. The round ends when the resource runs out.
/// </summary>
public class GameStateManager : Singleton<GameStateManager>
{
	private const int TimeStopMoves = 5;
	private const float TimeStopSeconds = 5f;

	public int startingMoves = 30;
	public float startingTime = 60f;

	public ResourceType resourceType;
	public bool boughtPowerupsThisRound;

	private GameMode gameMode;
	private int movesLeft;
	private float timeLeft;
	private float timeStopLeft;
	private bool ended;

	public bool IsPaused { get; private set; }

	public int Score { get; private set; }

	/// <summary>
	/// Moves left, or whole seconds left (rounded up) in a timed round.
	/// </summary>
	public int ResourceLeft
	{
		get
		{
			if (resourceType == ResourceType.Time)
				return (int)System.Math.Ceiling(timeLeft);
			return movesLeft;
		}
	}

	/// <summary>
	/// The localisation key of the resource.
	/// </summary>
	public string ResourceName
	{
		get { return resourceType == ResourceType.Time ? "Time" : "Moves"; }
	}

	protected override void SingletonAwake()
	{
		gameMode = Singleton<ApplicationManager>.Instance.CurrentGameMode;
		resourceType = gameMode == GameMode.Timed ? ResourceType.Time : ResourceType.Moves;
		movesLeft = startingMoves;
		timeLeft = startingTime;

		// A round left for settings or themes goes on where it stopped.
		RoundData lastRound = Singleton<ApplicationManager>.Instance.LastRoundData;
		if (lastRound != null)
		{
			Score = lastRound.score;
			movesLeft = lastRound.resourceLeft;
			timeLeft = lastRound.timeLeft;
		}
	}

	private void Start()
	{
		Board.Instance.DotsRemoved += HandleDotsRemoved;
	}

	private void Update()
	{
		if (gameMode != GameMode.Timed || IsPaused || ended)
			return;

		if (timeStopLeft > 0)
		{
			timeStopLeft -= Time.deltaTime;
			return;
		}

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			timeLeft = 0;
			EndGame();
		}
	}

	public void TogglePause()
	{
		IsPaused = !IsPaused;
	}

	/// <summary>
	/// Adds 5 moves, or holds the clock for 5 seconds.
	/// </summary>
	public void TimeStop()
	{
		if (resourceType == ResourceType.Moves)
			movesLeft += TimeStopMoves;
		else
			timeStopLeft += TimeStopSeconds;
	}

	public RoundData RoundDataThisGame()
	{
		RoundData roundData = new RoundData();
		roundData.score = Score;
		roundData.resourceLeft = ResourceLeft;
		roundData.timeLeft = timeLeft;
		return roundData;
	}

	/// <summary>
	/// Saves the round, records the high score, pays the round's dots (doubled with the dot
	/// doubler) and its trophies, then opens the post-game screen. Runs once a round.
	/// </summary>
	public void EndGame()
	{
		if (ended)
			return;
		ended = true;

		ApplicationManager app = Singleton<ApplicationManager>.Instance;
		app.SaveRoundData(RoundDataThisGame());

		Player player = app.CurrentPlayer;
		player.RecordScore(gameMode, Score);
		player.AdjustDotBalanceBy(player.OwnsProduct(PurchaseType.DotDoubler) ? Score * 2 : Score);

		Singleton<TrophiesManager>.Instance.RecordRoundScore(Score);
		if (boughtPowerupsThisRound)
			Singleton<TrophiesManager>.Instance.RecordPowerupsBought();

		app.LoadPostgame();
	}

	private void HandleDotsRemoved(int count, bool square, bool move)
	{
		if (ended)
			return;

		Score += count;
		if (square)
			Singleton<TrophiesManager>.Instance.RecordSquare();

		if (gameMode == GameMode.Endless)
		{
			Singleton<ApplicationManager>.Instance.CurrentPlayer.RecordEndlessProgress(count, move ? 1 : 0, square ? 1 : 0);
			return;
		}

		if (move && resourceType == ResourceType.Moves)
		{
			movesLeft--;
			if (movesLeft <= 0)
			{
				movesLeft = 0;
				EndGame();
			}
		}
	}
}
