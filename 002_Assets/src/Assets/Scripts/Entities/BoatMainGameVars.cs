using System;
using UnityEngine;

// Tuning of the boat's tilt on the waves (BoatAnim).
[Serializable]
public class BoatMainGameVars
{
	public float keyboardRotationRate = 0.1f;
	/// <summary>
	/// Limits the quaternion z of the wave-follow target, not an angle in degrees.
	/// </summary>
	public float maxAutoRotate = 0.3f;
	public float rotationSensitivity = 45f;
	public float hangTimeHeight = 10f;
	public float driftRotationDamping = 5f;
}
