using UnityEngine;
using System;
using UnityEngine.UI;
using SimpleJSON;

// GameUIManager is a singleton that handles pausing, settings, and before game UI events.
public class GameUIPanel : TransitionPanel
{
	public Canvas canvas;											// Main Canvas
	public LocalizedText resourceLabel;											// Label text for the resource type UI element
	public Text resourceValue;											// Value text for the resource type UI element
	public Text scoreValue;											// Value text for the score UI element
	public Button topButtonExample;							// Reference to top button for dynamic view calculations
	public Button bottomButtonExample;							// Reference to bottom button for dynamic view calculations
	public Button resourceButton;									// Reference to resource button for tutorial highlighting
	public Button player1Button;
	public Button player2Button;
	public Text player1ScoreValue;
	public Text player2ScoreValue;
	public ImageDownloader player1AvatarDownloader;
	public ImageDownloader player2AvatarDownloader;
	public Color resourceButtonHighlightColor;					// Color to highlight resource button
	public LocalizedText topMessage;											// Message showed above the board by this class
	public LocalizedText bottomMessage;											// Same as TopMessage
	public LocalizedText UIPauseButtonLabel;									// Label showing an appropriate action given the current UI state
	public float messageDisplayDuration;						// Duration of how long a UI message remains on screen
	public AnimationCurveAsset messagePosAnimCurve;									// Animation to use for position of message entrance on screen
	public float messagePosAnimSpeed;							// Animation duration for the messages
	public PausePanel pausePanel;													// Reference to the pause panel, which contains additional UI when the game is paused
	public UISwipeToClose swipeToClosePausePanel;										// Reference to swipe to close behavior for pause panel
	public TransitionPanel settingsPanel;													// Reference to the settings panel
	public UISwipeToClose swipeToCloseSettingsPanel;
	public EndlessStatsPanel statsPanel;													// Reference to the endless stats panel
	public UISwipeToClose swipeToCloseStatsPanel;
	public PurchasePanel purchasePanel;
	public UITransitionPositionAnimator PauseButtonPositionAnimator;															// Reference to the transition animator for the pause button
	public UITransitionPositionAnimator ResourceButtonPositionAnimator;
	public UITransitionPositionAnimator ScoreButtonPositionAnimator;																// Reference to the transition animator for the score button
	public UITransitionPositionAnimator topBarPositionAnimator;							// Reference to the transition animator for the top bar
	public GameObject ResourceButtonOverlay; // holds touch event triggers for resource button when powerup UI is showing
	public GameObject ScoreButtonOverlay; // holds touch event triggers for score button when powerup UI is showing

	/// <summary>
	/// Set in Awake by the first panel; a second panel logs an error and destroys its own
	/// GameObject, so Instance keeps pointing at the first.
	/// </summary>
	public static GameUIPanel Instance { get; private set; }						// Easy reference to UI manager object

	/// <summary>
	/// Defaults to Normal. TimeStop, Shrink and Expand are temporary powerup modes, while Paused,
	/// Settings and Stats mean the board is hidden behind a panel.
	/// </summary>
	private GameUIState state;										// Current state the UI manager is in
	/// <summary>
	/// Only assigned in Start when the mode is not Endless, so Update, TimeStop and Restart
	/// dereference it only outside Endless mode.
	/// </summary>
	private GameStateManager gsm;									// Reference to the game state manager for resource type and whether it is paused or not
	private Board board;
	private Vector2 topMessageDisplayPos;							// Display position (on screen) of a TopMessage
	private Vector2 bottomMessageDisplayPos;						// Same as TopMessageDisplayPos
	private ColorBlock resourceButtonOriginalColors;				// Original colors of resource button to repair this object when highlighting exits
	private RectTransform topMessageTransform;
	private RectTransform bottomMessageTransform;
	private Tweener topMessageTweener;
	private Tweener bottomMessageTweener;

	private UITransitionAnimator boardAnimator;

