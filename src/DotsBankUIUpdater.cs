/*
 * Keeps a text label showing the current player's dot balance with thousands separators. It
 * subscribes to the player's data-change event on Start, draws once at once, and unsubscribes on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class DotsBankUIUpdater : MonoBehaviour
{
    public Text bankLabelText;

	private void Start()
    {
        Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged += HandlePlayerDataChanged;
        // Called directly once so the label is right before any change event fires.
        HandlePlayerDataChanged(Singleton<ApplicationManager>.Instance.CurrentPlayer);
	}

    private void OnDestroy()
    {
        Singleton<ApplicationManager>.Instance.CurrentPlayer.PlayerDataChanged -= HandlePlayerDataChanged;
    }

    private void HandlePlayerDataChanged(Player player)
    {
        int dotBalance = Singleton<ApplicationManager>.Instance.CurrentPlayer.DotBalance;
        bankLabelText.text = dotBalance.IntStringWithCommas();
    }
}
