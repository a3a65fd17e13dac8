/*
 * Fades an upgrade meter made of two rows. The "Empty" sprites always fade together, while only
 * the first N "Full" blocks fade in when shown, where N is the saved upgrade level picked by
 * block_type.
 */
using UnityEngine;

public class WavesUIBlocks : WavesUIBase
{
	#region Inner Classes
	/// <summary>
	/// The numeric values group Johnny upgrades from 0 and laser upgrades from 10; Fade only
	/// switches on the member, never on its number.
	/// </summary>
	public enum BLOCK_TYPE
	{
		UPGRADE_JOHNNY_HEARTS = 0,
		UPGRADE_JOHNNY_CASE = 1,
		UPGRADE_LASER_SIZE = 10,
		UPGRADE_LASER_DURATION = 11
	}
	#endregion

	public BLOCK_TYPE block_type = BLOCK_TYPE.UPGRADE_JOHNNY_HEARTS;
	protected UISprite[] blocks;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		// Both rows are gathered from their named children, and the starting alpha of the first
		// Empty sprite becomes the fade ceiling for both rows.
		sprites = this.transform.FindChild("Empty").GetComponentsInChildren<UISprite>();
		blocks = this.transform.FindChild("Full").GetComponentsInChildren<UISprite>();

		initialAlpha = sprites[0].color.a;

		Reset();
	}

	public override void Reset()
	{
		Enable(false);

		foreach(UISprite sprite in sprites)
		{
			if(sprite != null)
			{
				Color c = sprite.color;
				c.a = 0;

				sprite.color = c;
			}
		}

		foreach(UISprite block in blocks)
		{
			if(block != null)
			{
				Color c = block.color;
				c.a = 0;

				block.color = c;
			}
		}

		Show(false);

		base.Reset();
	}

	public override void Show(bool val)
	{
		base.Show(val);

		if(val)
		{
			fadeFactor = 1;
			targetFade = initialAlpha;
		}
		else
		{
			fadeFactor = -1;
			targetFade = 0;
		}
	}

	public override void Update()
	{
		if(isActive)
		{
			// Real time is used instead of Time.deltaTime, so the fade continues even when
			// Time.timeScale is zero.
			localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;

			Fade();
		}
	}

	protected override void Fade()
	{
		int tempValue = 0;

		switch (block_type)
		{
			case BLOCK_TYPE.UPGRADE_JOHNNY_HEARTS:
				// The level is read fresh every frame, so a purchased upgrade appears without a
				// reset.
				tempValue = SaveLoadManager.instance.gameData.maxHearts;
				break;
			case BLOCK_TYPE.UPGRADE_JOHNNY_CASE:
				tempValue = SaveLoadManager.instance.gameData.ammoLevel;
				break;
			case BLOCK_TYPE.UPGRADE_LASER_SIZE:
				tempValue = SaveLoadManager.instance.gameData.laserSize;
				break;			
			case BLOCK_TYPE.UPGRADE_LASER_DURATION:
				tempValue = SaveLoadManager.instance.gameData.laserDuration;
				break;
		}

		if(sprites != null)
		{
			int i = isVisible ? 0 : sprites.Length - 1;

			for( ; i < sprites.Length && i >= 0; i += fadeFactor)
			{
				FadeHelper(i, fadeSpeed);
			}
		}

		if(blocks != null)
		{
			int i = isVisible ? 0 : blocks.Length - 1;

			// When shown, the loop stops at the upgrade level. With a level of 3, blocks 0 to 2
			// fade in and the rest keep alpha 0. When hidden, the loop runs over every block from
			// last to first.
			for( ; i < (isVisible ? tempValue : blocks.Length) && i >= 0; i += fadeFactor)
			{
				FadeBlockHelper(i, fadeSpeed);
			}
		}
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color c = sprites[index].color;

		if(isVisible && enableUI && c.a < 1 || !isVisible && c.a > 0)
		{
			// With fadeSpeed 2 and a 0.016 s frame, alpha changes by 0.032, so a full 0 to 1 fade
			// takes about half a second.
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			sprites[index].color = c;
		}
	}

	protected void FadeBlockHelper(int index, float localFadeSpeed)
	{
		Color c = blocks[index].color;

		if(isVisible && enableUI && c.a < 1 || !isVisible && c.a > 0)
		{
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			blocks[index].color = c;
		}
	}

	public override void Enable(bool val)
	{
		enableUI = val;
	}
}