	// All potential states for UI manager are listed here
	private enum GameUIState
	{
		Normal = 0,
		TimeStop,
		Shrink,
		Expand,
		Paused,
		Settings,
		Stats,
	}

	// Property declarations
	public float TopInset { get { return topButtonExample.transform.GetComponent<RectTransform>().rect.height * canvas.scaleFactor; } }
	public float BottomInset { get { return bottomButtonExample.transform.GetComponent<RectTransform>().rect.height * canvas.scaleFactor; } }


	#region Overridden Methods/Events
	// Ensure the singleton pattern, setting up state and location of UI messages
	protected override void Awake()
	{
		base.Awake();

		if (Instance)
		{
			Debug.LogError("Attempting to instantiate Singleton class GameUIManager, but an instance already exists.");
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			
			// Tween targets and display positions are cached only on the surviving instance; a
			// duplicate is destroyed before touching them.
			topMessageTransform = topMessage.GetComponent<RectTransform>();
			bottomMessageTransform = bottomMessage.GetComponent<RectTransform>();
			topMessageTweener = topMessage.GetComponent<Tweener>();
			bottomMessageTweener = bottomMessage.GetComponent<Tweener>();
						
			// Position text to where specified
			topMessageDisplayPos = topMessage.GetComponent<RectTransform>().anchoredPosition;
			bottomMessageDisplayPos = bottomMessage.GetComponent<RectTransform>().anchoredPosition;
			// Messages start at the anchor origin and hidden, so nothing flashes on screen before
			// the first powerup message.
			topMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			bottomMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

			// Stop showing text for now
			topMessage.enabled = false;
			bottomMessage.enabled = false;
		}
	}


	protected override void Start()
	{
		board = Board.Instance;
		boardAnimator = board.GetComponent<UITransitionAnimator>();

		// Endless mode has no resource counter, so gsm stays unset and the score comes from the
		// player's saved endless score.
		if (Singleton<ApplicationManager>.Instance.CurrentGameMode != GameMode.Endless)
		{
			// Initialize the resource type label, value, and the score value
			gsm = Singleton<GameStateManager>.Instance;
			resourceLabel.localizedText = gsm.ResourceName;
			resourceValue.text = gsm.ResourceLeft.ToString();
			scoreValue.text = gsm.Score.ToString();
		}
		else
		{
			scoreValue.text = Singleton<ApplicationManager>.Instance.CurrentPlayer.EndlessScore.ToString();
		}

		// base.Start runs only after the labels hold real values, so they are filled before the
		// panel's own start-up runs.
		base.Start();

		ConfigureTopUIBar();
		AddThemedImages();

		// Saved round data means the player is returning from settings or themes mid-game, so the
		// board is hidden and the game reopens paused.
		if (Singleton<ApplicationManager>.Instance.LastRoundData != null)
		{
			// try just ignoring animate from nothing and instead animating from where things ought to be
			boardAnimator.AnimateDisappear(0.0f);
			SetButtonToUnpause();
			// Toggled directly instead of through TogglePauseUI, because that method would read
			// the default Normal state and run the full pause flow a second time.
			Singleton<GameStateManager>.Instance.TogglePause();
			state = GameUIState.Paused;
			pausePanel.AnimatePanelAppear();
		}

	}

