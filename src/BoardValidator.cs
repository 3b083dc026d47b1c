using System.Collections.Generic;
using UnityEngine;

public static class BoardValidator {

    /// <summary>
    /// Returns if there is at least one possible move that can be made from the specified game state.
    /// Only adjacent matching dots are considered during this pass.
    /// </summary>
    public static bool CanMoveBeMade(Dot[,] board, int boardWidth, int boardHeight) {
        for(int col = 0; col < boardWidth; col++) {
            for(int row = 0; row < boardHeight; row++) {
                Dot currDot = board[col, row];
                if(currDot != null) {
                    if(IsAdjacentMatch(currDot, board, boardWidth, boardHeight)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true if any orthagonally adjacent dot matches this dot's type.
    /// </summary>
    private static bool IsAdjacentMatch(Dot dot, Dot[,] board, int boardWidth, int boardHeight) {
        // Uses the dot's own col and row fields, so they must match its index in the board array.
        int col = dot.col;
        int row = dot.row;
        // Only membership of the dot's own type matters; the set just gathers the up to four
        // neighbour types.
        HashSet<DotType> typeSet = new HashSet<DotType>();

        if(col > 0) {
            Dot leftDot = board[col - 1, row];
            if(leftDot != null) typeSet.Add(leftDot.Type);
        }
        if(col < boardWidth - 1) {
            Dot rightDot = board[col + 1, row];
            if(rightDot != null) typeSet.Add(rightDot.Type);
        }
        if(row > 0) {
            Dot bottomDot = board[col, row - 1];
            if(bottomDot != null) typeSet.Add(bottomDot.Type);
        }
        if(row < boardHeight - 1) {
            Dot topDot = board[col, row + 1];
            if(topDot != null) typeSet.Add(topDot.Type);
        }

        return typeSet.Contains(dot.Type);
    }
}
