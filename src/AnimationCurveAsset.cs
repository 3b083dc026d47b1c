using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A shared animation curve; Run steps through it as a coroutine.
/// </summary>
public class AnimationCurveAsset : ScriptableObject
{
	public AnimationCurve curve;

	/// <summary>
	/// After delay seconds, calls update each frame with the curve's value as time runs from the
	/// curve's first key to its last over 1/speed seconds of game time; the last call gets the
	/// value at the last key, then completion runs.
	/// </summary>
	public IEnumerator Run(Action<float> update, float speed, float delay, Action completion)
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);

		Keyframe[] keys = curve.keys;
		float firstTime = keys[0].time;
		float lastTime = keys[keys.Length - 1].time;

		float startTime = Time.time;
		float progress = 0;
		while (progress < 1)
		{
			update(curve.Evaluate(firstTime + progress * (lastTime - firstTime)));
			yield return null;
			progress = (Time.time - startTime) * speed;
		}
		update(curve.Evaluate(lastTime));

		if (completion != null)
			completion();
	}
}
