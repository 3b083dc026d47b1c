using SimpleJSON;
using UnityEngine;

/// <summary>
/// Kept across scenes: the current player (saved whenever it changes), the mode and last round,
/// the open challenge, and the scene changes.
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
	public const string BootScene = "Boot";
	public const string MainMenuScene = "MainMenu";
	public const string GameScene = "Game";
	public const string PostgameScene = "Postgame";
	public const string ThemesScene = "Themes";
	public const string CustomizeScene = "Customize";
	public const string StoreScene = "Store";
	public const string TrophiesScene = "Trophies";
	public const string SettingsScene = "Settings";

	public Player CurrentPlayer { get; private set; }
	public GameMode CurrentGameMode { get; private set; }
	public RoundData LastRoundData { get; private set; }
	public JSONClass CurrentChallengeObject { get; set; }

	private void Start()
	{
		Player savedPlayer = Player.Load();

		if (savedPlayer == null && Application.platform == RuntimePlatform.Android)
		{
			// The transfer answers through StorageTransfer.ParsePlayerData, which calls
			// StartApplicationWithPlayer.
			StorageTransfer.TryTransferPlayerData();
		}
		else
		{
			StartApplicationWithPlayer(savedPlayer ?? new Player(), savedPlayer != null);
		}
	}

	public void StartApplicationWithPlayer(Player player, bool fromSave)
	{
		CurrentPlayer = player;
		player.PlayerDataChanged += HandlePlayerDataChanged;

		if (!fromSave)
		{
			player.Save();
		}

		LoadMainMenu();
	}

	public void SaveRoundData(RoundData roundData)
	{
		LastRoundData = roundData;
	}

	public void LoadGame(GameMode mode)
	{
		CurrentGameMode = mode;
		LastRoundData = null;
		Application.LoadLevel(GameScene);
	}

	/// <summary>
	/// Back from settings or themes during a round, the round resumes (paused); otherwise the main
	/// menu opens and the round and challenge are left.
	/// </summary>
	public void LoadMainMenu()
	{
		if (LastRoundData != null && (Application.loadedLevelName == SettingsScene || Application.loadedLevelName == ThemesScene))
		{
			Application.LoadLevel(GameScene);
		}
		else
		{
			LastRoundData = null;
			CurrentChallengeObject = null;
			Application.LoadLevel(MainMenuScene);
		}
	}

	public void LoadSettings()
	{
		Application.LoadLevel(SettingsScene);
	}

	public void LoadThemes()
	{
		Application.LoadLevel(ThemesScene);
	}

	public void LoadPostgame()
	{
		Application.LoadLevel(PostgameScene);
	}

	public void LoadStore()
	{
		Application.LoadLevel(StoreScene);
	}

	public void LoadTrophies()
	{
		Application.LoadLevel(TrophiesScene);
	}

	public void LoadCustomize()
	{
		Application.LoadLevel(CustomizeScene);
	}

	private void HandlePlayerDataChanged(Player player)
	{
		player.Save();
	}
}
