/*
 * Tracks the chain of same-colored dots the player drags through and draws it as a line from dot
 * edge to dot edge, plus a live segment to the pointer. TryAddDot decides for each touched dot
 * whether to start, extend, backtrack or close a loop. Closing a loop leaves a dot in the list
 * twice, which later marks the chain as a square. Releasing the button, ForceConnection and
 * AbortConnection end the chain and reset the background and border, and only chains of two or
 * more dots raise DotsCleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DotConnectionLine : MonoBehaviour {

    public delegate void DotsClearedEventHandler(object sender, DotsClearedEventArgs e);

    public event DotsClearedEventHandler DotsCleared;

    public float lineWidthRatio;
    public float dotRadius;
    public Camera sceneCamera;

    /// <summary>
    /// Line width in pixels, derived from screen width.
    /// </summary>
    private int width;

    private List<Dot> connectedDots;

    private ConnectionLineDrawer lineDrawer;

    public int DotCount {
        get { return connectedDots.Count; }
    }

    public Color DotColor { get; private set; }

    private void Awake () {
        width = (int) System.Math.Round(Screen.width * lineWidthRatio);
        connectedDots = new List<Dot>();
        lineDrawer = new ConnectionLineDrawer(width, dotRadius * Screen.width);
        DotColor = Color.black;
    }

    private void Update() {
        // Release ends the chain; a single dot is dropped without raising the event.
        if(Input.GetMouseButtonUp(0)) {
            if(connectedDots.Count > 1) {
                ClearDots(true);
            } else {
                ClearDots(false);
            }
            BackgroundColorManager.Instance.UpdateBackgroundToCurrentTheme();
            Board.Instance.BoardBorder.SetBorderToNormal();
        }
        // Runs every frame and draws the committed segments plus one to the current pointer.
        lineDrawer.DrawLine(width, DotColor, Input.mousePosition);
    }

    public void TryAddDot(Dot dot) {
        // Both indices are negative on a short list, but they are only read in branches that
        // guarantee enough dots.
        int lastDotIndex = connectedDots.Count - 1;
        int secondToLastDotIndex = connectedDots.Count - 2;

        if(connectedDots.Count == 0) {
            AddDot(dot, false);
            dot.AnimateHighlightExpand();
        }
        else if(connectedDots.Count >= 2 && connectedDots[secondToLastDotIndex] == dot) {
            // The backtrack test comes before the adjacency branch because the second-to-last dot
            // is also same-colored, adjacent and already linked to the last dot, so that branch
            // would ignore it and backtracking could never happen.
            RemoveLastDot();
        }
        else if(Dot.areSameColor(dot, connectedDots[lastDotIndex]) && Dot.areAdjacent(dot, connectedDots[lastDotIndex])) {
            if(connectedDots.Contains(dot) == false) {
                AddDot(dot, false);
                dot.AnimateHighlightExpand();
            }
            else if(AreAdjacentInConnectedDots(dot, connectedDots[lastDotIndex])) {
                // Walking an existing link again is ignored; e.g. with chain A,B,C,D,A, touching B
                // from A does nothing because A and B are already consecutive.
                return;
            }
            else {
                // A dot already in the chain but not linked to the last one closes a loop; it is
                // appended again, so the list now holds a duplicate.
                AddDot(dot, true);
                HighlightDotsInSquare();
                FlashBoard(dot.Type);
            }
        }

        // Without a duplicate, any square flash is undone, so backtracking off a closed loop
        // restores the normal look.
        if(AreDuplicatesInConnectedDots() == false) {
            BackgroundColorManager.Instance.UpdateBackgroundToCurrentTheme();
            Board.Instance.BoardBorder.SetBorderToNormal();
        }
    }

    /// <summary>
    /// Forces a connection to be made with the dots that are currently in the list.
    /// </summary>
    public void ForceConnection() {
        // With zero or one dot the chain is left as it is and only the look is reset.
        if(connectedDots.Count > 1) {
            ClearDots(true);
        }
        BackgroundColorManager.Instance.UpdateBackgroundToCurrentTheme();
        Board.Instance.BoardBorder.SetBorderToNormal();
    }

    public void AbortConnection() {
        ClearDots(false);
        BackgroundColorManager.Instance.UpdateBackgroundToCurrentTheme();
        Board.Instance.BoardBorder.SetBorderToNormal();
    }

    private void ClearDots(bool shouldTriggerEvent) {
        // The snapshot and the square check are taken before Clear, because the event reports the
        // dots that were in the chain.
        Dot[] clearedDots = connectedDots.ToArray();
        bool containsSquare = AreDuplicatesInConnectedDots();
        connectedDots.Clear();
        lineDrawer.ClearAllNodes();
        if(DotsCleared != null && shouldTriggerEvent) {
            DotsCleared(this, new DotsClearedEventArgs(clearedDots, containsSquare));
        }
    }

    private void AddDot(Dot dot, bool squareFormed) {
        connectedDots.Add(dot);
        // The dot's grid cell is mapped through the board and projected by the scene camera to the
        // screen point the line uses.
        lineDrawer.AddNode(sceneCamera.WorldToScreenPoint(
            Board.Instance.BoardToLocal(new Vector2(dot.col, dot.row))));
        // Line color follows the most recently added dot.
        DotColor = dot.Color;
        AudioManager.Instance.PlayDotSound(connectedDots.Count, squareFormed);
    }

    private void RemoveLastDot() {
        connectedDots.RemoveAt(connectedDots.Count - 1);
        lineDrawer.RemoveLastNode();
        AudioManager.Instance.PlayDotSound(connectedDots.Count, false);
    }

    private bool AreAdjacentInConnectedDots(Dot a, Dot b) {
        for(int i = 0; i < connectedDots.Count; i++) {
            if(connectedDots[i] == a) {
                if(i > 0 && connectedDots[i - 1] == b) {
                    return true;
                } else if(i < connectedDots.Count - 1 && connectedDots[i + 1] == b) {
                    return true;
                }
            }
        }
        return false;
    }

    private bool AreDuplicatesInConnectedDots() {
        // A dot can only appear twice after a loop is closed, so this doubles as the test for a
        // formed square.
        if(connectedDots.CopyWithoutDuplicates().Count < connectedDots.Count) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Highlights the dots that were jointly used to form squares by the player.
    /// </summary>
    private void HighlightDotsInSquare() {
        foreach(Dot dot in connectedDots) {
            dot.AnimateHighlightExpand();
        }

        // Dots enclosed by the loop are highlighted too, not only those on it.
        List<Dot> extraDots = Board.Instance.EnclosureTester.FindEnclosedDots(connectedDots);

        foreach(Dot dot in extraDots) {
            dot.AnimateHighlightExpand();
        }
    }

    /// <summary>
    /// Flash the background to indicate that the player formed a square out of three or more same-colored dots.
    /// </summary>
    private void FlashBoard(DotType dotType) {
        BackgroundColorManager.Instance.SetBackgroundForSquareFlash(dotType);
        Board.Instance.BoardBorder.SetBorderToFull();

        // Expand all dots onto the board that fit the square's dot type.
        Dot[] allDotsOnScreen = FindObjectsOfType<Dot>();
        // Every Dot component in the scene is scanned, not just the board array.
        foreach(Dot dot in allDotsOnScreen) {
            if(dot.Type == dotType) {
                dot.AnimateHighlightExpand();
            }
        }

        if(SettingsManager.Instance.vibrationEnabled) Handheld.Vibrate();
    }

    /// <summary>
    /// Private class allows for drawing the connection line to the screen every frame.
    /// </summary>
    private class ConnectionLineDrawer {

        /// <summary>
        /// Dot radius in pixels; segments are trimmed by it so the line meets dot edges rather than
        /// centres.
        /// </summary>
        private float dotRadiusScreen;

        private Vectrosity.VectorLine vectorLine;

        /// <summary>
        /// Dot centres in screen pixels in chain order; vectorLine holds two points for each
        /// segment between them.
        /// </summary>
        private List<Vector2> nodes;

        public ConnectionLineDrawer(int width, float dotRadiusScreen) {
            this.dotRadiusScreen = dotRadiusScreen;
            vectorLine = new Vectrosity.VectorLine("Connection Line", new List<Vector2>(), null, width);
            nodes = new List<Vector2>();
        }

        public void AddNode(Vector2 position) {
            nodes.Add(position);
            if(nodes.Count > 1) {
                // Each node after the first adds the segment from the previous node.
                AddLineSegment(nodes[nodes.Count - 2], nodes[nodes.Count - 1], false);
            }
        }

        public void RemoveLastNode() {
            // RemoveLastDot calls this only when backtracking with two or more dots, so a segment
            // to remove exists.
            nodes.RemoveAt(nodes.Count - 1);
            RemoveLastLineSegment();
        }

        public void ClearAllNodes() {
            vectorLine.points2.Clear();
            nodes.Clear();
        }

        public void DrawLine(float width, Color color, Vector2 mousePosition) {
            vectorLine.lineWidth = width;
            vectorLine.color = color;

            // The pointer segment is added for one draw and removed right after, so points2 keeps
            // only committed segments between frames.
            if(nodes.Count > 0) {
                AddLineSegment(nodes[nodes.Count - 1], mousePosition, true);
            }

            vectorLine.Draw();

            if(nodes.Count > 0) {
                RemoveLastLineSegment();
            }
        }

        private void AddLineSegment(Vector2 startPos, Vector2 endPos, bool shouldTreatEndAsMouse) {
            // Cut with the dots
            Vector2 normalVec = endPos - startPos;
            float angle = Mathf.Atan2(normalVec.y, normalVec.x);
            // Offset of one dot radius along the segment's direction; e.g. from (0,0) to (100,0)
            // with radius 20 the points are (20,0) and (80,0).
            Vector2 cutVec = new Vector2(dotRadiusScreen * Mathf.Cos(angle), dotRadiusScreen * Mathf.Sin(angle));
            vectorLine.points2.Add(startPos + cutVec);
            // The pointer end is not trimmed, so the line reaches the cursor.
            if(shouldTreatEndAsMouse) {
                vectorLine.points2.Add(endPos);
            } else {
                vectorLine.points2.Add(endPos - cutVec);
            }
        }

        private void RemoveLastLineSegment() {
            // Removes the two points of the last segment.
            vectorLine.points2.RemoveRange(vectorLine.points2.Count - 2, 2);
        }
    }
}

/// <summary>
/// Carries the chain's dots at the moment it ended and whether the chain contained a closed loop.
/// </summary>
public class DotsClearedEventArgs : EventArgs {
    public Dot[] clearedDots;
    public bool containsSquare;

    public DotsClearedEventArgs(Dot[] clearedDots, bool containsSquare) {
        this.clearedDots = clearedDots;
        this.containsSquare = containsSquare;
    }
}