	public void ConfigureTopUIBar()
	{
		if (Singleton<ApplicationManager>.Instance.CurrentGameMode == GameMode.Endless)
		{
			resourceButton.gameObject.SetActive(false);
		}
		else
		{
			PauseButtonPositionAnimator.gameObject.SetActive(false);
		}

		// In a challenge the two player buttons replace the single score button, and scoreValue is
		// redirected so Update writes the live score into the local player's label.
		if (Singleton<ApplicationManager>.Instance.CurrentChallengeObject != null)
		{
			// Update score to be the right panel
			scoreValue = Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_by"]["is_me"].AsBool ? player1ScoreValue : player2ScoreValue;

			// player1 always shows the sender's stored score and avatar, while player2 shows the
			// recipient's avatar.
			player1ScoreValue.text = Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_by"]["score"];

			player2AvatarDownloader.DownloadImage(Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_to"]["image_large"]);
			player1AvatarDownloader.DownloadImage(Singleton<ApplicationManager>.Instance.CurrentChallengeObject["sent_by"]["image_large"]);

			ScoreButtonPositionAnimator.gameObject.SetActive(false);
		}
		else
		{
			player1Button.gameObject.SetActive(false);
			player2Button.gameObject.SetActive(false);
		}
	}


	public void AddThemedImages()
	{
		// Add the themed images
		foreach (ImageOnBoard imageOnBoard in Singleton<SettingsManager>.Instance.CurrentTheme.imagesOnBoard)
		{
			GameObject imageObject = Instantiate(Resources.Load("ThemedImageOnBoard")) as GameObject;
			ThemedImageOnBoard themedImageOnBoard = imageObject.GetComponent<ThemedImageOnBoard>();
			themedImageOnBoard.gameObject.transform.SetParent(this.transform);
			themedImageOnBoard.gameObject.transform.SetAsFirstSibling();

			themedImageOnBoard.image.sprite = imageOnBoard.sprite;
			themedImageOnBoard.rect.sizeDelta = imageOnBoard.size;
			themedImageOnBoard.rect.localScale = new Vector3(1f, 1f, 1f);
			themedImageOnBoard.rect.anchorMin = imageOnBoard.anchorMin;
			themedImageOnBoard.rect.anchorMax = imageOnBoard.anchorMax;
			themedImageOnBoard.rect.anchoredPosition = imageOnBoard.positionOffScreen;

			// ShowThemedImages and HideThemedImages later animate between these two positions.
			themedImageOnBoard.GetComponent<UITransitionPositionAnimator>().onscreenPosition = imageOnBoard.positionOnScreen;
			themedImageOnBoard.GetComponent<UITransitionPositionAnimator>().offscreenPosition = imageOnBoard.positionOffScreen;

			themedImageOnBoard.GetComponent<UITransitionPositionAnimator>().AnimateAppear(0f);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Refreshed every frame, because the resource and score change without any event this
		// panel listens to.
		if (Singleton<ApplicationManager>.Instance.CurrentGameMode != GameMode.Endless)
		{
			// Update score value text
			resourceValue.text = gsm.ResourceLeft.ToString();
			scoreValue.text = gsm.Score.ToString();
		}
		else
		{
			scoreValue.text = Singleton<ApplicationManager>.Instance.CurrentPlayer.EndlessScore.ToString();
		}
	}

	private void OnApplicationPause(bool paused)
	{
		// Backgrounding the app pauses only from normal play, and does so immediately so the board
		// is already hidden on return. Other states are left alone.
		if (paused && state == GameUIState.Normal)
		{
			TogglePauseUI(PowerupType.None, true);
			pausePanel.transform.SetAsLastSibling();
		}
	}

	// Resets the board and state back to normal after a ton of UI
	// Unhighlights the board, hides overlay images, returns button to pause action
	public void ReturnToNormalUI(bool immediateUnhighlight)
	{
		// ReturnToNormalUI is used by every path that leaves a powerup, pause or stats mode. It
		// always ends in Normal with the button labelled Pause.
		AnimateMessageTextOut();
		board.UnhighlightAllDots(immediateUnhighlight);
		board.DotPickerOverlay.RemoveOverlay();
		SetButtonToPause();
		state = GameUIState.Normal;
	}

	// Freeze timer powerup

	// Shows UI elements relevant to the time stop, while in-progress
	public void TimeStop()
	{
		// If we are toggling off an existing state, return to normal
		if (state == GameUIState.Shrink || state == GameUIState.Expand)
		{
			board.UnhighlightAllDots();
			board.DotPickerOverlay.RemoveOverlay();
			topMessageTransform.anchoredPosition = Vector2.zero;
			bottomMessageTransform.anchoredPosition = Vector2.zero;
		}

		// Set back to normal during transition animation, there is no coming back from this anyway
		state = GameUIState.Normal;

		switch (gsm.resourceType)
		{
			// Different message depending on the resource type
			case ResourceType.Moves:
				topMessage.localizedText = "Added 5 more moves.";
				break;

			case ResourceType.Time:
				topMessage.localizedText = "Time stopped for 5 seconds.";
				break;

			default:
				Debug.LogError("Unrecognized resource type.");
				break;
		}
		// Show only the top
		topMessage.enabled = true;
		bottomMessage.enabled = false;
		AnimateMessageTextIn(() => AnimateMessageTextOut(messageDisplayDuration));

		// In Moves mode the effect adds moves, and the resource button is highlighted to draw
		// attention to the new count.
		Singleton<GameStateManager>.Instance.TimeStop();

		if (Singleton<GameStateManager>.Instance.resourceType == ResourceType.Moves)
		{
			HighlightResourceButton();
		}
	}


	// Shrinker / shuffler powerup

	// Shows UI elements relevant to the shrinker, while in-progress
	public void ToggleShrinkerUI()
	{
		// If we are toggling off an existing state, return to normal
		if (state != GameUIState.Shrink)
		{
			board.HighlightAllDots();
			board.DotPickerOverlay.AddOverlayForShrinker();
			topMessageTransform.anchoredPosition = Vector2.zero;
			bottomMessageTransform.anchoredPosition = Vector2.zero;
			topMessage.localizedText = "Select a dot to shrink off the board.";
			bottomMessage.localizedText = "Double tap a dot to quickly shrink.";
			// Show all texts
			topMessage.enabled = true;
			bottomMessage.enabled = true;
			// Both messages slide in, then slide out after messageDisplayDuration, while the
			// Shrink state stays until cancelled or a dot is picked.
			AnimateMessageTextIn(() => AnimateMessageTextOut(messageDisplayDuration));
			state = GameUIState.Shrink;
		}
		else
		{
			ReturnToNormalUI(false);
		}
		return;
	}


	// Expander powerup

	// Shows UI elements relevant to the expander, while in-progress
	public void ToggleExpanderUI()
	{
		// If we are toggling off an existing state, return to normal
		if (state != GameUIState.Expand)
		{
			board.HighlightAllDots();
			board.DotPickerOverlay.AddOverlayForExpander();
			topMessageTransform.anchoredPosition = Vector2.zero;
			bottomMessageTransform.anchoredPosition = Vector2.zero;
			topMessage.localizedText = "Select a color to remove.";

			// Only show top message
			topMessage.enabled = true;
			bottomMessage.enabled = false;
			AnimateMessageTextIn(() => AnimateMessageTextOut(messageDisplayDuration));
			state = GameUIState.Expand;
		}
		else
		{
			ReturnToNormalUI(false);
		}
	}

	public void ShowUseOnceMessage()
	{
		topMessageTransform.anchoredPosition = Vector2.zero;
		bottomMessageTransform.anchoredPosition = Vector2.zero;
		topMessage.localizedText = "Can only be used once a game.";
		// Only show top message
		topMessage.enabled = true;
		bottomMessage.enabled = false;
		AnimateMessageTextIn(() => AnimateMessageTextOut(messageDisplayDuration));
	}



	// Pause / settings / stats UI elements

	public void TogglePauseUIFromScoreButton()
	{
		if (Singleton<ApplicationManager>.Instance.CurrentGameMode == GameMode.Endless)
		{
			ToggleStatsUI();
		}
		else
		{
			TogglePauseUI();
		}
	}

	public void overrideStateToPause()
	{
		state = GameUIState.Paused;
	}

	// Shows UI elements relevant pausing, while paused
	public void TogglePauseUI()
	{
		TogglePauseUI(PowerupType.None);
	}

	// Shows UI elements relevant pausing, while paused
	public void TogglePauseUI(PowerupType powerupType, bool immediate = false)
	{
		// If we are toggling off an existing state, return to normal
		if (state == GameUIState.Shrink || state == GameUIState.Expand)
		{
			ReturnToNormalUI(false);
		}
		else
		{
			// While the currency purchase overlay is shown, the pause button does nothing.
			if (purchasePanel.overlayImage.enabled) {
				return;
			}

			// Stats and Settings are closed one level at a time, back to the previous screen,
			// rather than straight back to play.
			if (state == GameUIState.Stats)
			{
				ToggleStatsUI();
				return;
			}

			if (state == GameUIState.Settings)
			{
				ToggleSettingsUI();
				return;
			}
		
			// Time should stop with pause menu, dot swaps, etc
			if (Singleton<ApplicationManager>.Instance.CurrentGameMode != GameMode.Endless)
			{
				gsm.TogglePause();
			}

			// If we are not paused, then we want to pause
			if (state != GameUIState.Paused)
			{
				// Return to default settings, don't show text
				ReturnToNormalUI(true);

				// Only timed games grey out the dots, and UngreyOutDots restores them when the
				// board reappears.
				if (Singleton<ApplicationManager>.Instance.CurrentGameMode == GameMode.Timed)
				{
					board.GreyOutDots();
				}

				if (immediate) {
					boardAnimator.DisappearImmediately();
				} else {
					boardAnimator.AnimateDisappear(0.0f);
				}


				// Show pause menu panel's previous position					
				if (immediate)
				{
					pausePanel.PanelAppearImmediately();
					swipeToClosePausePanel.allowSwipeToClose = true;
				}
				else
					if(powerupType == PowerupType.None) {
						pausePanel.AnimatePanelAppear();
						swipeToClosePausePanel.allowSwipeToClose = true;
					} else {
						pausePanel.ShowPowerupPurchase((int)powerupType);
					}

				SetButtonToUnpause();
				state = GameUIState.Paused;
			}
			else // If we are paused, then we want to unpause (only the root pause menu has power to do this)
			{
				// Unpause, show board, etc.
				pausePanel.HidePowerupPurchase(false);
				boardAnimator.AnimateAppear(0.0f, board.UngreyOutDots);
				pausePanel.AnimatePanelDisappearRight();
				swipeToClosePausePanel.allowSwipeToClose = false;

				ReturnToNormalUI(true);
			}
		}


		return;
	}

	public void ToggleSettingsUI()
	{
		if (state != GameUIState.Settings)
		{
			// The settings panel appears only after this panel finishes disappearing. Pause
			// buttons are disabled so taps cannot reach the panel sliding away.
			AnimatePanelDisappear(() => settingsPanel.AnimatePanelAppear());
			pausePanel.AnimatePanelDisappearLeft();
			foreach (Button b in pausePanel.GetComponentsInChildren<Button>())
			{
				b.interactable = false;
			}
			swipeToClosePausePanel.allowSwipeToClose = false;
			swipeToCloseSettingsPanel.allowSwipeToClose = true;
			state = GameUIState.Settings;
		}
		else
		{
			settingsPanel.AnimatePanelDisappear();
			AnimatePanelAppear();
			foreach (Button b in pausePanel.GetComponentsInChildren<Button>())
			{
				b.interactable = true;
			}
			pausePanel.AnimatePanelAppear();
			swipeToClosePausePanel.allowSwipeToClose = true;
			swipeToCloseSettingsPanel.allowSwipeToClose = false;
			state = GameUIState.Paused;

		}
	}

	public void SetButtonToUnpause()
	{
		UIPauseButtonLabel.localizedText = "Unpause";
	}

	public void SetButtonToPause()
	{
		UIPauseButtonLabel.localizedText = "Pause";
	}

	public void ToggleStatsUI()
	{
		// Stats opens from the score button in Endless mode, and can also be reached while paused,
		// so the pause panel is moved aside first.
		if (state == GameUIState.Paused)
		{
			pausePanel.AnimatePanelDisappearRight();
		}

		if (state != GameUIState.Stats)
		{
			// Return to default settings, don't show text
			ReturnToNormalUI(true);

			if (Singleton<ApplicationManager>.Instance.CurrentGameMode == GameMode.Timed)
			{
				board.GreyOutDots();
			}

			boardAnimator.AnimateDisappear(0.0f);
			statsPanel.AnimatePanelAppear();
			// The pause panel is put last while stats is shown and sent back to first when stats
			// closes.
			pausePanel.transform.SetAsLastSibling();
			statsPanel.GetComponent<UISwipeToClose>().allowSwipeToClose = true;

			SetButtonToUnpause();
			state = GameUIState.Stats;
		}
		else // If we're showing stats, then swap back board appear
		{
			boardAnimator.AnimateAppear(0.0f, board.UngreyOutDots);
			pausePanel.transform.SetAsFirstSibling();
			statsPanel.AnimatePanelDisappear();
			statsPanel.GetComponent<UISwipeToClose>().allowSwipeToClose = false;
			ReturnToNormalUI(true);
		}
	}


	// Use this method once a powerup is in use, and maybe-probably-definitely in the final stretch of the timer
	public void HighlightResourceButton()
	{
		// The current colours are stored on every call, so two highlights in a row without an
		// unhighlight would store the highlight colours as the originals.
		resourceButtonOriginalColors = resourceButton.colors;
		ColorBlock newColors = resourceButtonOriginalColors;
		newColors.normalColor = resourceButtonHighlightColor;
		newColors.highlightedColor = resourceButtonHighlightColor;
		resourceButton.colors = newColors;

	}

	// Unhighlight in the same way that's associated with highlighting the button
	public void UnhighlightResourceButton()
	{
		resourceButton.colors = resourceButtonOriginalColors;
	}


	// Restarts the game - reload with same settings
	public void Restart()
	{
		// Reload with same settings
		GameMode mode = GameMode.None;


		Singleton<AudioManager>.Instance.PlaySound("Cheesy");

		switch (gsm.resourceType)
		{

			case ResourceType.Time:
				mode = GameMode.Timed;
				break;

			case ResourceType.Moves:
				mode = GameMode.Moves;
				break;

			default:
				Debug.LogError("Unrecognized resource type.");
				break;
		}

		AnimatePanelDisappear(() => Singleton<ApplicationManager>.Instance.LoadGame(mode));
		pausePanel.AnimatePanelDisappearRight();
	}

	public override void OpenSettings()
	{
		// Round data is saved before leaving, and Start later checks for it to resume the game in
		// the paused state.
		Singleton<ApplicationManager>.Instance.SaveRoundData(Singleton<GameStateManager>.Instance.RoundDataThisGame());
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadSettings);
		pausePanel.AnimatePanelDisappearLeft();
		// bring to foreground so it can be swiped closed
		this.transform.SetAsLastSibling();
	}

	public override void OpenThemes()
	{
		Singleton<ApplicationManager>.Instance.SaveRoundData(Singleton<GameStateManager>.Instance.RoundDataThisGame());
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadThemes);
		pausePanel.AnimatePanelDisappearLeft();
		// bring to foreground so it can be swiped closed
		this.transform.SetAsLastSibling();
	}

