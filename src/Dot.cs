using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A coloured dot on the board. Pressing it, or entering it with the button held, adds it to the
/// connection line's chain.
/// </summary>
[RequireComponent(typeof(MouseInputReceiver))]
public class Dot : BoardItem
{
	private const float ExpandScale = 1.4f;
	private const float ExpandDuration = 0.25f;

	private DotType type;
	private Image image;
	private Vector3 baseScale;
	private IEnumerator expandCoroutine;

	public DotType Type
	{
		get { return type; }
		set
		{
			type = value;
			if (!image)
				image = GetComponent<Image>();
			image.color = Color;
		}
	}

	/// <summary>
	/// The colour of this dot's type in the current theme.
	/// </summary>
	public Color Color
	{
		get { return Singleton<SettingsManager>.Instance.DotColorForDotType(type); }
	}

	protected override void Awake()
	{
		base.Awake();
		baseScale = transform.localScale;
		MouseInputReceiver receiver = GetComponent<MouseInputReceiver>();
		receiver.MouseDown += HandleMouseDown;
		receiver.MouseEnter += HandleMouseEnter;
	}

	/// <summary>
	/// Swells the dot and shrinks it back to its size.
	/// </summary>
	public void AnimateHighlightExpand()
	{
		if (expandCoroutine != null)
			StopCoroutine(expandCoroutine);
		expandCoroutine = ExpandAndShrink();
		StartCoroutine(expandCoroutine);
	}

	public static bool areSameColor(Dot a, Dot b)
	{
		return a.Type == b.Type;
	}

	/// <summary>
	/// True for side by side dots, not diagonal ones.
	/// </summary>
	public static bool areAdjacent(Dot a, Dot b)
	{
		return Mathf.Abs(a.col - b.col) + Mathf.Abs(a.row - b.row) == 1;
	}

	private IEnumerator ExpandAndShrink()
	{
		float elapsed = 0;
		while (elapsed < ExpandDuration)
		{
			// Up to ExpandScale at the half-way point, then back down.
			float t = elapsed / ExpandDuration;
			float scale = 1 + (ExpandScale - 1) * (1 - Mathf.Abs(2 * t - 1));
			transform.localScale = baseScale * scale;
			yield return null;
			elapsed += Time.deltaTime;
		}
		transform.localScale = baseScale;
		expandCoroutine = null;
	}

	private void HandleMouseDown(MouseInputReceiver receiver)
	{
		Board.Instance.ConnectionLine.TryAddDot(this);
	}

	private void HandleMouseEnter(MouseInputReceiver receiver)
	{
		if (Input.GetMouseButton(0))
			Board.Instance.ConnectionLine.TryAddDot(this);
	}
}
