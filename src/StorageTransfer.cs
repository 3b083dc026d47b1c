/*
 * Moves previously stored player data into a new Player and starts the application with that
 * player. TryTransferPlayerData asks the Android plugin for the data. ParsePlayerData receives it
 * as a JSON string and reads counts, high scores, trophies, purchases, powerups and profile fields
 * by the key constants below. When the parse gives nothing, it falls back to a fresh Player. Both
 * branches end in one StartApplicationWithPlayer call.
 */
using System;
using SimpleJSON;
using UnityEngine;


public class StorageTransfer : MonoBehaviour {
	private const string DotCountKey = "number_of_dots_in_bank";
	private const string TimeStopsCountKey = "number_of_time_freezes";
	private const string ShrinkersCountKey = "number_of_shrinkers";
	private const string ExpandersCountKey = "number_of_expanders";
	private const string TimedModeHighScoreKey = "timed_mode_high_score";
	private const string MovesModeHighScoreKey = "moves_mode_high_score";
	private const string EndlessModeHighScoreKey = "endless_mode_score";
	private const string EarnedTrophiesKey = "earned_trophies";
	private const string PurchasedEndlessModeKey = "endlessMode";
	private const string PurchasedDotDoublerKey = "dotDoubler";
	private const string EndlessMovesMadeKey = "kDotsGravityMovesMadeKey";
	private const string EndlessSquaresMadeKey = "kDotsGravitySquaresMadeKey";
	private const string HasBeenOnboardedKey = "player_has_been_onboarded_15";
	private const string NicknameKey = "nickname";
	private const string GUIDKey = "guid";
	
	public static void TryTransferPlayerData () {
		LoggerUtil.BellavexLog("Attempting to transfer old player data.");
		AndroidTransferPlayer.TransferPlayer();
	}
	
	public void ParsePlayerData (string playerDataJSON) {
		LoggerUtil.BellavexLog("Old player data received:\n" + playerDataJSON);

		Player player;
		// A null string is replaced by an empty one before parsing. The check below sends a null
		// or empty result to the fresh-Player branch.
		JSONNode data = JSON.Parse(playerDataJSON ?? string.Empty);
		if (data != null && data.Count > 0) {
			LoggerUtil.BellavexLog("Parsing transferred player data.");

			// Convert.ToInt32 and Convert.ToBoolean read the values as strings, so numbers and
			// flags must be text such as "12" or "true". Other text throws a FormatException.
			int dotCount = Convert.ToInt32((string)data[DotCountKey]);
			int[] modeHighScores = ParseModeHighscores(data);
			string[] trophyNames = ParseTrophyNames(data);
			bool endlessModePurchased = Convert.ToBoolean((string)data[PurchasedEndlessModeKey]);
			bool hasDotDoubler = Convert.ToBoolean((string)data[PurchasedDotDoublerKey]);
			
			player = new Player(dotCount, modeHighScores, trophyNames, endlessModePurchased, hasDotDoubler);
			int oldTimeStops = Convert.ToInt32((string)data[TimeStopsCountKey]);
			// Only the shortfall over what the new Player already holds is added. With 5 stored
			// time stops and 2 held, 3 are added; a stored count below the held count adds 0.
			player.AddPowerups(PowerupType.TimeStop, Math.Max(0, oldTimeStops - player.PowerupsLeft(PowerupType.TimeStop)));
			int oldShrinkers = Convert.ToInt32((string)data[ShrinkersCountKey]);
			player.AddPowerups(PowerupType.Shrinker, Math.Max(0, oldShrinkers - player.PowerupsLeft(PowerupType.Shrinker)));
			int oldExpanders = Convert.ToInt32((string)data[ExpandersCountKey]);
			player.AddPowerups(PowerupType.Expander, Math.Max(0, oldExpanders - player.PowerupsLeft(PowerupType.Expander)));
			player.endlessMoves = Convert.ToInt32((string)data[EndlessMovesMadeKey]);
			player.endlessSquaresMade = Convert.ToInt32((string)data[EndlessSquaresMadeKey]);
			// Onboarding, nickname and guid are applied only when their keys are present;
			// otherwise the Player keeps its own values.
			if (data[HasBeenOnboardedKey] != null) {
				player.finishedTutorial = Convert.ToBoolean((string)data[HasBeenOnboardedKey]);
				if (player.finishedTutorial) {
					// A finished tutorial marks the Timed and Moves modes as played.
					player.playedGameModes[(int)GameMode.Timed] = true;
					player.playedGameModes[(int)GameMode.Moves] = true;
				}
			}
			if (data[NicknameKey] != null) {
				player.nickname = Convert.ToString((string)data[NicknameKey]);
			}
			if (data[GUIDKey] != null) {
				player.guid = Convert.ToString((string)data[GUIDKey]);
			}

			LoggerUtil.BellavexLog("Player data transfer succeeded. Player: " + player);
		} else {
			LoggerUtil.BellavexLog("Player data transfer failed or no data found.");
			player = new Player();
		}

		Singleton<ApplicationManager>.Instance.StartApplicationWithPlayer(player, false);
	}
	
	private int[] ParseModeHighscores (JSONNode data) {
		// Slots 0, 1 and 2 hold the Timed, Moves and Endless scores.
		int[] highscores = new int[3];
		highscores[0] = Convert.ToInt32((string)data[TimedModeHighScoreKey]);
		highscores[1] = Convert.ToInt32((string)data[MovesModeHighScoreKey]);
		highscores[2] = Convert.ToInt32((string)data[EndlessModeHighScoreKey]);
		return highscores;
	}
	
	private string[] ParseTrophyNames (JSONNode data) {
		// Copies each element of the earned-trophies array, in order, as a string.
		string[] trophyList = new string[data[EarnedTrophiesKey].Count];
		for (int i = 0; i < trophyList.Length; i++) {
			trophyList[i] = Convert.ToString((string)data[EarnedTrophiesKey][i]);
		}
		return trophyList;
	}
}
