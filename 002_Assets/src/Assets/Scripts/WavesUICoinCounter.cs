/*
 * Shows the GameManager coin total as up to four digit sprites followed by coin and "x" sprites,
 * rebuilding the digit sprite names every active frame before fading all six sprites.
 */
using UnityEngine;

public class WavesUICoinCounter : WavesUIBase
{
	private string 			string_coins	= "coin_counter.";
	private GameManager		_gameManager	= null;

	/// <summary>
	/// base.Awake is not called, so gameData stays null; the counter reads coins only from
	/// GameManager.
	/// </summary>
	public override void Awake()
	{
		_gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public override void Start()
	{
		// The four digit sprites come first and the coin and "x" sprites last. Fade treats all six
		// the same.
		sprites = new UISprite[6];
		sprites[0] = transform.FindChild("Digit_0").GetComponent<UISprite>();
		sprites[1] = transform.FindChild("Digit_1").GetComponent<UISprite>();
		sprites[2] = transform.FindChild("Digit_2").GetComponent<UISprite>();
		sprites[3] = transform.FindChild("Digit_3").GetComponent<UISprite>();
		sprites[4] = transform.FindChild("Coin").GetComponent<UISprite>();
		sprites[5] = transform.FindChild("x").GetComponent<UISprite>();

		if(sprites != null && sprites.Length > 0)
		{
			initialAlpha = sprites[0].color.a;
		}

		Reset();
	}

	public override void Reset()
	{
		Enable(false);

		if(sprites != null)
		{
			foreach(UISprite sprite in sprites)
			{
				if(sprite != null)
				{
					Color c = sprite.color;
					c.a = 0;
					
					sprite.color = c;
				}
			}
		}
		
		Show(false);

		base.Reset();
	}

	public override void Update()
	{
		if(isActive)
		{
			localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;

			// Digits fill from Digit_0 leftward: 57 sets Digit_0 to "coin_counter.5" and Digit_1
			// to "coin_counter.7", and hides Digit_2 and Digit_3.
			string temp = _gameManager.GetCoins().ToString();

			if(temp.Length == 4)
			{
				sprites[0].spriteName = string_coins + temp.Substring(0, 1);
				sprites[1].spriteName = string_coins + temp.Substring(1, 1);
				sprites[2].spriteName = string_coins + temp.Substring(2, 1);
				sprites[3].spriteName = string_coins + temp.Substring(3, 1);
			}
			else if(temp.Length == 3)
			{
				sprites[0].spriteName = string_coins + temp.Substring(0, 1);
				sprites[1].spriteName = string_coins + temp.Substring(1, 1);
				sprites[2].spriteName = string_coins + temp.Substring(2, 1);
			}
			else if(temp.Length == 2)
			{
				sprites[0].spriteName = string_coins + temp.Substring(0, 1);
				sprites[1].spriteName = string_coins + temp.Substring(1, 1);
			}
			else if(temp.Length == 1)
			{
				sprites[0].spriteName = string_coins + temp.Substring(0, 1);
			}
			else if(temp.Length == 0)
			{
				sprites[0].spriteName = string_coins + "0";
			}
			else
			{
				// Totals longer than four characters show only their first four, so 12345 appears
				// as 1234 with all digits enabled.
				sprites[0].spriteName = string_coins + temp.Substring(0, 1);
				sprites[1].spriteName = string_coins + temp.Substring(1, 1);
				sprites[2].spriteName = string_coins + temp.Substring(2, 1);
				sprites[3].spriteName = string_coins + temp.Substring(3, 1);
			}

			// Digit_0 is never disabled here; the others show only when the total has that many
			// characters.
			sprites[1].enabled = temp.Length > 1;
			sprites[2].enabled = temp.Length > 2;
			sprites[3].enabled = temp.Length > 3;

			// Resizes each digit to its sprite's native size, because a sprite name was just
			// assigned.
			sprites[0].MakePixelPerfect();
			sprites[1].MakePixelPerfect();
			sprites[2].MakePixelPerfect();
			sprites[3].MakePixelPerfect();

			Fade();
		}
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
		
		if((isVisible && enableUI && c.a < 1) || (!isVisible && c.a > 0))
		{
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			sprites[index].color = c;
		}
	}

	public override void Enable(bool val)
	{
		enableUI = val;
	}
}
