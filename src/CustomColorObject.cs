/*
 * A custom-theme colour slot whose RGB is persisted in PlayerPrefs under playerPreferencesKey with
 * the suffixes _r, _g and _b. Reading SetColor loads the stored colour, or the palette colour at
 * defaultColorIndex when no _r key exists. It also pushes that colour into the linked dot palette
 * entry, theme and preview image. Assigning it saves and pushes the same way unless an unselected
 * slot already shows that colour. Clicking a slot deselects the others and hides their palettes,
 * then marks this slot, highlights its matching swatch and shows its palette.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomColorObject : ButtonExtension {

    public bool isSelected;
    public string playerPreferencesKey;
    public int playerPreferencesKeyIndex;
    public Color defaultColor;
    public int defaultColorIndex;
    public DotColorPaletteInfo so;
    public ThemeInfo theme;
    public Image selected;
    public Image toUpdate;
    public UITransitionPositionAnimator palette;
    public Text buttonLabel;
    public bool alphaEnabledImage;

    public void Start()
    {
        // Going through the getter rather than a field makes Start also copy the loaded colour
        // into so, theme and toUpdate.
        GetComponent<Image>().color = SetColor;
    }
    public Color SetColor
    {
        get 
        {
            Color color; 
            // A missing _r key returns the -1 default, which selects the palette default instead
            // of stored values.
            if(PlayerPrefs.GetFloat(playerPreferencesKey+"_r",-1) == -1f)
            {
                color = palette.GetComponent<ColorPaletteManager>().palette.colors[defaultColorIndex];
                color.a = 1f;
            }
            else
            {
                // Alpha is not stored; the three-argument Color constructor gives alpha 1.
                color = new Color( PlayerPrefs.GetFloat(playerPreferencesKey + "_r"), PlayerPrefs.GetFloat(playerPreferencesKey + "_g"), PlayerPrefs.GetFloat(playerPreferencesKey + "_b") );
            }
            if(so != null)
            {
                // playerPreferencesKeyIndex picks which entry of the dot palette this slot drives.
                so.colors[playerPreferencesKeyIndex].color = color;
            }
            if(theme != null)
            {
                // A slot with theme set becomes the background for both normal and colourblind
                // modes, and its colour is also used for the colourblind icons of the first five
                // dot entries.
                theme.backgroundColor = color;
                theme.backgroundColorblindColor = color;

                // The first dot palette needs at least five colours, or these indices are out of
                // range.
                theme.dotColorPalettes[0].colors[0].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[1].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[2].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[3].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[4].colorblindIconColor = color;
            }
            if(toUpdate != null)
            {
                toUpdate.color = color;
            }
            return color;
        }

        set
        {
            // don't allow the same color for two different colors

            foreach (CustomColorObject obj in FindObjectsOfType<CustomColorObject>())
            {
                // Only unselected slots are compared, by the colour their Image shows, so
                // re-applying the selected slot's own colour is allowed. A match makes the whole
                // assignment a silent no-op, which ColorSelector.UpdateColor detects by rereading
                // the slot's Image colour.
                if (obj.isSelected == false && obj.GetComponent<Image>().color == value)
                {
                    return;
                }
            }
            
            PlayerPrefs.SetFloat(playerPreferencesKey + "_r", value.r);
            PlayerPrefs.SetFloat(playerPreferencesKey + "_g", value.g);
            PlayerPrefs.SetFloat(playerPreferencesKey + "_b", value.b);
            // Reading the values back from PlayerPrefs makes the pushed colour the same one the
            // getter will load later, with alpha 1.
            Color color = new Color(PlayerPrefs.GetFloat(playerPreferencesKey + "_r"), PlayerPrefs.GetFloat(playerPreferencesKey + "_g"), PlayerPrefs.GetFloat(playerPreferencesKey + "_b"));

            if(so != null)
            {
                so.colors[playerPreferencesKeyIndex].color = color;
            }
            if(theme != null)
            {
                theme.backgroundColor = color;
                theme.backgroundColorblindColor = color;
                theme.dotColorPalettes[0].colors[0].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[1].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[2].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[3].colorblindIconColor = color;
                theme.dotColorPalettes[0].colors[4].colorblindIconColor = color;
            }

            if(buttonLabel != null)
            {
                buttonLabel.color = color;
            }

            // The slot's own Image and buttonLabel are updated only in the setter; the getter
            // leaves them alone.
            GetComponent<Image>().color = color;
            if(toUpdate != null)
            {
                toUpdate.color = color;
            }
        }
    }

    protected override void HandleButtonClick()
    {
        // Only one slot stays selected: every other selected slot is cleared, its marker is dimmed
        // or hidden, and its palette is animated away.
        foreach(CustomColorObject other in FindObjectsOfType<CustomColorObject>())
        {
            if(other.isSelected == true && other != this)
            {
                other.isSelected = false;
                if(other.alphaEnabledImage == true)
                {
                    // With alphaEnabledImage the marker stays visible at 25% alpha instead of
                    // being disabled; selecting raises it to 95%.
                    other.selected.color = new Color(1f, 1f, 1f, 0.25f);
                }
                else
                {
                    other.selected.enabled = false;
                }
                other.palette.AnimateDisappear();
            }
        }
		isSelected = true;
        if(alphaEnabledImage == true)
        {
            selected.color = new Color(1f, 1f, 1f, 0.95f);
        }
        else
        {
            selected.enabled = true;
        }

        foreach (ColorSelector obj in FindObjectsOfType<ColorSelector>())
        {
            // Only swatches parented directly under this slot's own palette are touched, unlike
            // ColorPaletteManager, which scans every selector.
            if (obj.transform.parent == palette.transform)
            {
                if (obj.GetComponent<Image>().color == GetComponent<Image>().color)
                {
                    obj.GetComponent<Image>().sprite = obj.dotSprite;
                }
                else
                {
                    obj.GetComponent<Image>().sprite = null;
                }
            }
        }
		palette.AnimateAppear(0f);
    }
}
