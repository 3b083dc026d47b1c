/*
 * Reads the trophy screens as text lines of the form "name: value". It checks each trophy's glyph
 * and, for earned trophies, the image. It checks that the detail view's bonus, glyph and
 * background follow whether that trophy was earned. One test earns a trophy by playing, the other
 * saves it on the player before booting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrophyTests : GameTest
{
    private string[] Texts(string name)
    {
        // Keeps the text after "name: " from every screen line with that prefix. An empty result
        // means no such label is shown.
        return Screen().Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();
    }

    [Fact]
    public void UsingAPowerupEarnsItsTrophyOnceShownInTheListAndDetail()
    {
        Boot();
        Run("click Trophies Button");
        // All six trophies start unearned, each with glyph "c".
        Assert.Equal(new[] { "c", "c", "c", "c", "c", "c" }, Texts("Trophy Glyph"));

        // Uses the Shrinker twice in one timed game. The returned lines show two sounds but only
        // one trophy earned.
        var used = Run("click Trophies Back Button", "wait 1", "click Play Timed Button", "click Shrinker Button", "tap 0,0", "click Shrinker Button", "tap 1,1");
        Assert.Equal(2, used.Count(l => l == "sound: Shrinker"));
        Assert.Single(used, "trophy earned: Shrink Ray");
        // The 50 dots equal the trophy's "+50 dot bonus", credited once.
        Assert.Equal(50, Player.DotBalance);

        Run("click Score Button", "click Exit Button", "wait 1", "click Trophies Button");
        Assert.Equal(new[] { "c", "s", "c", "c", "c", "c" }, Texts("Trophy Glyph"));
        // Cell numbers count from 1, so this opens the trophy earned above.
        Run("click Trophy Cell#2");
        Assert.Equal(new[] { "+50 dot bonus" }, Texts("Trophy Detail Bonus"));
        // Swiping closes the detail, leaving no name on screen.
        Run("swipe");
        Assert.Empty(Texts("Trophy Detail Name"));
    }

    [Fact]
    public void ListAndDetailFollowWhatIsEarned()
    {
        SavePlayer(p => p.EarnTrophy(new Trophy { name = "Square Deal" }));
        Boot();
        Run("click Trophies Button");
        var all = Singleton<TrophiesManager>.Instance.AllTrophies;
        // The list shows every trophy in AllTrophies order.
        Assert.Equal(all.Select(t => t.name), Texts("Trophy Name"));
        Assert.Equal(new[] { "c", "c", "c", "c", "c", "q" }, Texts("Trophy Glyph"));
        var cells = EngineHost.SceneObjects().Select(go => go.GetComponent<TrophyCell>()).Where(c => c != null);
        // Only the sixth, earned trophy has its image enabled.
        Assert.Equal(new[] { false, false, false, false, false, true }, cells.Select(c => c.trophyImage.enabled));

        Run("click Trophy Cell#6");
        Assert.Equal(new[] { "+25 dot bonus" }, Texts("Trophy Detail Bonus"));
        Assert.Equal(new[] { "q" }, Texts("Trophy Detail Glyph"));
        Assert.True(Find<Image>("Trophy Detail Background").enabled);

        // An unearned trophy still shows its bonus, but with glyph "c" and no background.
        Run("click Trophy Cell#1");
        Assert.Equal(new[] { "+50 dot bonus" }, Texts("Trophy Detail Bonus"));
        Assert.Equal(new[] { "c" }, Texts("Trophy Detail Glyph"));
        Assert.False(Find<Image>("Trophy Detail Background").enabled);
    }
}
