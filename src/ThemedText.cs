using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, keeps its Text in the current theme's text colour.
/// </summary>
public class ThemedText : MonoBehaviour
{
	private Text text;

	private void Awake()
	{
		text = GetComponent<Text>();
	}

	private void OnEnable()
	{
		Singleton<SettingsManager>.Instance.SettingsChanged += UpdateColor;
		UpdateColor();
	}

	private void OnDisable()
	{
		Singleton<SettingsManager>.Instance.SettingsChanged -= UpdateColor;
	}

	private void UpdateColor()
	{
		text.color = Singleton<SettingsManager>.Instance.TextColor;
	}
}
