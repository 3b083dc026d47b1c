using System.Collections.Generic;

/// <summary>
/// Finds the board's dots that lie inside a closed loop of connected dots.
/// </summary>
public class EnclosureTester
{
	private Board board;

	public EnclosureTester(Board board)
	{
		this.board = board;
	}

	/// <summary>
	/// The loop is a chain in which a dot repeats; each stretch from a dot to its next repeat is a
	/// closed polygon through the dots' cells. Returns the board's dots strictly inside any of
	/// them, in column then row order.
	/// </summary>
	public List<Dot> FindEnclosedDots(List<Dot> loop)
	{
		List<List<Dot>> polygons = new List<List<Dot>>();
		for (int end = 1; end < loop.Count; end++)
		{
			int start = loop.LastIndexOf(loop[end], end - 1);
			if (start >= 0)
			{
				polygons.Add(loop.GetRange(start, end - start));
			}
		}

		List<Dot> enclosed = new List<Dot>();
		for (int col = 0; col < board.boardWidth; col++)
		{
			for (int row = 0; row < board.boardHeight; row++)
			{
				Dot dot = board.DotAtPosition(col, row);
				// A cell on the loop is a vertex of it, never strictly inside.
				if (dot == null || loop.Contains(dot))
					continue;
				foreach (List<Dot> polygon in polygons)
				{
					if (IsInside(col, row, polygon))
					{
						enclosed.Add(dot);
						break;
					}
				}
			}
		}
		return enclosed;
	}

	/// <summary>
	/// Even-odd test along a ray from the cell toward +col. The edges join side by side cells, so
	/// only the vertical ones can cross it; each counts over the half-open row range [low, high).
	/// </summary>
	private static bool IsInside(int col, int row, List<Dot> polygon)
	{
		bool inside = false;
		for (int i = 0; i < polygon.Count; i++)
		{
			Dot a = polygon[i];
			Dot b = polygon[(i + 1) % polygon.Count];
			if (a.col != b.col || a.col <= col)
				continue;
			int low = a.row < b.row ? a.row : b.row;
			int high = a.row < b.row ? b.row : a.row;
			if (row >= low && row < high)
				inside = !inside;
		}
		return inside;
	}
}
