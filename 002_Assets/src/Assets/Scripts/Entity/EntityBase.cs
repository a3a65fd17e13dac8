using UnityEngine;
using System.Collections;

// A pooled gameplay entity (enemy, coin, chest): parked off screen until its manager sends it, updated by the
// manager every frame, and reset to its parked state when it leaves the screen or the run restarts.
public class EntityBase : MonoBehaviour
{
	// How far inside the right edge of the screen entities appear.
	public static float screenXOffsetSpawn = 0.0f;

	[SerializeField] protected float _attackDelay = 0.5f;

	protected Transform myTransform;
	protected Transform animTransform;
	protected BaseVO _vo;
	protected float _difficultyFactor = 1.0f;
	protected Vector3 _initialPosition;
	protected int _currentHealth;
	protected float _attackTime;

	public virtual void Reset()
	{
	}

	public virtual void MyUpdate(ref UpdateData updateData)
	{
	}

	public virtual void Send(BaseVO vo, float difficultyFactor, int xOffset)
	{
	}

	public virtual void SetColor(Color color)
	{
	}

	public virtual bool IsActive()
	{
		return false;
	}

	public virtual bool IsVisible()
	{
		return false;
	}

	public virtual void SetSpriteDepth(int val)
	{
	}

	public virtual void SetSpriteDepth(int birdDepth, int poopDepth, int featherDepth)
	{
	}

	// Jitters the visual for duration seconds of real time (the hit-stop slows game time).
	protected IEnumerator Shake(float duration, float magnitude)
	{
		return ShakeHelper(duration, magnitude, false);
	}

	// The same jitter, growing from nothing to magnitude.
	protected IEnumerator ShakeRamped(float duration, float magnitude)
	{
		return ShakeHelper(duration, magnitude, true);
	}

	private IEnumerator ShakeHelper(float duration, float magnitude, bool ramped)
	{
		Vector3 origin = animTransform.localPosition;
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < duration)
		{
			float amount = ramped ? magnitude * MathS.InverseLerp(0.0f, duration, Time.realtimeSinceStartup - start) : magnitude;
			animTransform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0.0f);
			yield return null;
		}
		animTransform.localPosition = origin;
	}

	// Turns the visual toward the slope of the water under it.
	protected void OrientToWater(Vector3 waveNormal, float rotationSpeed)
	{
		Vector3 forward = Vector3.Cross(animTransform.forward, waveNormal);
		Quaternion wantedRotation = Quaternion.LookRotation(forward);
		wantedRotation.x = 0.0f;
		wantedRotation.y = 0.0f;
		animTransform.rotation = Quaternion.Slerp(animTransform.rotation, wantedRotation, Time.deltaTime * rotationSpeed);
	}
}
