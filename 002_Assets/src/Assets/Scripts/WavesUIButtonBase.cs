/*
 * Base for faded buttons: it adds a collider that only takes input while the button is visible,
 * the UI is enabled and the button itself is enabled. A disabled button settles at half alpha.
 */
using UnityEngine;

public class WavesUIButtonBase : WavesUIBase
{
	protected Collider _collider = null;
	protected bool _enableButton = true;
	
	public override void Awake()
	{
		base.Awake();

		// The first collider under this object is cached here; FadeHelper, Enable and
		// DisableButton all write to it.
		_collider = transform.GetComponentInChildren<Collider>();
	}
	
	public override void Start()
	{
		sprites = transform.GetComponentsInChildren<UISprite>();

		if(sprites != null && sprites.Length > 0)
		{
			initialAlpha = sprites[0].color.a;
		}

		Reset();
	}
	
	public override void Reset()
	{
		// Enable(false) turns input off before alpha drops to 0 and the hide fade starts.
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

		Show(false);

		base.Reset();
	}

	public override void Update()
	{
		if(isActive)
		{
			localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;
			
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

		// While shown, the target alpha is 1 for an enabled button and 0.5 for a disabled one,
		// approached from above or below. While hidden, the target is 0.
		if((isVisible && enableUI && (c.a < (_enableButton ? 1 : 0.5f) || (!_enableButton && c.a > 0.5f))) || (!isVisible && c.a > 0))
		{
			// The collider is only updated on frames when alpha is still moving.
			_collider.enabled = isVisible && enableUI && _enableButton;

			int temp = fadeFactor;

			if(!_enableButton && c.a > 0.5f)
			{
				temp = -Mathf.Abs(fadeFactor);
			}

			c.a = Mathf.Clamp(c.a + temp * localDeltaTime * localFadeSpeed, 0, initialAlpha);

			// A disabled button fading down from 0.52 with a 0.032 step would reach 0.488, so it
			// snaps to 0.5.
			if(isVisible && !_enableButton && temp < 0 && c.a < 0.5f)
			{
				c.a = 0.5f;
			}

			sprites[index].color = c;
		}
	}

	public override void Enable (bool val) 
	{
		if(_collider != null)
		{
			_collider.enabled = val;
		}

		enableUI = val;
	}

	public void EnableButton()
	{
		_enableButton = true;

		// Runs one fade step at once with the last frame's delta, instead of waiting for the next
		// Update.
		Fade();
	}

	public void DisableButton()
	{
		_enableButton = false;

		_collider.enabled = false;

		Fade();
	}
}
