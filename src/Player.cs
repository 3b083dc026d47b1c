using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The player's saved state: dots, powerups, scores, owned products, trophies and profile. Every
/// change raises PlayerDataChanged (ApplicationManager saves on it).
/// </summary>
public class Player
{
	public delegate void PlayerDataChangedHandler(Player player);

	public event PlayerDataChangedHandler PlayerDataChanged;

	private const string SaveKey = "player";
	private const int StartingPowerups = 3;

	public string nickname = string.Empty;
	public string guid = string.Empty;
	public string avatarURL = string.Empty;
	public bool finishedTutorial;
	// Indexed by GameMode.
	public bool[] playedGameModes = new bool[4];
	public int endlessMoves;
	public int endlessSquaresMade;

	private int dotBalance;
	private int endlessScore;
	private Dictionary<PowerupType, int> powerups = new Dictionary<PowerupType, int>();
	// Indexed 0 timed, 1 moves, 2 endless, as the older install stored them.
	private int[] highScores = new int[3];
	private HashSet<PurchaseType> ownedProducts = new HashSet<PurchaseType>();
	// Kept by name, so names from an older install that this game has no trophy for are kept too.
	private List<string> trophyNames = new List<string>();

	public Player()
	{
		powerups[PowerupType.TimeStop] = StartingPowerups;
		powerups[PowerupType.Shrinker] = StartingPowerups;
		powerups[PowerupType.Expander] = StartingPowerups;
	}

	/// <summary>
	/// A player moved over from an older install. modeHighScores: timed, moves, endless; the
	/// endless one is also the endless score.
	/// </summary>
	public Player(int dotBalance, int[] modeHighScores, string[] trophyNames, bool endlessModePurchased, bool hasDotDoubler) : this()
	{
		this.dotBalance = dotBalance;
		Array.Copy(modeHighScores, highScores, highScores.Length);
		endlessScore = modeHighScores[2];
		foreach (string name in trophyNames)
		{
			if (!this.trophyNames.Contains(name))
			{
				this.trophyNames.Add(name);
			}
		}
		if (endlessModePurchased)
		{
			ownedProducts.Add(PurchaseType.EndlessMode);
		}
		if (hasDotDoubler)
		{
			ownedProducts.Add(PurchaseType.DotDoubler);
		}
	}

	public int DotBalance
	{
		get
		{
			return dotBalance;
		}
	}

	public int EndlessScore
	{
		get
		{
			return endlessScore;
		}
	}

	/// <summary>
	/// The earned trophies of the game's trophy list.
	/// </summary>
	public HashSet<Trophy> TrophySet
	{
		get
		{
			return new HashSet<Trophy>(TrophiesManager.trophyList.Where(trophy => trophyNames.Contains(trophy.name)));
		}
	}

	public string Avatar()
	{
		return avatarURL;
	}

	/// <summary>
	/// The player's guid; one is made (and kept) the first time it is asked for.
	/// </summary>
	public string GetUniqueIdentifier()
	{
		if (string.IsNullOrEmpty(guid))
		{
			guid = Guid.NewGuid().ToString();
			RaiseChanged();
		}

		return guid;
	}

	public void AdjustDotBalanceBy(int amount)
	{
		dotBalance += amount;
		RaiseChanged();
	}

	public int PowerupsLeft(PowerupType type)
	{
		int count;
		powerups.TryGetValue(type, out count);
		return count;
	}

	public void AddPowerups(PowerupType type, int count)
	{
		powerups[type] = PowerupsLeft(type) + count;
		RaiseChanged();
	}

	public void UsePowerupOnce(PowerupType type)
	{
		powerups[type] = PowerupsLeft(type) - 1;
		RaiseChanged();
	}

	public void PurchasePowerupsWithDots(PowerupType type, int count, int cost)
	{
		dotBalance -= cost;
		AddPowerups(type, count);
	}

	public int HighscoreForGameMode(GameMode mode)
	{
		int index = HighScoreIndex(mode);
		return index < 0 ? 0 : highScores[index];
	}

	/// <summary>
	/// Keeps the highest score of each mode.
	/// </summary>
	public void RecordScore(GameMode mode, int score)
	{
		int index = HighScoreIndex(mode);
		if (index >= 0 && score > highScores[index])
		{
			highScores[index] = score;
		}
		RaiseChanged();
	}

	public void RecordEndlessProgress(int score, int moves, int squares)
	{
		endlessScore += score;
		endlessMoves += moves;
		endlessSquaresMade += squares;
		RaiseChanged();
	}

	public bool OwnsProduct(PurchaseType type)
	{
		// A theme that needs no purchase is always had.
		return type == PurchaseType.None || ownedProducts.Contains(type);
	}

	/// <summary>
	/// Records a non-consumable as owned and spends its price in dots (0 when bought in the store
	/// or restored).
	/// </summary>
	public void ApplyNonconsumablePurchase(PurchaseType type, int dotCost)
	{
		ownedProducts.Add(type);
		dotBalance -= dotCost;
		RaiseChanged();
	}

