/*
 * Board item that occupies one grid cell and passes mouse presses to the callback given in Place.
 */
using UnityEngine;

public class DotOverlay : BoardItem {

    private System.Action<DotOverlay> onMouseDownAction;

    public void Place(int col, int row, System.Action<DotOverlay> onMouseDownAction) {
        this.onMouseDownAction = onMouseDownAction;
        SetIdealPosition(col, row);
        SetActualPosition(col, row);
        // Keeps the board x and y but sets the local z to -1.
        cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, cachedTransform.localPosition.y, -1);
    }

    private void OnMouseDown() {
        onMouseDownAction(this);
    }
}
