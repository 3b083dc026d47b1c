/*
 * Sets its Image, once at Start, to the colour for the given dot type from the first dot palette
 * of the current theme, or of pickerButton's theme if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotColorPreview : MonoBehaviour {

    public ThemePickerButton pickerButton;
    public DotType type;

    private void Start()
    {
        if(pickerButton == null)
        {
            GetComponent<Image>().color = Singleton<SettingsManager>.Instance.CurrentTheme.dotColorPalettes[0].colors[(int)type].color;
        }
        else
        {
            GetComponent<Image>().color = Singleton<SettingsManager>.Instance.GetThemeFromThemeType(pickerButton.theme).dotColorPalettes[0].colors[(int)type].color;
        }
    }
}
