/*
 * Plays one CharSpriteAnimation spark at the spark depth layer, either scaled for a normal or kill
 * hit or tinted for a player hit. When the animation completes, its delegate calls StopSpark,
 * which returns the object to local origin and stops the animation.
 */
using UnityEngine;

public class Spark : MonoBehaviour
{
	public Color playerHitTint;

	Transform myTransform;
	CharSpriteAnimation sparkAnim;

	public void Awake()
	{
		myTransform = transform;
		sparkAnim = GetComponent<CharSpriteAnimation>();
	}

	public void Start()
	{
		StopSpark(null);
	}

	public void Play(Vector3 pos, bool isKill)
	{
		pos.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Spark);
		myTransform.position = pos;
		if (isKill)
		{
			// Kill sparks get a random uniform scale from 1.5 to 2.1; normal hits use a fixed half
			// scale.
			float randScale = Random.Range(1.5f, 2.1f);
			myTransform.localScale = new Vector3(randScale, randScale, randScale);
		}
		else
		{
			myTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}

		// The colour is reset to white because PlaySparkPlayerHit leaves its tint on the shared
		// animation.
		sparkAnim.color = Color.white;
		sparkAnim.animCompleteDelegate = StopSpark;
		sparkAnim.Play();
	}
	public void PlaySparkPlayerHit(Vector3 pos)
	{
		pos.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Spark);
		myTransform.position = pos;
		myTransform.localScale = Vector3.one;

		sparkAnim.color = playerHitTint;
		sparkAnim.animCompleteDelegate = StopSpark;
		sparkAnim.Play();
	}

	public bool IsPlayingAnim()
	{
		return sparkAnim.isPlaying;
	}

	public void StopSpark (CharSpriteAnimation anim)
	{
		myTransform.localPosition = new Vector3(0, 0, 0);

		sparkAnim.Stop(false, 0);
	}

	public void SetSpriteDepth(int val)
	{
		sparkAnim.depth = val;
	}
}
