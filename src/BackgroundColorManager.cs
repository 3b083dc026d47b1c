using UnityEngine;

/// <summary>
/// Keeps the camera's background on the current theme's colour, and flashes it toward a dot
/// colour while a square is formed.
/// </summary>
public class BackgroundColorManager : MonoBehaviour
{
	private const float SquareFlashAmount = 0.3f;

	public static BackgroundColorManager Instance { get; private set; }

	public Camera sceneCamera;

	private void Awake()
	{
		Instance = this;
		UpdateBackgroundToCurrentTheme();
	}

	public void UpdateBackgroundToCurrentTheme()
	{
		sceneCamera.backgroundColor = Singleton<SettingsManager>.Instance.CurrentTheme.backgroundColor;
	}

	/// <summary>
	/// Stays until UpdateBackgroundToCurrentTheme is called.
	/// </summary>
	public void SetBackgroundForSquareFlash(DotType dotType)
	{
		Color themeColor = Singleton<SettingsManager>.Instance.CurrentTheme.backgroundColor;
		Color dotColor = Singleton<SettingsManager>.Instance.DotColorForDotType(dotType);
		sceneCamera.backgroundColor = Color.Lerp(themeColor, dotColor, SquareFlashAmount);
	}
}
