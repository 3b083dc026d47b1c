/*
 * In-game power-up button showing the player's remaining uses, with its icon tinted by dot type. A
 * click reports a spent use-once power-up, opens the pause UI when none remain, or triggers the
 * power-up. Time stop is consumed at once, while shrinker and expander only open their UI and are
 * consumed when the board's dot picker raises PowerupUsed. The display refreshes on settings and
 * player-data changes, and OnDestroy removes the three subscriptions added in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupButton : ButtonExtension
{
	public PowerupType	powerupType;
	public DotType dotType;
	public bool useOnce;
	public Image dotImage;
	public Text usesRemainingText;
	public Text iconText;
	public Image disabledUnderlay;
	/// <summary>
	/// Set only after a use-once power-up is spent outside Endless mode; nothing in this class
	/// clears it.
	/// </summary>
	protected bool	disabled;
	
	protected int	UsesRemaining
	{
		get
		{
			return Singleton<ApplicationManager>.Instance.CurrentPlayer.PowerupsLeft(powerupType);
		}
	}
	
	private void Start()
	{
		UpdateAppearance();
		
		Singleton<SettingsManager>.Instance.SettingsChanged += new SettingsManager.SettingsChangedHandler(HandleSettingsChanged);
		Board.Instance.DotPickerOverlay.PowerupUsed += new DotPickerOverlay.PowerupUsedHandler(HandlePowerupUsed);
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged += new Player.PlayerDataChangedHandler(HandlePlayerDataChanged);
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		Singleton<SettingsManager>.Instance.SettingsChanged -= new SettingsManager.SettingsChangedHandler(HandleSettingsChanged);
		Board.Instance.DotPickerOverlay.PowerupUsed -= new DotPickerOverlay.PowerupUsedHandler(HandlePowerupUsed);
		Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged -= new Player.PlayerDataChangedHandler(HandlePlayerDataChanged);
	}
	
	
	private void UpdateAppearance()
	{
		iconText.color = Singleton<SettingsManager>.Instance.DotColorForDotType(dotType, -1);
		
		if(Singleton<SettingsManager>.Instance.CurrentTheme.themeType == ThemeType.Custom)
		{
			// The custom theme overrides the dot-type tint with 80% white.
			iconText.color = new Color(1,1,1,.8f);
		}
		usesRemainingText.text = UsesRemaining.ToString();
		
		if (disabledUnderlay)
		{
			disabledUnderlay.enabled = disabled;
			
			// Both texts drop to 25% alpha; iconText is recoloured above on every refresh, so this
			// branch re-dims it each time.
			if (disabled)
			{
				Color color = iconText.color;
				color.a = 0.25f;
				iconText.color = color;
				
				color = usesRemainingText.color;
				color.a = 0.25f;
				usesRemainingText.color = color;
			}		
		}
	}
	
	
	protected override void HandleButtonClick()
	{
		if (disabled && useOnce)
		{
			GameUIPanel.Instance.ShowUseOnceMessage();
		}
		else if (UsesRemaining == 0)
		{
			GameUIPanel.Instance.TogglePauseUI(powerupType, false);
		}
		else
		{
			switch (powerupType)
			{
				case PowerupType.TimeStop:
					GameUIPanel.Instance.TimeStop();
					// Time stop is recorded immediately through the same handler that the dot
					// picker's event calls.
					HandlePowerupUsed(PowerupType.TimeStop);
					break;
	
				case PowerupType.Shrinker:
					GameUIPanel.Instance.ToggleShrinkerUI();
					break;
					
				case PowerupType.Expander:
					GameUIPanel.Instance.ToggleExpanderUI();
					break;
			}
		}
	}
	
	
	private void HandlePowerupUsed(PowerupType type)
	{
		if (type != powerupType)
			return;
		
		// In Endless mode, use-once buttons are never disabled.
		if (useOnce && !disabled && Singleton<ApplicationManager>.Instance.CurrentGameMode != GameMode.Endless)
		{
			disabled = true;
		}
		
		// Each matching use is passed to the player and trophy managers and plays the sound named
		// after the enum value, for example TimeStop.
		Singleton<ApplicationManager>.Instance.CurrentPlayer.UsePowerupOnce(type);
		Singleton<TrophiesManager>.Instance.RecordPowerupUsed(type);
		Singleton<AudioManager>.Instance.PlaySound(type.ToString());
	}
	
	
	private void HandlePlayerDataChanged(Player player)
	{
		UpdateAppearance();
	}
	
	
	private void HandleSettingsChanged()
	{
		UpdateAppearance();
	}
}
