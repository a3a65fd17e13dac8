using System;
using UnityEngine;

// One sine wave of the sea as the tuning describes it (MainGame ramps the water to it).
[Serializable]
public class PhysicalWave
{
	public float length;
	public float scale;
	public float speed;
	public float minPerceivedSpeed;
	/// <summary>
	/// Seconds over which the water ramps to this wave.
	/// </summary>
	public float rampUpTime = 2f;
	public float pushBackForce;
}
