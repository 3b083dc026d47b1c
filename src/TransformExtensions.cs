/*
 * Transform helpers that replace one or two components of the local position or scale and keep the
 * rest.
 */
using UnityEngine;

public static class TransformExtensions {
	public static void SetLocalPositionY(this Transform transform, float y) {
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
	
	public static void SetLocalScaleXY(this Transform transform, float scale) {
		transform.localScale = new Vector3(scale, scale, transform.localScale.z);
	}
}
