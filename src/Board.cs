using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The grid of dots. Cleared chains are removed, the dots above fall, new dots fill the gaps from
/// the top, and the board is reshuffled whenever no move is left. Column 0 is at the left and
/// row 0 at the bottom; the board sits at the world origin, centred.
/// </summary>
public class Board : MonoBehaviour
{
	public static Board Instance { get; private set; }

	public GameObject dotPrefab;
	public int boardWidth = 6;
	public int boardHeight = 6;
	public float dotSpacing = 1f;

	public DotConnectionLine connectionLine;
	public BoardBorder boardBorder;
	public DotPickerOverlay dotPickerOverlay;

	/// <summary>
	/// Raised after dots were removed and the board refilled: how many dots were removed, whether a
	/// square cleared them, and whether it was a move (a cleared chain) rather than a powerup.
	/// </summary>
	public event Action<int, bool, bool> DotsRemoved;

	private Dot[,] dots;
	private System.Random random;

	public DotConnectionLine ConnectionLine { get { return connectionLine; } }
	public BoardBorder BoardBorder { get { return boardBorder; } }
	public DotPickerOverlay DotPickerOverlay { get { return dotPickerOverlay; } }
	public EnclosureTester EnclosureTester { get; private set; }

	private float OffsetX { get { return (boardWidth - 1) * dotSpacing / 2f; } }
	private float OffsetY { get { return (boardHeight - 1) * dotSpacing / 2f; } }

	private void Awake()
	{
		// Set before any dot is made, because each dot parents itself to the board in its Awake.
		Instance = this;
		random = new System.Random();
		EnclosureTester = new EnclosureTester(this);

		dots = new Dot[boardWidth, boardHeight];
		for (int col = 0; col < boardWidth; col++)
		{
			for (int row = 0; row < boardHeight; row++)
			{
				MakeDot(col, row);
			}
		}
		ShuffleUntilMoveExists();
	}

	private void Start()
	{
		connectionLine.DotsCleared += HandleDotsCleared;
		dotPickerOverlay.Init();
	}

	public Vector3 BoardToLocal(Vector3 boardPosition)
	{
		return new Vector3(boardPosition.x * dotSpacing - OffsetX, boardPosition.y * dotSpacing - OffsetY, boardPosition.z);
	}

	public Vector3 LocalToBoard(Vector3 localPosition)
	{
		return new Vector3((localPosition.x + OffsetX) / dotSpacing, (localPosition.y + OffsetY) / dotSpacing, localPosition.z);
	}

	public Dot DotAtPosition(int col, int row)
	{
		return dots[col, row];
	}

	public void RemoveDot(Dot dot)
	{
		RemoveDots(new List<Dot> { dot }, false, false);
	}

	public void RemoveAllDotsOfType(DotType type)
	{
		RemoveDots(DotsOfType(type), false, false);
	}

	public void HighlightAllDots()
	{
		foreach (Dot dot in dots)
		{
			SetDotImageColor(dot, dot.Color.BlendedWithWhite(0.6f));
		}
	}

	public void UnhighlightAllDots(bool immediate = false)
	{
		// The colours change at once either way.
		foreach (Dot dot in dots)
		{
			SetDotImageColor(dot, dot.Color);
		}
	}

	public void GreyOutDots()
	{
		foreach (Dot dot in dots)
		{
			SetDotImageColor(dot, Color.grey);
		}
	}

	public void UngreyOutDots()
	{
		UnhighlightAllDots();
	}

	private void HandleDotsCleared(object sender, DotsClearedEventArgs e)
	{
		List<Dot> removed = new List<Dot>(e.clearedDots);
		if (e.containsSquare)
		{
			// A square clears its colour everywhere and whatever the loop encloses.
			removed.AddRange(EnclosureTester.FindEnclosedDots(removed));
			removed.AddRange(DotsOfType(e.clearedDots[0].Type));
		}
		RemoveDots(removed, e.containsSquare, true);
	}

	private void RemoveDots(List<Dot> toRemove, bool square, bool move)
	{
		List<Dot> unique = toRemove.CopyWithoutDuplicates();
		foreach (Dot dot in unique)
		{
			dots[dot.col, dot.row] = null;
			Destroy(dot.gameObject);
		}
		Collapse();
		ShuffleUntilMoveExists();

		if (DotsRemoved != null)
			DotsRemoved(unique.Count, square, move);
	}

	/// <summary>
	/// Drops the dots of each column onto the gaps below them, then fills the top with new dots.
	/// </summary>
	private void Collapse()
	{
		for (int col = 0; col < boardWidth; col++)
		{
			int nextRow = 0;
			for (int row = 0; row < boardHeight; row++)
			{
				Dot dot = dots[col, row];
				if (dot == null)
					continue;
				if (row != nextRow)
				{
					dots[col, row] = null;
					PlaceDot(dot, col, nextRow);
				}
				nextRow++;
			}
			for (int row = nextRow; row < boardHeight; row++)
			{
				MakeDot(col, row);
			}
		}
	}

	private void ShuffleUntilMoveExists()
	{
		while (!BoardValidator.CanMoveBeMade(dots, boardWidth, boardHeight))
		{
			Shuffle();
		}
	}

	/// <summary>
	/// Moves every dot to a random cell.
	/// </summary>
	private void Shuffle()
	{
		List<Dot> all = new List<Dot>();
		foreach (Dot dot in dots)
		{
			all.Add(dot);
		}
		for (int i = all.Count - 1; i > 0; i--)
		{
			int j = random.Next(i + 1);
			Dot swap = all[i];
			all[i] = all[j];
			all[j] = swap;
		}
		for (int i = 0; i < all.Count; i++)
		{
			PlaceDot(all[i], i / boardHeight, i % boardHeight);
		}
	}

	private void MakeDot(int col, int row)
	{
		GameObject dotObject = (GameObject)Instantiate(dotPrefab);
		dotObject.SetActive(true);
		Dot dot = dotObject.GetComponent<Dot>();
		dot.Type = (DotType)random.Next(Enum.GetValues(typeof(DotType)).Length);
		PlaceDot(dot, col, row);
	}

	private void PlaceDot(Dot dot, int col, int row)
	{
		dots[col, row] = dot;
		dot.SetIdealPosition(col, row);
		dot.SetActualPosition(col, row);
	}

	private List<Dot> DotsOfType(DotType type)
	{
		List<Dot> found = new List<Dot>();
		foreach (Dot dot in dots)
		{
			if (dot.Type == type)
				found.Add(dot);
		}
		return found;
	}

	private static void SetDotImageColor(Dot dot, Color color)
	{
		dot.GetComponent<Image>().color = color;
	}
}
