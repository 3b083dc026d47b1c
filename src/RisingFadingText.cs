using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text (such as "+5") that is hidden until AnimateRise shows it rising and fading out.
/// </summary>
public class RisingFadingText : MonoBehaviour
{
	private const float RiseDuration = 1f;
	private const float RiseDistance = 50f;

	private Text text;
	private Vector3 startPosition;
	private Color startColor;

	private void Awake()
	{
		text = GetComponent<Text>();
		startPosition = transform.localPosition;
		startColor = text.color;
		text.enabled = false;
	}

	/// <summary>
	/// Starts over from the bottom when called again while rising.
	/// </summary>
	public void AnimateRise()
	{
		StopAllCoroutines();
		StartCoroutine(Rise());
	}

	private IEnumerator Rise()
	{
		text.enabled = true;
		float elapsed = 0f;
		while (elapsed < RiseDuration)
		{
			float ratio = elapsed / RiseDuration;
			transform.localPosition = startPosition + new Vector3(0f, RiseDistance * ratio, 0f);
			text.color = startColor.CopyWithAlpha(startColor.a * (1f - ratio));
			yield return null;
			elapsed += Time.deltaTime;
		}

		text.enabled = false;
		transform.localPosition = startPosition;
		text.color = startColor;
	}
}
