/*
 * Starts the attached sprite animation and stops it once its duration has passed, as a coroutine
 * callers can yield on.
 */
using UnityEngine;
using System.Collections;

public class whackfx : MonoBehaviour
{
	private CharSpriteAnimation spriteAnim;

	public void Awake()
	{
		spriteAnim = GetComponent<CharSpriteAnimation>();
	}
	
	public IEnumerator PlayFx() {
		// If the animation is already playing, nothing happens, so a second call starts no second
		// stop timer.
		if(!spriteAnim.isPlaying)
		{
			spriteAnim.Play();
			yield return StopFx();
		}
	}
	
	public IEnumerator StopFx()
	{
		yield return new WaitForSeconds(spriteAnim.duration);
		spriteAnim.Stop(false, 0);
	}
}
