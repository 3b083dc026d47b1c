/*
 * Drives the store screens through scripted clicks and waits. It checks balances, owned products,
 * button labels and which scene is loaded. The store fails every purchase unless
 * AppStore.PayForTest is called first. The product ids passed to PayForTest set what a restore
 * returns. One test calls the private failure handler by reflection to reach an error the fake
 * store does not raise.
 */
using System.Linq;
using System.Reflection;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Shorthand for asking the current player whether a product is owned.
    /// </summary>
    private static bool Owns(PurchaseType type) { return Player.OwnsProduct(type); }

    [Fact]
    public void UnpaidPurchaseShowsTheErrorAndChangesNothingAndRestoreSucceeds()
    {
        Boot();
        Run("click Store Button");
        string store = Screen();
        Assert.Contains("Dot Balance: 0", store);
        Assert.Contains("MediumDotBundle Size: 5,000 dots", store);
        Assert.Contains("SmallDotBundle Price: Purchase", store);
        Assert.Contains("DotDoubler Button Label: Purchase", store);
        // The free dots offer must not be active for a player with no dots.
        Assert.DoesNotContain(EngineHost.SceneObjects(), go => go.name == "Free Dots Offer" && go.activeSelf);

        // No PayForTest call here, so this purchase is left unpaid.
        Run("click Buy SmallDotBundle Button");
        Assert.Contains("SmallDotBundle Price: Buying...", Screen());
        // While one purchase is pending, the other buy buttons are disabled.
        Assert.False(Find<Button>("Buy MediumDotBundle Button").interactable);
        Run("wait 1");
        string failed = Screen();
        Assert.Contains("Store Error Title: Unable to Reach Store", failed);
        // After the failure the loading text must be gone and the button usable again.
        Assert.DoesNotContain("Loading...", failed);
        Assert.Contains("Dot Balance: 0", failed);
        Assert.True(Find<Button>("Buy SmallDotBundle Button").interactable);

        // Restore reports success even though nothing was ever paid.
        Run("click Store Error Close Button", "wait 1", "click Restore Button", "wait 1");
        Assert.Contains("Your purchases were restored.", Screen());
        Run("click Restore Success Button", "click Store Back Button", "wait 1");
        Run("click Endless Tab", "click Play Endless Button", "wait 1", "click Buy Endless Button", "wait 1");
        Assert.Contains("Endless Error Title: Unable to Reach Store", Screen());
        // The failed Endless purchase leaves the game in the main menu rather than starting it.
        Assert.Equal(ApplicationManager.MainMenuScene, Application.loadedLevelName);
        Assert.Equal(0, Player.DotBalance);
        Assert.False(Owns(PurchaseType.EndlessMode) || Owns(PurchaseType.DotDoubler) || Owns(PurchaseType.DesignerMode));
    }

    [Fact]
    public void PaidPurchasesCreditTheBundleAndOwnTheDoubler()
    {
        Boot();
        // From here on purchases succeed, so the medium bundle credits its 5,000 dots.
        AppStore.PayForTest();
        Run("click Store Button", "click Buy MediumDotBundle Button", "wait 1");
        Assert.Equal(5000, Player.DotBalance);
        Assert.Contains("Dot Balance: 5,000", Screen());

        Run("wait 1", "click DotDoubler Button", "wait 1", "click Buy DotDoubler Button", "wait 1");
        Assert.True(Owns(PurchaseType.DotDoubler));
        Assert.Contains("DotDoubler Button Label: Enabled", Screen());
        // Once owned, the doubler shows Enabled and can no longer be pressed.
        Assert.False(Find<Button>("DotDoubler Button").interactable);
    }

    [Fact]
    public void FirstDesignerPurchaseSeedsTheColoursAndOpensTheDesigner()
    {
        Boot();
        AppStore.PayForTest();
        Run("click Store Button", "click DesignerMode Button", "wait 1", "click Buy DesignerMode Button", "wait 1");
        Assert.True(Owns(PurchaseType.DesignerMode));
        Assert.Equal(ApplicationManager.CustomizeScene, Application.loadedLevelName);
        Assert.Equal(ThemeType.Custom, Singleton<SettingsManager>.Instance.CurrentThemeType);
        // A first designer purchase writes starting colours into PlayerPrefs, checked here through
        // one channel of each of two keys.
        Assert.Equal(201 / 255f, PlayerPrefs.GetFloat("dot1_r"));
        Assert.Equal(58 / 255f, PlayerPrefs.GetFloat("customBackground_r"));

        Run("click Designer Back Button", "wait 1", "click Store Button");
        Assert.Contains("DesignerMode Button Label: Design", Screen());
    }

    [Fact]
    public void AlreadyOwnedShowsTheRestoreHint()
    {
        Boot();
        Run("click Store Button", "click DotDoubler Button", "wait 1");
        // Calls the private failure handler with the store's already-owned message, which the fake
        // store never produces by itself.
        typeof(PurchaseButton).GetMethod("HandleFailedPurchase", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Find<PurchaseButton>("Buy DotDoubler Button"), new object[] { "Item Already Owned" });
        // Gives the error popup frames to appear before the screen is read.
        host.Frames(10);
        string shown = Screen();
        Assert.Contains("Store Error Title: Already Owned", shown);
        Assert.Contains("Restore your purchases in the store menu.", shown);
    }

    [Fact]
    public void RestoreAppliesEachRestoredProduct()
    {
        Boot();
        // Restore returns the doubler and Endless ids, so exactly those two become owned and
        // DesignerMode does not.
        AppStore.PayForTest("com.game.dotdoubler", "com.game.endlessmode");
        Run("click Store Button", "click Restore Button", "wait 1");
        Assert.Contains("Your purchases were restored.", Screen());
        Assert.True(Owns(PurchaseType.DotDoubler) && Owns(PurchaseType.EndlessMode));
        Assert.False(Owns(PurchaseType.DesignerMode));
        Assert.Contains("DotDoubler Button Label: Enabled", Screen());
    }

    /// <summary>
    /// Both routes, buying directly or restoring and confirming, must end in the Endless game.
    /// </summary>
    [Theory]
    [InlineData("click Buy Endless Button")]
    [InlineData("click Restore Endless Button", "wait 1", "click Restore Success Button")]
    public void CompletedEndlessPurchaseOrRestoreOpensTheEndlessGame(params string[] buy)
    {
        Boot();
        AppStore.PayForTest("com.game.endlessmode");
        Run("click Endless Tab", "click Play Endless Button", "wait 1");
        // Appends a wait so the scene load finishes before the assertions.
        Run(buy.Concat(new[] { "wait 1" }).ToArray());
        Assert.True(Owns(PurchaseType.EndlessMode));
        Assert.Equal(ApplicationManager.GameScene, Application.loadedLevelName);
        Assert.Equal(GameMode.Endless, Singleton<ApplicationManager>.Instance.CurrentGameMode);
    }
}
