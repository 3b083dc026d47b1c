/*
 * Fills this object with one swatch per palette colour, then marks the swatch that matches the
 * selected colour slot. At Start it clones paletteItem for each entry of palette.colors, forces
 * alpha to 1 and parents the clone here. It then reads the Image colour of the selected
 * CustomColorObject, or white if none is selected. Every ColorSelector in the scene whose colour
 * equals it gets dotSprite, and the rest are cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPaletteManager : MonoBehaviour {
    public GameObject paletteItem;
    public bool isBackground;
    public CustomThemePalette palette;
    private void Start()
    {
        Color[] colors = palette.colors;
        for (int i = 0; i < 1; i++)
        {
            for (int j = 0; j < colors.Length; j++)
            {
                GameObject go = Instantiate(paletteItem) as GameObject;
                Color col = colors[j];
                col.a = 1f;
                go.GetComponent<Image>().color = col;
                go.transform.SetParent(this.transform);
            }
        }
        Color currentColor = Color.white;
        // search for the full alpha current color - we will use this to check if we need to highlight the color selectors
        foreach(CustomColorObject colorObject in FindObjectsOfType<CustomColorObject>())
        {
            // If several slots are selected, the last one found wins.
            if(colorObject.isSelected == true)
            {
                currentColor = colorObject.GetComponent<Image>().color;
            }
        }

        foreach (ColorSelector selector in FindObjectsOfType<ColorSelector>())
        {
            if(selector.GetComponent<Image>().color == currentColor)
            {
                selector.GetComponent<Image>().sprite = selector.dotSprite;
            }
            else
            {
                selector.GetComponent<Image>().sprite = null;    
            }
        }
    }
}