	public void EarnTrophy(Trophy trophy)
	{
		if (!trophyNames.Contains(trophy.name))
		{
			trophyNames.Add(trophy.name);
		}
		RaiseChanged();
	}

	/// <summary>
	/// The saved player, or null when none is saved.
	/// </summary>
	public static Player Load()
	{
		if (!PlayerPrefs.HasKey(SaveKey))
		{
			return null;
		}

		// Values are stored as strings, as the older install stored them.
		JSONNode data = JSON.Parse(PlayerPrefs.GetString(SaveKey));
		Player player = new Player();
		player.dotBalance = Convert.ToInt32((string)data["Dots"]);
		foreach (PowerupType type in player.powerups.Keys.ToList())
		{
			player.powerups[type] = Convert.ToInt32((string)data["Powerups"][type.ToString()]);
		}
		for (int i = 0; i < player.highScores.Length; i++)
		{
			player.highScores[i] = Convert.ToInt32((string)data["HighScores"][i]);
		}
		player.endlessScore = Convert.ToInt32((string)data["EndlessScore"]);
		player.endlessMoves = Convert.ToInt32((string)data["EndlessMoves"]);
		player.endlessSquaresMade = Convert.ToInt32((string)data["EndlessSquaresMade"]);
		foreach (JSONNode product in data["OwnedProducts"].AsArray)
		{
			player.ownedProducts.Add((PurchaseType)Enum.Parse(typeof(PurchaseType), (string)product));
		}
		foreach (JSONNode trophy in data["Trophies"].AsArray)
		{
			player.trophyNames.Add((string)trophy);
		}
		player.nickname = (string)data["Nickname"];
		player.guid = (string)data["Guid"];
		player.avatarURL = (string)data["AvatarURL"];
		player.finishedTutorial = Convert.ToBoolean((string)data["FinishedTutorial"]);
		for (int i = 0; i < player.playedGameModes.Length; i++)
		{
			player.playedGameModes[i] = Convert.ToBoolean((string)data["PlayedGameModes"][i]);
		}
		return player;
	}

	public void Save()
	{
		JSONClass data = new JSONClass();
		data["Dots"] = new JSONData(dotBalance.ToString());
		JSONClass powerupCounts = new JSONClass();
		foreach (KeyValuePair<PowerupType, int> entry in powerups)
		{
			powerupCounts[entry.Key.ToString()] = new JSONData(entry.Value.ToString());
		}
		data["Powerups"] = powerupCounts;
		data["HighScores"] = ToJSONArray(highScores);
		data["EndlessScore"] = new JSONData(endlessScore.ToString());
		data["EndlessMoves"] = new JSONData(endlessMoves.ToString());
		data["EndlessSquaresMade"] = new JSONData(endlessSquaresMade.ToString());
		data["OwnedProducts"] = ToJSONArray(ownedProducts);
		data["Trophies"] = ToJSONArray(trophyNames);
		data["Nickname"] = new JSONData(nickname);
		data["Guid"] = new JSONData(guid);
		data["AvatarURL"] = new JSONData(avatarURL);
		data["FinishedTutorial"] = new JSONData(finishedTutorial.ToString());
		data["PlayedGameModes"] = ToJSONArray(playedGameModes);
		PlayerPrefs.SetString(SaveKey, data.ToString());
	}

	public override string ToString()
	{
		return "dots=" + dotBalance
			+ ", powerups=" + string.Join(" ", powerups.Select(entry => entry.Key + ":" + entry.Value))
			+ ", highScores(timed/moves/endless)=" + string.Join("/", highScores)
			+ ", endlessScore=" + endlessScore
			+ ", endlessMoves=" + endlessMoves
			+ ", endlessSquaresMade=" + endlessSquaresMade
			+ ", owned=[" + string.Join(", ", ownedProducts) + "]"
			+ ", trophies=[" + string.Join(", ", trophyNames) + "]"
			+ ", nickname=" + nickname
			+ ", guid=" + guid
			+ ", avatarURL=" + avatarURL
			+ ", finishedTutorial=" + finishedTutorial
			+ ", playedGameModes=" + string.Join("/", playedGameModes);
	}

	private static int HighScoreIndex(GameMode mode)
	{
		switch (mode)
		{
			case GameMode.Timed:
				return 0;
			case GameMode.Moves:
				return 1;
			case GameMode.Endless:
				return 2;
			default:
				return -1;
		}
	}

	private static JSONArray ToJSONArray<T>(IEnumerable<T> values)
	{
		JSONArray array = new JSONArray();
		foreach (T value in values)
		{
			array.Add(new JSONData(value.ToString()));
		}
		return array;
	}

	private void RaiseChanged()
	{
		if (PlayerDataChanged != null)
		{
			PlayerDataChanged(this);
		}
	}
}
