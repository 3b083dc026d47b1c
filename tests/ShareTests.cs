/*
 * Checks the Share button after a timed round. The share line carries the text, confirmation,
 * subject and the path of a picture written to the data folder. LayoutSpy sits on the share label
 * and records the layout at the moment the label is hidden. This shows the screen was rearranged
 * for the picture and then put back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
    // Notes the layout at the moment the share modifier hides the object it sits on.
    private class LayoutSpy : MonoBehaviour
    {
        /// <summary>
        /// Stays null unless OnDisable runs, so the layout assertion fails if the label is never
        /// hidden.
        /// </summary>
        public Vector2[] seen;

        private void OnDisable()
        {
            seen = Layout();
        }
    }

    // The buttons' position, the share button's size, the caption's position.
    private static Vector2[] Layout()
    {
        return new[]
        {
            Find<RectTransform>("Postgame Buttons").anchoredPosition,
            Find<RectTransform>("Share Button").sizeDelta,
            Find<RectTransform>("Share Caption").anchoredPosition,
        };
    }

    [Fact]
    public void ShareSendsTheTextWithUrlAndAPictureThenPutsTheScreenBack()
    {
        Boot();
        // Waits past the timed round so the postgame buttons, including Share, are on screen.
        Run("click Play Timed Button", "wait 61");
        var spy = GameObject.Find("Share Button Label").AddComponent<LayoutSpy>();
        // Snapshot taken before sharing, compared once the share has finished.
        var before = Layout();

        string picture = Path.Combine(dataDir, "share.png");
        Assert.Contains("share: text=Can you beat my score? https://game.example/play | confirmation=Thanks for sharing! | subject=My score | image=" + picture,
            Run("click Share Button"));
        Assert.True(File.Exists(picture));
        // While the label was hidden, the buttons had moved down by one screen height, the share
        // button had zero size and the caption sat at (0, 400).
        Assert.Equal(new[] { new Vector2(0, -UnityEngine.Screen.height), Vector2.zero, new Vector2(0, 400) }, spy.seen);
        Assert.Equal(before, Layout());
        Assert.True(spy.gameObject.activeSelf);
    }
}
