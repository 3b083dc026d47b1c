/*
 * A persistent singleton that turns the snow object on or off to match the current theme's snow
 * flag. It rechecks whenever the settings change.
 */
using UnityEngine;

public class UIEffectsManager : Singleton<UIEffectsManager> {
	public GameObject snow;
	
	protected override void SingletonAwake() {
		DontDestroyOnLoad(gameObject);
		CheckEffects ();
	}

	// Use this for initialization
	void Start () {
		if(Singleton<SettingsManager>.Instance) {
			Singleton<SettingsManager>.Instance.SettingsChanged += CheckEffects;
		}
		CheckEffects ();
	}
	
	void OnDestroy () {
		if(Singleton<SettingsManager>.Instance) {
			Singleton<SettingsManager>.Instance.SettingsChanged -= CheckEffects;
		}
	}

	void CheckEffects () {
		snow.SetActive (MyTheme.snow);
	}

	/// <summary>
	/// Returns the theme whose type equals the current theme type, or the first theme when none
	/// matches.
	/// </summary>
	ThemeInfo MyTheme {
		get {
			foreach (ThemeInfo themeInfo in Singleton<SettingsManager>.Instance.themes) {
				if (themeInfo . themeType == Singleton<SettingsManager> .Instance .CurrentThemeType) {
					return themeInfo;
				}
			}
			return Singleton<SettingsManager> .Instance .themes [0];
		}
	}
}
