/*
 * Draws a border that grows from the middle of the top and bottom edges toward the sides as the
 * player's connection gets longer, in the color of the connected dots. Four lines, one per quarter
 * of the border, are rebuilt from scratch each frame. Update reads the chain length and
 * TweenDistIfNeeded turns it into a traced distance. The tl, tr, bl and br helpers then mirror one
 * quarter's path into the other three. SetBorderToFull forces the whole border on until
 * SetBorderToNormal is called.
 */
using UnityEngine;

public class BoardBorder : MonoBehaviour {

    public int maxDotProgress;

    public float lineWidthRatio;

    public AnimationCurveAsset lineAnimCurve;

    public float lineAnimSpeed;

    /// <summary>
    /// Stroke width in pixels as a fraction of screen width; half of it is also used to inset the
    /// path.
    /// </summary>
    private int borderWidth;

    private Rect boardRect;

    private float maxDist;

    private bool filled;

    private int lastDotProgress;

    private float dist;

    private Tweener tweener;

    private Vectrosity.VectorLine[] vectorLines;

    private void Awake() {
        tweener = GetComponent<Tweener>();

        borderWidth = (int)Mathf.Round(Screen.width * lineWidthRatio);

        Vector2 bottomOffset = SettingsManager.Instance.CurrentTheme.gameBorderOffsetBottom;
        Vector2 topOffset = SettingsManager.Instance.CurrentTheme.gameBorderOffsetTop;
        vectorLines = new Vectrosity.VectorLine[4];
        for(int i = 0; i < vectorLines.Length; i++) {
            vectorLines[i] = new Vectrosity.VectorLine("borderLine" + i, new System.Collections.Generic.List<Vector2>(), null, borderWidth, Vectrosity.LineType.Continuous, Vectrosity.Joins.Weld);

            if(i == 0 || i == 1) {
                vectorLines[i].rectTransform.anchoredPosition = bottomOffset;
            }
            if(i == 2 || i == 3) {
                vectorLines[i].rectTransform.anchoredPosition = topOffset;
            }
        }
    }

    private void Start () {
        // Calculate board dimensions
        GameUIPanel ui = GameUIPanel.Instance;
        float x = 0;
        // The board starts below the top inset of the game UI, or at the screen top when no panel
        // exists.
        float y = ui != null ? ui.TopInset : 0;
        float width = Screen.width;
        // The board rect excludes both UI insets and is kept in top-down coordinates, which
        // localVector later flips.
        float height = Screen.height - (ui != null ? ui.BottomInset  : 0) - y ;
        boardRect = new Rect(x, y, width, height);
        // Path length from the middle of the top edge to a corner and down to the middle of the
        // side, so at this distance the four quarters meet; e.g. a 1080 by 1600 board gives 540 +
        // 800 = 1340.
        maxDist = (width + height) / 2;
    }

    // Public methods
    public void SetBorderToFull() {
        filled = true;
    }

    public void SetBorderToNormal() {
        filled = false;
    }

    private void Update() {
        ClearAllLines();

        DotConnectionLine line = Board.Instance.ConnectionLine;
        // While filled, the border is driven as if the chain had reached maxDotProgress.
        int dotProgress = filled ? maxDotProgress : line.DotCount;
        // With no chain now or last frame, the lines are drawn with no points and no tween is
        // started.
        if(dotProgress == 0 && lastDotProgress == 0) {
            DrawAllLines(line.DotColor);
            return;
        }
        TweenDistIfNeeded(dotProgress);
        float halfWidth = boardRect.width / 2f;
        float halfHeight = boardRect.height / 2f;
        // Keeping the path half a stroke inside the board stops the stroke being cut off at the
        // screen edge.
        float borderEdge = borderWidth / 2f;

        // Get segment bounds
        Vector2 startPos = new Vector2(halfWidth, borderEdge);
        // The horizontal run goes from the top centre toward the corner and stops at the inset
        // corner once dist exceeds halfWidth.
        Vector2 endPos = new Vector2(Mathf.Max(halfWidth - dist, borderEdge), borderEdge);
        SetHorizontalSegments(startPos, endPos);

        // Distance left over past the corner runs down the side, capped at the middle; e.g.
        // halfWidth 540 and dist 600 give y = 60 when borderEdge is smaller.
        endPos = new Vector2(borderEdge, Mathf.Clamp(dist - halfWidth, borderEdge, halfHeight));
        // Before dist passes the corner the clamp yields the corner itself, and adding it would
        // draw a segment there before the horizontal run arrives.
        if(endPos.y > borderEdge) {
            SetVerticalSegments(endPos);
        }

        DrawAllLines(line.DotColor);
        lastDotProgress = dotProgress;
    }