	// Exits the game
	public void ExitToMenu()
	{
		pausePanel.AnimatePanelDisappearRight();
		Singleton<AudioManager>.Instance.PlaySound("Exit");

		if (Singleton<ApplicationManager>.Instance.CurrentChallengeObject != null)
		{
			// A rematch challenge goes back to the challenge list, and any other challenge ends
			// the game, presumably so its score gets submitted.
			if (Singleton<ApplicationManager>.Instance.CurrentChallengeObject["status"].Value == "rematch")
			{
				OpenChallenges();
			}
			else
			{
				gsm.EndGame();
			}
		}
		else
		{
			OpenMainMenu();
		}
	}

	public void HideTopbar()
	{
		topBarPositionAnimator.AnimateDisappear(0.0f);
		ResourceButtonOverlay.SetActive(false);
		ScoreButtonOverlay.SetActive(false);
	}

	public void ShowTopbar()
	{
		topBarPositionAnimator.AnimateAppear(0.0f);
		ResourceButtonOverlay.SetActive(true);
		ScoreButtonOverlay.SetActive(true);
	}


	// override base class to animate in themed images as well
	public override void AnimatePanelAppear(Action completion)
	{
		base.AnimatePanelAppear(completion);
		ShowThemedImages();
	}

	// override base class to animate in themed images as well
	public override void AnimatePanelDisappear(Action completion)
	{
		base.AnimatePanelDisappear(completion);
		HideThemedImages();
	}

