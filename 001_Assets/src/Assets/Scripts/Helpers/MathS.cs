/*
 * Linear interpolation for floats, vectors and colours, each computed per component as from + (to
 * - from) * t, so a t of 0 gives from and a t of 1 gives to.
 */
using UnityEngine;

// Interpolation helpers: Lerp, InverseLerp, Vector3Lerp and ColorLerp clamp t to [0, 1], LerpUnclamped does not.
public class MathS
{
	public static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * Mathf.Clamp01(t);
	}

	public static float LerpUnclamped(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static float InverseLerp(float from, float to, float value)
	{
		// Equal ends return 0 instead of dividing by zero; otherwise, going from 2 to 6, a value
		// of 5 gives 0.75 and a value of 8 clamps to 1.
		return from == to ? 0.0f : Mathf.Clamp01((value - from) / (to - from));
	}

	public static Vector3 Vector3Lerp(Vector3 from, Vector3 to, float t)
	{
		t = Mathf.Clamp01(t);
		return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
	}

	public static Color ColorLerp(Color from, Color to, float t)
	{
		t = Mathf.Clamp01(t);
		return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}
}
