using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The trophies and what earns them. A trophy is earned once, and pays its dot bonus then.
/// </summary>
public class TrophiesManager : Singleton<TrophiesManager>
{
	private const int RoundScoreForTrophy = 100;

	// Static, so that a Player can map its stored trophy names without a manager in the scene.
	internal static readonly Trophy[] trophyList =
	{
		new Trophy { name = "Frozen in Time", triggerDescription = "Use a Time Stop.", imageName = "t", dotBonus = 50 },
		new Trophy { name = "Shrink Ray", triggerDescription = "Use a Shrinker.", imageName = "s", dotBonus = 50 },
		new Trophy { name = "Big Bang", triggerDescription = "Use an Expander.", imageName = "e", dotBonus = 50 },
		new Trophy { name = "Power Shopper", triggerDescription = "Buy powerups during a round.", imageName = "b", dotBonus = 100 },
		new Trophy { name = "Centurion", triggerDescription = "Score 100 or more in a round.", imageName = "h", dotBonus = 200 },
		new Trophy { name = "Square Deal", triggerDescription = "Make a square.", imageName = "q", dotBonus = 25 },
	};

	public Trophy[] AllTrophies
	{
		get
		{
			return trophyList;
		}
	}

	/// <summary>
	/// The current player's trophies, in AllTrophies order.
	/// </summary>
	public Trophy[] EarnedTrophies
	{
		get
		{
			HashSet<Trophy> earned = Singleton<ApplicationManager>.Instance.CurrentPlayer.TrophySet;
			return trophyList.Where(earned.Contains).ToArray();
		}
	}

	public void RecordPowerupUsed(PowerupType type)
	{
		switch (type)
		{
			case PowerupType.TimeStop:
				Earn(trophyList[0]);
				break;
			case PowerupType.Shrinker:
				Earn(trophyList[1]);
				break;
			case PowerupType.Expander:
				Earn(trophyList[2]);
				break;
		}
	}

	public void RecordPowerupsBought()
	{
		Earn(trophyList[3]);
	}

	public void RecordRoundScore(int score)
	{
		if (score >= RoundScoreForTrophy)
		{
			Earn(trophyList[4]);
		}
	}

	public void RecordSquare()
	{
		Earn(trophyList[5]);
	}

	private void Earn(Trophy trophy)
	{
		Player player = Singleton<ApplicationManager>.Instance.CurrentPlayer;
		if (player.TrophySet.Contains(trophy))
		{
			return;
		}

		player.EarnTrophy(trophy);
		player.AdjustDotBalanceBy(trophy.dotBonus);
		Debug.Log("trophy earned: " + trophy.name);
	}
}
