/*
 * Colour helpers that return new Color values.
 */
using UnityEngine;

public static class ColorExtensions {
	public static Color CopyWithAlpha(this Color color, float alpha) {
		return new Color(color.r, color.g, color.b, alpha);
	}

	public static Color BlendedWithWhite (this Color color, float alpha) {
		// Mixes toward white as if drawn at alpha over white. For example, red 0.2 at alpha 0.5
		// gives 0.2 × 0.5 + 0.5 = 0.6.
		float blendedR = color.r * alpha + (1.0f - alpha);
		float blendedG = color.g * alpha + (1.0f - alpha);
		float blendedB = color.b * alpha + (1.0f - alpha);
		return new Color(blendedR, blendedG, blendedB, 1.0f);
	}
}
