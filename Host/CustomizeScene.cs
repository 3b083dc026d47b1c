using UnityEngine;
using UnityEngine.UI;

// The designer: a slot per custom colour (five dots and the background), each with its palette of
// swatches, and a preview of the dots and background. Pick a slot, then press a swatch (or drag
// across swatches with the button held).
public static class CustomizeScene
{
    private static readonly string[] SlotNames = { "Dot 1", "Dot 2", "Dot 3", "Dot 4", "Dot 5", "Background" };
    private static readonly string[] Keys = { "dot1", "dot2", "dot3", "dot4", "dot5", "customBackground" };

    // The dot swatches start with the five colours the designer-mode purchase stores; the
    // background swatches with its background.
    private static readonly CustomThemePalette DotPalette = new CustomThemePalette
    {
        colors = new[]
        {
            Rgb(201, 0, 133), Rgb(84, 138, 173), Rgb(191, 101, 101), Rgb(149, 196, 0), Rgb(255, 255, 255),
            Rgb(230, 80, 40), Rgb(250, 200, 40), Rgb(40, 170, 120), Rgb(70, 90, 220), Rgb(140, 70, 200),
        },
    };
    private static readonly CustomThemePalette BackgroundPalette = new CustomThemePalette
    {
        colors = new[] { Rgb(58, 51, 50), Rgb(20, 24, 40), Rgb(245, 240, 230), Rgb(30, 60, 50), Rgb(90, 30, 40) },
    };

    private static GameObject[] swatchPrefabs;

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.CustomizeScene, Make);

        // A swatch per slot, named after it: "Dot 1 Swatch" (press "Dot 1 Swatch#N" for the Nth colour).
        swatchPrefabs = new GameObject[SlotNames.Length];
        for (int i = 0; i < SlotNames.Length; i++)
        {
            var swatch = Build.Root(SlotNames[i] + " Swatch");
            Build.Add<Image>(swatch);
            Build.Add<MouseInputReceiver>(swatch);
            Build.Add<ColorSelector>(swatch).dotSprite = Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
            swatchPrefabs[i] = EngineHost.MakePrefab(swatch);
        }
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Customize");
        var designer = Build.Panel<TransitionPanel>(root, "Designer Panel", new Vector2(Build.CanvasWidth, 0));
        var d = designer.gameObject;
        Build.SoundButton(d, "Designer Back Button", designer.OpenMainMenu, "Back", false);

        // The previews come first, so the slots' colours land on them after the previews' own.
        ThemeInfo custom = Singleton<SettingsManager>.Instance.GetThemeFromThemeType(ThemeType.Custom);
        var previews = new Image[SlotNames.Length];
        for (int i = 0; i < SlotNames.Length; i++)
            previews[i] = Build.Image(d, "Preview " + SlotNames[i]);
        for (int i = 0; i < 5; i++)
            Build.Add<DotColorPreview>(previews[i].gameObject).type = (DotType)i;

        for (int i = 0; i < SlotNames.Length; i++)
        {
            bool background = i == 5;
            var slot = Build.Add<CustomColorObject>(Build.SoundButton(d, SlotNames[i] + " Slot", null, null).gameObject);
            slot.playerPreferencesKey = Keys[i];
            slot.playerPreferencesKeyIndex = background ? 0 : i;
            slot.defaultColorIndex = background ? 0 : i;
            slot.so = background ? null : custom.dotColorPalettes[0];
            slot.theme = background ? custom : null;
            slot.selected = Build.Image(slot.gameObject, SlotNames[i] + " Slot Selected");
            slot.selected.enabled = false;
            slot.toUpdate = previews[i];

            // A palette waits one screen to the left. Its swatches are made in its Start, while the
            // panel still sits one screen to the right, so they keep the world origin: a local 0.
            var palette = Build.Child(d, SlotNames[i] + " Palette");
            slot.palette = Build.Animator<UITransitionPositionAnimator>(palette, Vector2.zero, new Vector2(-Build.CanvasWidth, 0));
            var manager = Build.Add<ColorPaletteManager>(palette);
            manager.paletteItem = swatchPrefabs[i];
            manager.palette = background ? BackgroundPalette : DotPalette;
        }

        root.SetActive(true);
    }

    private static Color Rgb(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}
