using UnityEngine;
using System.Collections;

public class whackfx : MonoBehaviour
{
	private CharSpriteAnimation spriteManager;

	public void Awake()
	{
		spriteManager = GetComponent<CharSpriteAnimation>();
	}
	
	public IEnumerator PlayFx() {
		if(!spriteManager.isPlaying)
		{
			spriteManager.Play();
			yield return StopFx();
		}
	}
	
	public IEnumerator StopFx()
	{
		yield return new WaitForSeconds(spriteManager.duration);
		spriteManager.Stop(false, 0);
	}
}
