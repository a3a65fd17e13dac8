/*
 * Button whose fade covers only the sprite on its "Background" child.
 */
using UnityEngine;

public class WavesUIButtonBackground : WavesUIButtonBase 
{
	public override void Start()
	{
		sprites = new UISprite[1];
		sprites[0] = this.transform.FindChild("Background").GetComponent<UISprite>();

		if(sprites != null && sprites.Length > 0)
		{
			initialAlpha = sprites[0].color.a;
		}

		Reset();
	}
}
