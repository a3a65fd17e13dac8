/*
 * Plain serializable records of entity tuning with no behaviour of their own: BaseVO carries the
 * fields every kind shares, and each subclass adds the fields of one kind of entity. Unity's
 * serializer stores the public fields, so values saved in the inspector take the place of the
 * initializers written here, which only fill newly made entries.
 */
using System;
using UnityEngine;

// Tuning values of one kind of entity (enemy, coin, chest), set in the GameTuning inspector lists.
[Serializable]
public class BaseVO
{
	public string name = string.Empty;
	public float scaleFactor = 1f;
	public Color tint = Color.white;
	public int attackDamage = 1;
}

[Serializable]
public class CoinVO : BaseVO
{
	public int coinValue = 1;
	/// <summary>
	/// Fields without an initializer, such as driftRate here and waterLine below, start at zero.
	/// </summary>
	public float driftRate;
	public float sinkRate = 20f;
	public float surfaceTime = 3f;
	public float waterLineTop = 10f;
}

[Serializable]
public class ChestVO : BaseVO
{
	public int health = 3;
	/// <summary>
	/// The defaults give a span of 5 to 10 coins; the class holds both ends as plain values and
	/// leaves their order to whoever edits them.
	/// </summary>
	public int minCoins = 5;
	public int maxCoins = 10;
	/// <summary>
	/// This coin tuning is serialized inline as part of the chest's own data, not as a reference to
	/// a coin entry kept elsewhere.
	/// </summary>
	public CoinVO rewardCoin;
	public float driftRate;
	public float rotationSpeed = 2f;
	public float sinkDelay = 3f;
	public float sinkRate = 20f;
	public float waterLine;
	public Vector2 spawnVelocity;
	public Vector2 spawnVelocityRange;
}

[Serializable]
public class JellyfishVO : BaseVO
{
	public int points = 100;
	public int numSpawnedCoins = 3;
	public float driftRate;
	public float swimRate = 2f;
	public float sinkRate = 20f;
	public float surfaceTime = 3f;
	public float waterLine;
	public float waterLineSpawnOffset;
}

[Serializable]
public class PiranhaVO : BaseVO
{
	public int points = 100;
	public int numSpawnedCoins = 3;
	public float swimRate = 50f;
	public float waterLine;
	public float launchProximity = 300f;
	public float launchDelay = 0.5f;
	public bool skipLaunchDelay;
	public float launchAngle = 45f;
	public float launchForce = 500f;
	public bool useOldLaunchLogic;
	public float relaunchDelay = 2f;
	public float flyForce = 500f;
	public float holdTime = 0.1f;
	public float rotateRate = 360f;
	public float rotationDamping = 5f;
}

[Serializable]
public class PufferfishVO : BaseVO
{
	public int points = 100;
	public int numSpawnedCoins = 3;
	public float swimRate = 50f;
	public float waterLine;
	public float spikeProximity = 200f;
	public float holdTime = 0.1f;
	public float rotateRate = 360f;
	public float rotationDamping = 5f;
	public float wavePushbackFactor = 1f;
}

[Serializable]
public class SeagullVO : BaseVO
{
	public int points = 100;
	public int numSpawnedCoins = 3;
	public float ySpawnPos = 300f;
	public float minFlyRate = 50f;
	public float flyUpRate;
	public float sinkRate;
	public float rotateRate = 360f;
}

[Serializable]
public class SeaMineEnemyVO : BaseVO
{
	public int numSpawnedCoins = 3;
	public float driftRate;
	public float waterLine;
	public float explosionForce = 500f;
	public float explosionYMultiple = 1f;
}
