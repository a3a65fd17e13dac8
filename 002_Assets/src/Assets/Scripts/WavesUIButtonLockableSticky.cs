/*
 * Sticky button that reads the sticky's index from its icon sprite name and uses that sticky's
 * saved collection count to decide which of two positional sprites stays visible.
 */
using UnityEngine;

public class WavesUIButtonLockableSticky : WavesUIButtonBase
{
	protected int iconIndex = 0;
	protected int lockIndex = 0;
	protected int stickyIndex = 0;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		sprites = transform.GetComponentsInChildren<UISprite>();

		if(sprites != null && sprites.Length > 0)
		{
			initialAlpha = sprites[0].color.a;

			for(int i = 0; i < sprites.Length; i++)
			{
				// The positions of the "Icon" and "Icon_Lock" children are recorded while the
				// sprites are scanned.
				if(sprites[i].gameObject.name == "Icon")
				{
					iconIndex = i;
				}
				else if(sprites[i].gameObject.name == "Icon_Lock")
				{
					lockIndex = i;
				}
			}
		}

		// An icon sprite named "sticky_FE_banana" gives "banana", which SetStickyIndex maps to
		// index 0. Names without the prefix keep index 0.
		if(sprites[iconIndex].spriteName.StartsWith("sticky_FE"))
		{
			SetStickyIndex(sprites[iconIndex].spriteName.Replace("sticky_FE_", string.Empty));
		}

		Reset();
	}

	protected override void Fade()
	{
		if(sprites != null)
		{
			int i = isVisible ? 0 : sprites.Length - 1;

			for( ; i < sprites.Length && i >= 0; i += fadeFactor)
			{
				FadeHelper(i, fadeSpeed);
			}
		}
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color c = sprites[index].color;

		int tempFadeFactor = fadeFactor;

		// The third sprite is forced to fade out when the saved count is -1 or lower, and the
		// fourth when it is above -1, so at most one of the two remains while the button is shown.
		if((index == 2 && gameData.GetCollectionCount(stickyIndex) <= -1) ||
		   (index == 3 && gameData.GetCollectionCount(stickyIndex) > -1))
		{
			tempFadeFactor = -Mathf.Abs(fadeFactor);
		}

		// A forced-out sprite passes the second clause even while the button is visible, and its
		// alpha drops to 0.
		if((isVisible && enableUI && c.a < (_enableButton ? 1 : 0.5f)) || ((!isVisible || tempFadeFactor < 0) && c.a > 0))
		{
			_collider.enabled = isVisible && enableUI;

			c.a = Mathf.Clamp(c.a + tempFadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			sprites[index].color = c;
		}
	}

	public void SetStickyIndex(string value)
	{
		// Groups of six match the ranges that StickyManager.SelectNewSticky draws from: 0–5, 6–11,
		// 12–17, 18–23 and 24–29. Unknown names leave stickyIndex unchanged.
		switch(value)
		{
		case "banana":			stickyIndex = 0;		break;
		case "apple":			stickyIndex = 1;		break;
		case "grapes":			stickyIndex = 2;		break;
		case "pineapple":		stickyIndex = 3;		break;
		case "orange":			stickyIndex = 4;		break;
		case "cherry":			stickyIndex = 5;		break;

		case "fancyring":		stickyIndex = 6;		break;
		case "pearls":			stickyIndex = 7;		break;
		case "watch":			stickyIndex = 8;		break;
		case "earrings":		stickyIndex = 9;		break;
		case "ring":			stickyIndex = 10;		break;
		case "necklace":		stickyIndex = 11;		break;

		case "bonbon":			stickyIndex = 12;		break;
		case "icecream":		stickyIndex = 13;		break;
		case "chocobar":		stickyIndex = 14;		break;
		case "cake":			stickyIndex = 15;		break;
		case "cupcake":			stickyIndex = 16;		break;
		case "lollypop":		stickyIndex = 17;		break;

		case "goldbars":		stickyIndex = 18;		break;
		case "bills":			stickyIndex = 19;		break;
		case "coin":			stickyIndex = 20;		break;
		case "crown":			stickyIndex = 21;		break;
		case "chalice":			stickyIndex = 22;		break;
		case "jewel":			stickyIndex = 23;		break;

		case "burger":			stickyIndex = 24;		break;
		case "hotdog":			stickyIndex = 25;		break;
		case "pizza":			stickyIndex = 26;		break;
		case "fries":			stickyIndex = 27;		break;
		case "chickenleg":		stickyIndex = 28;		break;
		case "sushi":			stickyIndex = 29;		break;
		}
	}
}
