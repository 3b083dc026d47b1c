using System.Collections.Generic;
using UnityEngine;

// The themes screen: a picker per theme with its colours, the panel that sells a theme for dots,
// and the dot bundle store for a short balance. The money theme's picker buys through that store
// panel, as the custom theme's picker buys the designer mode, or opens the designer once owned.
public static class ThemesScene
{
    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.ThemesScene, Make);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Themes");
        var themes = Build.Panel<TransitionPanel>(root, "Themes Panel", new Vector2(Build.CanvasWidth, 0));
        var t = themes.gameObject;
        Build.SoundButton(t, "Themes Back Button", themes.OpenMainMenu, "Back", false);
        var balance = Build.Text(t, "Dot Balance", "");
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;
        var store = Build.DotBundlePanel(root);

        // The theme panel: [0] loading, [1] the confirmation with its dots button, [2] error, [3] success.
        var panel = Build.DialogPanel<ThemePurchasePanel>(root, "Theme Purchase Panel");
        var p = panel.gameObject;
        panel.dotBundlePurchasePanel = store;
        var confirm = Build.Dialog(p, "Theme Purchase Dialog", null, "Theme Purchase Close Button", panel.Hide, "Cancel");
        panel.purchasePanelTitleText = Build.Label(confirm.gameObject, "Theme Purchase Title", "");
        panel.purchaseThemeButtonDots = Build.SoundButton(confirm.gameObject, "Buy Theme With Dots Button", panel.TryPurchaseWithCoins, null);
        panel.purchasePanelBuyButtonText = Build.Text(panel.purchaseThemeButtonDots.gameObject, "Buy Theme With Dots Label", "");
        // The money button: ShowConfirmPurchaseForCoins sets it to the confirmed theme's product.
        var hard = Build.Purchase<ThemePurchaseButton>(Build.SoundButton(confirm.gameObject, "Buy Theme With Money Button", null, null).gameObject, PurchaseType.WinterTheme, "Buy Theme With Money Price");
        panel.purchaseThemeButtonHardCurrency = hard;
        hard.themePurchasePanel = panel;
        panel.purchasePanelHardBuyButtonText = hard.priceText;
        var themeError = Build.Dialog(p, "Theme Error Dialog", null, "Theme Error Close Button", panel.Hide);
        panel.errorTitle = Build.Label(themeError.gameObject, "Theme Error Title", "");
        panel.errorExplanationText = Build.Label(themeError.gameObject, "Theme Error Explanation", "");
        panel.dialogs = new[]
        {
            Build.Dialog(p, "Theme Loading Dialog", "Loading...", "Theme Loading Close Button", panel.Hide),
            confirm,
            themeError,
            Build.Dialog(p, "Theme Success Dialog", "Enjoy your new theme.", "Theme Success Button", panel.Hide, "Continue"),
        };

        var sold = new List<PurchaseButton>(store.purchaseButtons);
        foreach (ThemeInfo theme in Singleton<SettingsManager>.Instance.themes)
        {
            string name = "Theme " + theme.themeName;
            var button = Build.SoundButton(t, name + " Button", null, null);
            var b = button.gameObject;
            var picker = Build.Add<ThemePickerButton>(b);
            picker.theme = theme.themeType;
            picker.costCoins = theme.costInDots;
            picker.purchasePanel = panel;
            picker.purchaseType = Singleton<IAPManager>.Instance.PurchaseTypeForTheme(theme.themeType);
            picker.selectedBackground = Build.Image(b, name + " Selected Background");
            picker.selectedBorder = Build.Image(b, name + " Selected Border");
            picker.selectedLabel = Build.Text(b, name + " Label", theme.themeName.ToUpper());
            Build.Add<ThemedText>(picker.selectedLabel.gameObject);
            for (int i = 0; i < 5; i++)
            {
                var preview = Build.Add<DotColorPreview>(Build.Image(b, name + " Dot " + (i + 1)).gameObject);
                preview.pickerButton = picker;
                preview.type = (DotType)i;
            }

            // The money theme and the designer mode: the store panel shows over the screen while
            // the store answers.
            if (theme.themeType == ThemeType.Midnight)
                Build.Purchase<ThemePurchaseButton>(b, picker.purchaseType, name + " Price").themePurchasePanel = panel;
            else if (theme.themeType == ThemeType.Custom)
                Build.Purchase<PurchaseButton>(b, picker.purchaseType, name + " Price").panel = themes;
            var buy = b.GetComponent<PurchaseButton>();
            if (buy != null)
            {
                button.onClick.AddListener(store.Show);
                sold.Add(buy);
            }
        }
        store.purchaseButtons = sold.ToArray();

        root.SetActive(true);
    }
}