	// Plays animation when text messages are to be shown on the board
	private void AnimateMessageTextIn(Action completion = null)
	{
		// Position text to animate in from off the screen
		topMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(topMessageDisplayPos.x, topMessageDisplayPos.y * -1.0f);
		bottomMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(bottomMessageDisplayPos.x, bottomMessageDisplayPos.y * -1.0f);

		// Animate showing the text
		Vector2 start = new Vector2(topMessageDisplayPos.x, topMessageDisplayPos.y * -1.0f);
		Vector2 finish = topMessageDisplayPos;
		// Both tweens get the same completion, so it runs twice. With the usual completion, each
		// message's slide-out is therefore scheduled twice.
		topMessageTweener.TweenProperty("pos", newPos => { topMessageTransform.anchoredPosition = newPos; }, start, finish, messagePosAnimCurve, messagePosAnimSpeed, 0.0f, completion);

		start = new Vector2(bottomMessageDisplayPos.x, bottomMessageDisplayPos.y * -1.0f);
		finish = bottomMessageDisplayPos;
		bottomMessageTweener.TweenProperty("pos", newPos => { bottomMessageTransform.anchoredPosition = newPos; }, start, finish, messagePosAnimCurve, messagePosAnimSpeed, 0.0f, completion);
	}


	// Plays animation when text messages are to be hidden from the board
	private void AnimateMessageTextOut(float delay = 0)
	{
		Vector2 start = topMessageDisplayPos;
		Vector2 finish = new Vector2(topMessageDisplayPos.x, topMessageDisplayPos.y * -1.0f);

		// Each message is disabled only after it has moved fully off-screen.
		topMessageTweener.TweenProperty("pos", newPos => { topMessageTransform.anchoredPosition = newPos; }, start, finish, messagePosAnimCurve, messagePosAnimSpeed, delay, () => topMessage.enabled = false);

		start = bottomMessageDisplayPos;
		finish = new Vector2(bottomMessageDisplayPos.x, bottomMessageDisplayPos.y * -1.0f);
		bottomMessageTweener.TweenProperty("pos", newPos => { bottomMessageTransform.anchoredPosition = newPos; }, start, finish, messagePosAnimCurve, messagePosAnimSpeed, delay, () => bottomMessage.enabled = false);
	}

	private void ShowThemedImages()
	{
		// Finds every themed image in the scene, not only this panel's children.
		foreach (ThemedImageOnBoard themedImage in FindObjectsOfType<ThemedImageOnBoard>())
		{
			themedImage.GetComponent<UITransitionPositionAnimator>().AnimateAppear(0f);
		}
	}

	private void HideThemedImages()
	{
		foreach (ThemedImageOnBoard themedImage in FindObjectsOfType<ThemedImageOnBoard>())
		{
			themedImage.GetComponent<UITransitionPositionAnimator>().AnimateDisappear(0f);
		}
	}


	#endregion
}
