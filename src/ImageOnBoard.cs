using UnityEngine;

/// <summary>
/// A themed image placed on the game board, sliding between its off-screen and on-screen
/// positions.
/// </summary>
public class ImageOnBoard
{
	public Sprite sprite;
	public Vector2 size;
	public Vector2 anchorMin;
	public Vector2 anchorMax;
	public Vector2 positionOffScreen;
	public Vector2 positionOnScreen;
}
