/*
 * Base for objects placed on the board: Awake parents it to the Board, Position reads and writes
 * through the Board's coordinate conversions, and col and row hold its grid cell separately.
 */
using UnityEngine;

public class BoardItem : MonoBehaviour {

    public int col;
    public int row;

    protected Transform cachedTransform;

    protected virtual void Awake() {
        cachedTransform = transform;
        cachedTransform.parent = Board.Instance.transform;
    }

    public Vector3 Position {
        get {
            return Board.Instance.LocalToBoard(transform.localPosition);
        }
        set {
            transform.localPosition = Board.Instance.BoardToLocal(value);
        }
    }

    public void SetActualPosition(float x, float y) {
        Position = new Vector2(x, y);
    }

    /// <summary>
    /// Records the cell without moving the transform.
    /// </summary>
    public void SetIdealPosition(int col, int row) {
        this.col = col;
        this.row = row;
    }
}