    private void SetHorizontalSegments(Vector2 startPos, Vector2 endPos) {
        vectorLines[0].points2.Add(tl(startPos));
        vectorLines[0].points2.Add(tl(endPos));

        vectorLines[1].points2.Add(tr(startPos));
        vectorLines[1].points2.Add(tr(endPos));

        vectorLines[2].points2.Add(bl(startPos));
        vectorLines[2].points2.Add(bl(endPos));

        vectorLines[3].points2.Add(br(startPos));
        vectorLines[3].points2.Add(br(endPos));
    }

    private void SetVerticalSegments(Vector2 endPos) {
        vectorLines[0].points2.Add(tl(endPos));
        vectorLines[1].points2.Add(tr(endPos));
        vectorLines[2].points2.Add(bl(endPos));
        vectorLines[3].points2.Add(br(endPos));
    }

    private void DrawAllLines(Color lineColor) {
        for(int i = 0; i < 4; i++) {
            // Width and color are reapplied before every draw, so the border follows DotColor each
            // frame.
            vectorLines[i].lineWidth = borderWidth;
            vectorLines[i].color = lineColor;
            vectorLines[i].Draw();
        }
    }

    private void ClearAllLines() {
        for(int i = 0; i < vectorLines.Length; i++) {
            vectorLines[i].points2.Clear();
        }
    }

    // Private methods
    private void TweenDistIfNeeded(int dotProgress) {
        float progress = dotProgress / (float)maxDotProgress;
        float oldDist = dist;
        // Progress is squared, so growth starts slowly: 5 of 10 dots gives 0.25 × maxDist. A chain
        // longer than maxDotProgress gives more than maxDist, which the Max and Clamp in Update
        // cap at the full border.
        float newDist = Mathf.Pow(progress, 2) * maxDist;

        // Tween the border distance if necessary
        if (filled) {
            // Filled snaps straight to the end distance; otherwise a tween starts only when the
            // count changed, from the current, possibly mid-tween, dist.
            dist = newDist;
        } else if (dotProgress != lastDotProgress) {
            tweener.TweenProperty("dist",
                (float value) => { dist = value; },
                oldDist,
                newDist,
                lineAnimCurve,
                lineAnimSpeed
            );
        }
    }

    // Private helper methods
    private Vector2 tl(Vector2 vector) {
        return localVector(vector.x, vector.y);
    }

    /// <summary>
    /// tr, bl and br mirror a point across the board's vertical centre line, its horizontal centre
    /// line, or both.
    /// </summary>
    private Vector2 tr(Vector2 vector) {
        return localVector(boardRect.width - vector.x, vector.y);
    }

    private Vector2 bl(Vector2 vector) {
        return localVector(vector.x, boardRect.height - vector.y);
    }

    private Vector2 br(Vector2 vector) {
        return localVector(boardRect.width - vector.x, boardRect.height - vector.y);
    }

    /// <summary>
    /// Converts top-down board coordinates to Unity screen coordinates, whose y axis starts at the
    /// bottom.
    /// </summary>
    private Vector2 localVector(float x, float y) {
        return new Vector2(boardRect.x + x, Screen.height - (boardRect.y + y));
    }
}
