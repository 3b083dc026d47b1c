using UnityEngine;

/// <summary>
/// The themes and the player's settings. The selected theme is kept in the player preferences.
/// </summary>
public class SettingsManager : Singleton<SettingsManager>
{
	public delegate void SettingsChangedHandler();

	public event SettingsChangedHandler SettingsChanged;

	public ThemeInfo[] themes;
	public bool vibrationEnabled = true;

	private const string ThemeKey = "theme";
	// The designer's dot slots in palette order, keyed as PurchaseButton stores them.
	private static readonly string[] CustomDotKeys = { "dot1", "dot2", "dot3", "dot4", "dot5" };
	private const string CustomBackgroundKey = "customBackground";

	public ThemeType CurrentThemeType
	{
		get
		{
			return (ThemeType)PlayerPrefs.GetInt(ThemeKey);
		}
		set
		{
			PlayerPrefs.SetInt(ThemeKey, (int)value);

			if (SettingsChanged != null)
			{
				SettingsChanged();
			}
		}
	}

	public ThemeInfo CurrentTheme
	{
		get
		{
			return GetThemeFromThemeType(CurrentThemeType);
		}
	}

	public Color TextColor
	{
		get
		{
			return CurrentTheme.textColor;
		}
	}

	protected override void SingletonAwake()
	{
		themes = ThemeData.CreateThemes();
		LoadCustomTheme();
	}

	public ThemeInfo GetThemeFromThemeType(ThemeType themeType)
	{
		foreach (ThemeInfo theme in themes)
		{
			if (theme.themeType == themeType)
			{
				return theme;
			}
		}

		return themes[0];
	}

	/// <summary>
	/// The current theme's colour for a dot type; palette -1 means the first palette.
	/// </summary>
	public Color DotColorForDotType(DotType type, int palette = -1)
	{
		if (palette < 0)
		{
			palette = 0;
		}

		return CurrentTheme.dotColorPalettes[palette].colors[(int)type].color;
	}

	/// <summary>
	/// Puts the designer's stored colours (keys dot1..dot5 and customBackground, each as _r, _g
	/// and _b floats) into the custom theme. A slot never stored keeps the theme's own colour.
	/// </summary>
	public void LoadCustomTheme()
	{
		ThemeInfo custom = GetThemeFromThemeType(ThemeType.Custom);
		DotColorEntry[] colors = custom.dotColorPalettes[0].colors;

		for (int i = 0; i < CustomDotKeys.Length; i++)
		{
			if (PlayerPrefs.HasKey(CustomDotKeys[i] + "_r"))
			{
				colors[i].color = StoredColor(CustomDotKeys[i]);
			}
		}

		if (PlayerPrefs.HasKey(CustomBackgroundKey + "_r"))
		{
			custom.backgroundColor = StoredColor(CustomBackgroundKey);
		}
	}

	private static Color StoredColor(string key)
	{
		return new Color(PlayerPrefs.GetFloat(key + "_r"), PlayerPrefs.GetFloat(key + "_g"), PlayerPrefs.GetFloat(key + "_b"));
	}
}
