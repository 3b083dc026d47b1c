using System;
using UnityEngine;

/// <summary>
/// A named offscreen position ("left" or "right") of a UITransitionPositionAlternativeAnimator.
/// </summary>
[Serializable]
public class AltOffscreenPosition
{
	public string name;
	public Vector2 pos;
}
