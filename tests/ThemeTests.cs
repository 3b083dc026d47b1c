/*
 * Covers buying, choosing and designing themes. A dots theme costs 2,500 dots, and a shortfall
 * opens the bundle offer. A money theme goes through the store, which fails unless PayForTest was
 * called. The helpers read the live scene: whether the Snow object is active, the colour of the
 * nth "Dot 1 Swatch", and a colour saved as three PlayerPrefs floats. A second Boot checks that a
 * choice survives a restart.
 */
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThemeTests : GameTest
{
    private static SettingsManager Settings { get { return Singleton<SettingsManager>.Instance; } }

    /// <summary>
    /// Takes the first object named Snow, active or not, so it reports the winter effect being off
    /// as well as on.
    /// </summary>
    private static bool Snowing { get { return EngineHost.SceneObjects().First(go => go.name == "Snow").activeSelf; } }

    private static Color Swatch(int n)
    {
        // n counts from 1. Swatch(8) is the eighth object named "Dot 1 Swatch", in the order
        // SceneObjects returns them.
        return EngineHost.SceneObjects().Where(go => go.name == "Dot 1 Swatch").ElementAt(n - 1).GetComponent<Image>().color;
    }

    private static Color Stored(string key)
    {
        // Reads the key with the suffixes _r, _g and _b. The Color constructor with three values
        // gives alpha 1.
        return new Color(PlayerPrefs.GetFloat(key + "_r"), PlayerPrefs.GetFloat(key + "_g"), PlayerPrefs.GetFloat(key + "_b"));
    }

    [Fact]
    public void DotsThemeBoughtSpendsThePriceIsSelectedAndKeptAndPickingChangesTheTheme()
    {
        // The 3,000 dots saved here minus the 2,500 price leaves the 500 checked below.
        SavePlayer(p => p.AdjustDotBalanceBy(3000));
        Boot();
        Run("click Themes Button");
        string themes = Screen();
        Assert.Contains("Theme Winter Label: WINTER — 2,500 dots", themes);
        Assert.Contains("Theme Midnight Label: MIDNIGHT - $1.99", themes);
        // Selecting Classic first makes the later Classic pick a change from Winter rather than a
        // repeat.
        Run("click Theme Classic Button", "click Theme Winter Button", "wait 1");
        Assert.Contains("Buy Theme With Dots Label: 2,500 dots", Screen());
        Run("click Buy Theme With Dots Button");
        Assert.Contains("Enjoy your new theme.", Screen());
        Assert.Equal(500, Player.DotBalance);
        Assert.True(Player.OwnsProduct(PurchaseType.WinterTheme));
        Assert.Equal(ThemeType.Winter, Settings.CurrentThemeType);
        Assert.True(Snowing);

        // Booting again reloads saved settings, so Winter and its snow must still be there.
        Boot();
        Assert.Equal(ThemeType.Winter, Settings.CurrentThemeType);
        Assert.True(Snowing);
        int changed = 0;
        Settings.SettingsChanged += () => changed++;
        Run("click Themes Button", "click Theme Classic Button");
        Assert.Equal(ThemeType.Classic, Settings.CurrentThemeType);
        // Picking a theme raises SettingsChanged once, not once per step.
        Assert.Equal(1, changed);
        Assert.False(Snowing);
    }

    [Fact]
    public void TooFewDotsOpensTheBundleStoreAndTheMoneyThemeEndsUnpaid()
    {
        SavePlayer(p => p.AdjustDotBalanceBy(100));
        Boot();
        // 100 dots is below the 2,500 price, so buying with dots opens the bundle offer instead of
        // spending.
        Run("click Themes Button", "click Theme Winter Button", "wait 1", "click Buy Theme With Dots Button", "wait 1");
        Assert.Contains("Small Dot Bundle Label: 1,000 dots", Screen());
        Run("click Dot Bundle Offer Close Button", "click Theme Purchase Close Button", "wait 1", "click Theme Midnight Button", "wait 1");
        Assert.Contains("Dot Bundle Error Title: Unable to Reach Store", Screen());
        // Neither the shortfall nor the unpaid Midnight purchase changes the balance, ownership or
        // theme.
        Assert.Equal(100, Player.DotBalance);
        Assert.False(Player.OwnsProduct(PurchaseType.WinterTheme) || Player.OwnsProduct(PurchaseType.MidnightTheme));
        Assert.Equal(ThemeType.Classic, Settings.CurrentThemeType);
    }

    [Fact]
    public void ConfirmationSellsItsThemeAndTheMoneyThemeItsOwn()
    {
        SavePlayer(p => p.AdjustDotBalanceBy(100));
        Boot();
        AppStore.PayForTest();
        // Winter's purchase dialog is closed before Midnight is pressed. The paid purchase must
        // therefore buy Midnight only, not the theme opened first.
        Run("click Themes Button", "click Theme Winter Button", "wait 1", "click Theme Purchase Close Button", "wait 1", "click Theme Midnight Button", "wait 1");
        Assert.True(Player.OwnsProduct(PurchaseType.MidnightTheme));
        Assert.False(Player.OwnsProduct(PurchaseType.WinterTheme));
        Assert.NotEqual(ThemeType.Winter, Settings.CurrentThemeType);

        Run("click Dot Bundle Loading Close Button", "wait 1", "click Theme Winter Button", "wait 1", "click Buy Theme With Money Button", "wait 1");
        Assert.True(Player.OwnsProduct(PurchaseType.WinterTheme));
        Assert.Equal(ThemeType.Winter, Settings.CurrentThemeType);
        // Paying money for Winter leaves the 100 dots untouched.
        Assert.Equal(100, Player.DotBalance);
    }

    [Fact]
    public void DesignerColourIsStoredDuplicateRefusedAndUsedByTheCustomTheme()
    {
        // Saving DesignerMode as owned lets the Custom theme open the designer.
        SavePlayer(p => p.ApplyNonconsumablePurchase(PurchaseType.DesignerMode, 0));
        Boot();
        Run("click Themes Button", "click Theme Custom Button", "wait 1", "click Dot 1 Slot");
        Assert.Equal(ApplicationManager.CustomizeScene, Application.loadedLevelName);
        Color picked = Swatch(8);
        // Pressing swatch 7, moving onto swatch 8 and releasing picks swatch 8, the one under the
        // release.
        Run("press Dot 1 Swatch#7", "enter Dot 1 Swatch#8", "release");
        Assert.Equal(picked, Stored("dot1"));
        Assert.Equal(picked, Find<Image>("Dot 1 Slot").color);
        Assert.Equal(picked, Find<Image>("Preview Dot 1").color);
        // The Dot 2 slot already uses the second swatch's colour, so picking it for dot 1 below is
        // a duplicate.
        Assert.Equal(Find<Image>("Dot 2 Slot").color, Swatch(2));
        // The duplicate is refused: the stored colour and the slot keep swatch 8.
        Run("press Dot 1 Swatch#2", "release");
        Assert.Equal(picked, Stored("dot1"));
        Assert.Equal(picked, Find<Image>("Dot 1 Slot").color);

        Play("Moves");
        Assert.Equal(ThemeType.Custom, Settings.CurrentThemeType);
        Dot dot = At(0, 0);
        // In the custom theme, dot 1's colour is the one shown for DotType.Blue.
        dot.Type = DotType.Blue;
        Assert.Equal(picked, dot.GetComponent<Image>().color);
    }
}
