using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs keyed property animations as coroutines on this object; each key holds at most one tween,
/// and a new tween under the same key stops the old one first.
/// </summary>
public class Tweener : MonoBehaviour
{
    public bool ignoresDuplicates;
	private Dictionary<string, Tween> tweens;

	protected virtual void Awake()
	{
		tweens = new Dictionary<string, Tween>();
	}

	/// <summary>
	/// True only while the tween's main coroutine is running, not while it is still waiting out its
	/// delay.
	/// </summary>
	public bool AnimatingTween(string tweenKey)
	{
		if (tweens.ContainsKey(tweenKey))
		{
			Tween tween = tweens[tweenKey];
			return (tween.tweenCoroutine != null) && (!tween.waiting);
		}
		return false;
	}

    public void TweenProperty(string tweenKey, Action<Vector4> setAction, Vector4 start, Vector4 end, AnimationCurveAsset curve, float speed = 1, float delay = 0, Action completion = null)
    {
        // Create a tween object from provided parameters.
        Tween newTween = new Tween(tweenKey, start, end);

        // Create a coroutine with a lambda action to set new property values based off animation.
        Vector4 range = end - start;
        // The start value plus the curve ratio times the range maps ratio 0 to start and 1 to end.
        // For start (0,0) and end (100,50), a ratio of 0.5 sets (50,25).
        newTween.tweenCoroutine = curve.Run((ratio) => setAction(start + ratio * range), speed, 0, () =>
        {
            // The coroutine is cleared before the completion runs, so AnimatingTween already
            // reports false when the completion starts another tween.
            newTween.tweenCoroutine = null;
            if (completion != null)
                completion();
        });

        // Determine whether to play the animation now or after a delay. If it's a delay, then wrap it into a wait coroutine.
        TryStartTween(newTween, delay);
    }

    /// <summary>
    /// A float tween is stored as a Vector4 with y, z and w at zero, so duplicate detection
    /// compares only the float's start and end.
    /// </summary>
    public void TweenProperty(string tweenKey, Action<float> setAction, float start, float end, AnimationCurveAsset curve, float speed = 1, float delay = 0, Action completion = null)
    {
        // Create a tween object from provided parameters.
        Tween newTween = new Tween(tweenKey, new Vector2(start, 0), new Vector2(end, 0));

        // Create a coroutine with a lambda action to set new property values based off animation.
        float range = end - start;
        newTween.tweenCoroutine = curve.Run((ratio) => setAction(start + ratio * range), speed, 0, () =>
        {
            newTween.tweenCoroutine = null;
            if (completion != null)
                completion();
        });

        // Determine whether to play the animation now or after a delay. If it's a delay, then wrap it into a wait coroutine.
        TryStartTween(newTween, delay);
    }

	public void StopTween(string tweenKey)
	{
		if (!tweens.ContainsKey(tweenKey))
		{
			return;
		}
		StopCoroutines(tweens[tweenKey]);
		tweens.Remove(tweenKey);
	}

	public void StopAllTweens()
	{
		// Stopping every coroutine before Clear avoids changing the dictionary while it is being
		// enumerated.
		foreach (string tweenKey in tweens.Keys)
		{
			StopCoroutines(tweens[tweenKey]);
		}
		tweens.Clear();
	}

	protected void TryStartTween(Tween tween, float delay = 0)
	{
		string tweenKey = tween.tweenKey;

        // A repeat request with the same key, start and end is dropped only while the matching
        // tween is running. During its delay it is restarted instead.
        if (ignoresDuplicates)
        {
            if (AnimatingTween(tweenKey))
            {
                if (tweens[tweenKey].Equals(tween))
                {
                    Debug.LogWarning("Ignoring duplicate tween.");
                    return;
                }
            }
        }

		// Stopping the previous tween's wait and run coroutines keeps two coroutines from writing
		// the same property.
		if (tweens.ContainsKey(tweenKey))
		{
			StopCoroutines(tweens[tweenKey]);
		}

		// The tween is recorded even when the object is inactive and nothing starts, so a later
		// StopTween under this key still finds it; a tween that never starts is not animating.
		tweens[tweenKey] = tween;
		if (delay > 0)
		{
			if (gameObject.activeInHierarchy)
			{
				tween.waitCoroutine = StartTweenWithDelayCoroutine(tween, delay);
				StartCoroutine(tween.waitCoroutine);
			}
			else
			{
				tween.tweenCoroutine = null;
			}
		}
		else
		{
			if (isActiveAndEnabled)
			{
				StartCoroutine(tween.tweenCoroutine);
			}
			else
			{
				tween.tweenCoroutine = null;
			}
		}
	}

	/// <summary>
	/// The waiting flag covers the whole delay, so AnimatingTween reports false until the tween
	/// actually begins.
	/// </summary>
	private IEnumerator StartTweenWithDelayCoroutine(Tween tween, float delay)
	{
		tween.waiting = true;
		yield return new WaitForSeconds(delay);
		tween.waiting = false;
		StartCoroutine(tween.tweenCoroutine);
	}

	void StopCoroutines(Tween tween)
	{
		StopCoroutineSafe(tween.waitCoroutine);
		StopCoroutineSafe(tween.tweenCoroutine);
	}

	void StopCoroutineSafe(IEnumerator coroutine)
	{
		if (coroutine != null)
		{
			StopCoroutine(coroutine);
		}
	}

	#region Tween Data

	protected class Tween
	{
		public string tweenKey;

		public Vector4 start;
		public Vector4 end;

        public bool waiting;
        public IEnumerator waitCoroutine;
        public IEnumerator tweenCoroutine;

        Tweener tweener;

		public Tween(string tweenKey, Vector4 start, Vector4 end)
		{
			this.tweenKey = tweenKey;
			this.start = start;
			this.end = end;
		}

        /// <summary>
        /// This compares by value and is distinct from object.Equals, which other callers would
        /// reach with a non-Tween argument.
        /// </summary>
        public bool Equals(Tween tween)
        {
            return tweenKey == tween.tweenKey && start == tween.start && end == tween.end;
        }
	}

	#endregion
}
