using System;
using UnityEngine;

// The current shape of an ambient wave (AmbientWave ramps it toward its target).
[Serializable]
public class WaveValues
{
	/// <summary>
	/// [Serializable] lets Unity store these fields inline wherever a component holds a WaveValues.
	/// </summary>
	public float speed;
	public float scale;
	public float wavelengthFactor;
	public float wavePushBackForce;
	public float minPerceivedSpeed;
}
