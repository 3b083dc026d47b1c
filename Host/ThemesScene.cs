using UnityEngine;
using UnityEngine.UI;

// The themes screen: a picker per theme with its colours, the panel that sells a theme for dots,
// and the dot bundle store for a short balance. The money theme's picker buys through that store
// panel, as the custom theme's picker buys the designer mode, or opens the designer once owned.
public static class ThemesScene
{
    private static readonly PurchaseType[] Bundles = { PurchaseType.SmallDotBundle, PurchaseType.MediumDotBundle, PurchaseType.LargeDotBundle };
    private static readonly string[] BundleNames = { "Small", "Medium", "Large" };

    public static void Register()
    {
        EngineHost.RegisterScene(ApplicationManager.ThemesScene, Make);
    }

    private static void Make()
    {
        var root = Build.CanvasRoot("Themes");
        var themes = Build.Panel<TransitionPanel>(root, "Themes Panel", new Vector2(Screen.width, 0));
        var t = themes.gameObject;
        MainMenuScene.SoundButton(t, "Themes Back Button", themes.OpenMainMenu, "Back", false);
        var balance = Build.Text(t, "Dot Balance", "");
        Build.Add<DotsBankUIUpdater>(balance.gameObject).bankLabelText = balance;

        // The dot bundle store: loading, the bundles, the error.
        var store = MainMenuScene.DialogPanel<PurchasePanel>(root, "Dot Bundle Purchase Panel");
        var s = store.gameObject;
        var loading = MainMenuScene.Dialog(s, "Dot Bundle Loading Dialog", "Loading...", "Dot Bundle Loading Close Button", store.Hide);
        var offer = MainMenuScene.Dialog(s, "Dot Bundle Offer Dialog", "Get more dots.", "Dot Bundle Offer Close Button", store.Hide);
        var storeButtons = new PurchaseButton[Bundles.Length + 2];
        for (int i = 0; i < Bundles.Length; i++)
        {
            string name = BundleNames[i] + " Dot Bundle";
            var bundle = storeButtons[i] = Build.Add<PurchaseButton>(MainMenuScene.SoundButton(offer.gameObject, name + " Button", null, null).gameObject);
            bundle.purchaseType = Bundles[i];
            Build.Add<DotsBundleLabel>(Build.Label(bundle.gameObject, name + " Label", "").gameObject).purchaseType = Bundles[i];
            bundle.priceText = Build.Label(bundle.gameObject, name + " Price", "");
            bundle.visibleBeforePurchase = new GameObject[0];
            bundle.visibleAfterPurchase = new GameObject[0];
        }
        var error = MainMenuScene.Dialog(s, "Dot Bundle Error Dialog", null, "Dot Bundle Error Close Button", store.Hide);
        store.errorTitle = Build.Label(error.gameObject, "Dot Bundle Error Title", "");
        store.errorExplanationText = Build.Label(error.gameObject, "Dot Bundle Error Explanation", "");
        store.dialogs = new[] { loading, offer, error };

        // The theme panel: [0] loading, [1] the confirmation with its dots button, [2] error, [3] success.
        var panel = MainMenuScene.DialogPanel<ThemePurchasePanel>(root, "Theme Purchase Panel");
        var p = panel.gameObject;
        panel.dotBundlePurchasePanel = store;
        var confirm = MainMenuScene.Dialog(p, "Theme Purchase Dialog", null, "Theme Purchase Close Button", panel.Hide, "Cancel");
        panel.purchasePanelTitleText = Build.Label(confirm.gameObject, "Theme Purchase Title", "");
        panel.purchaseThemeButtonDots = MainMenuScene.SoundButton(confirm.gameObject, "Buy Theme With Dots Button", panel.TryPurchaseWithCoins, null);
        panel.purchasePanelBuyButtonText = Build.Text(panel.purchaseThemeButtonDots.gameObject, "Buy Theme With Dots Label", "");
        // The money button: ShowConfirmPurchaseForCoins sets it to the confirmed theme's product.
        var hard = Build.Add<ThemePurchaseButton>(MainMenuScene.SoundButton(confirm.gameObject, "Buy Theme With Money Button", null, null).gameObject);
        panel.purchaseThemeButtonHardCurrency = hard;
        hard.themePurchasePanel = panel;
        panel.purchasePanelHardBuyButtonText = hard.priceText = Build.Label(hard.gameObject, "Buy Theme With Money Price", "");
        SetPurchase(hard, PurchaseType.WinterTheme, themes);
        var themeError = MainMenuScene.Dialog(p, "Theme Error Dialog", null, "Theme Error Close Button", panel.Hide);
        panel.errorTitle = Build.Label(themeError.gameObject, "Theme Error Title", "");
        panel.errorExplanationText = Build.Label(themeError.gameObject, "Theme Error Explanation", "");
        panel.dialogs = new[]
        {
            MainMenuScene.Dialog(p, "Theme Loading Dialog", "Loading...", "Theme Loading Close Button", panel.Hide),
            confirm,
            themeError,
            MainMenuScene.Dialog(p, "Theme Success Dialog", "Enjoy your new theme.", "Theme Success Button", panel.Hide, "Continue"),
        };

        foreach (ThemeInfo theme in Singleton<SettingsManager>.Instance.themes)
        {
            string name = "Theme " + theme.themeName;
            var button = MainMenuScene.SoundButton(t, name + " Button", null, null);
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

            // The themes sold for money: the panel shows over the screen while the store answers.
            if (theme.themeType == ThemeType.Midnight)
            {
                button.onClick.AddListener(store.Show);
                var buy = Build.Add<ThemePurchaseButton>(b);
                storeButtons[Bundles.Length + 1] = buy;
                buy.themePurchasePanel = panel;
                buy.priceText = Build.Label(b, name + " Price", "");
                SetPurchase(buy, PurchaseType.MidnightTheme, themes);
            }
            else if (theme.themeType == ThemeType.Custom)
            {
                button.onClick.AddListener(store.Show);
                var buy = storeButtons[Bundles.Length] = Build.Add<PurchaseButton>(b);
                buy.priceText = Build.Label(b, name + " Price", "");
                SetPurchase(buy, PurchaseType.DesignerMode, themes);
            }
        }
        store.purchaseButtons = storeButtons;

        root.SetActive(true);
    }

    private static void SetPurchase(PurchaseButton buy, PurchaseType type, TransitionPanel panel)
    {
        buy.purchaseType = type;
        buy.PurchasedLabel = "Purchased";
        buy.visibleBeforePurchase = new GameObject[0];
        buy.visibleAfterPurchase = new GameObject[0];
        buy.panel = panel;
    }
}
