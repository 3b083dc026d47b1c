using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root of the "ThemedImageOnBoard" prefab: a theme's image shown around the board. The prefab
/// also carries the UITransitionPositionAnimator that slides it on and off.
/// </summary>
public class ThemedImageOnBoard : MonoBehaviour
{
	public Image image;
	public RectTransform rect;
}
