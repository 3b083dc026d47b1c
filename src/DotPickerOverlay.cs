/*
 * Lets the player pick a dot for a powerup by covering every board cell with a pooled DotOverlay.
 * Init must run first to fetch the board and create the pool and grid. Clicking a cell applies the
 * chosen powerup: Shrinker removes that dot and Expander removes every dot of its type.
 * PowerupUsed is then raised.
 */
using UnityEngine;
using System;

public class DotPickerOverlay : MonoBehaviour {

    public delegate void PowerupUsedHandler(PowerupType type);
    public event PowerupUsedHandler PowerupUsed;

    public GameObject dotOverlayPrefab;

    // Private variables

    private DotOverlay[,] dotOverlays;

    private Pool dotOverlayPool;

    private Board board;

    /// <summary>
    /// Set by the AddOverlayFor methods and read when a cell is clicked.
    /// </summary>
    private PowerupType powerupThisOverlay;

    // Public methods
    public void Init() {
        board = Board.Instance;
        dotOverlayPool = new Pool(dotOverlayPrefab, board.boardWidth * board.boardHeight, board.boardWidth);
        dotOverlays = new DotOverlay[board.boardWidth, board.boardHeight];
    }

    public void AddOverlayForShrinker() {
        powerupThisOverlay = PowerupType.Shrinker;
        // Existing overlays go back to the pool first, so repeated calls don't check out a second
        // set.
        RemoveOverlay();
        AddOverlay();
    }

    public void AddOverlayForExpander() {
        powerupThisOverlay = PowerupType.Expander;
        RemoveOverlay();
        AddOverlay();
    }

    // Private methods
    private void AddOverlay() {
        for(int col = 0; col < board.boardWidth; col++) {
            for(int row = 0; row < board.boardHeight; row++) {
                GameObject dotOverlayObject = dotOverlayPool.CheckOut();
                DotOverlay dotOverlay = dotOverlayObject.GetComponent<DotOverlay>();
                dotOverlays[col, row] = dotOverlay;
                dotOverlay.Place(col, row, RespondToMouseEvent);
            }
        }
    }

    public void RemoveOverlay() {
        for(int col = 0; col < board.boardWidth; col++) {
            for(int row = 0; row < board.boardHeight; row++) {
                DotOverlay dotOverlay = dotOverlays[col, row];
                // Cleared cells are skipped on later calls, so removing twice checks nothing in
                // twice.
                dotOverlays[col, row] = null;
                if(dotOverlay) {
                    dotOverlayPool.CheckIn(dotOverlay.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Notify Dot Picker Overlay of various touch events that took place.
    /// </summary>
    public void NotifyOfDoubleTapShrink() {
        // Raises Shrinker without removing any dot here.
        if(PowerupUsed != null) {
            PowerupUsed(PowerupType.Shrinker);
        }
    }

    private void RespondToMouseEvent(DotOverlay dotOverlay) {
        Dot dot = board.DotAtPosition(dotOverlay.col, dotOverlay.row);

        // The UI is restored before the powerup changes the board.
        GameUIPanel.Instance.ReturnToNormalUI(true);
        switch(powerupThisOverlay) {
            case PowerupType.Shrinker:
                board.RemoveDot(dot);
                break;
            case PowerupType.Expander:
                board.RemoveAllDotsOfType(dot.Type);
                break;
            default:
                Debug.LogError("Unrecognized powerup type.");
                break;
        }

        if(PowerupUsed != null) {
            PowerupUsed(powerupThisOverlay);
        }
    }

}
