/*
 * Fades all child sprites in or out together, capped at the first sprite's starting alpha, and
 * uses real time so fades keep running when Time.timeScale is 0.
 */
using UnityEngine;

public class WavesUISprites : WavesUIBase
{
	// Constructors.
	public WavesUISprites()
	{
	}

	
	// Functions.
	///<summary>
	///Preserve CPU only.
	///</summary>
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		sprites = transform.GetComponentsInChildren<UISprite>();
		// Needs at least one child sprite.
		initialAlpha = sprites [0].color.a;
		
		Reset ();
	}
	
	public override void Reset()
	{
		Enable (false);
		
		Color color;
		foreach (UISprite sprite in sprites) {
			if (sprite != null) {
				color = sprite.color;
				color.a = 0.0f;
				sprite.color = color;
			}
		}
		
		Show (false);
		
		base.Reset();
	}
	
	public override void Update ()
	{
		if (isActive == false) {
			return;
		}
		
		localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
		
		Fade ();
	}
	
	#region Fader.
	protected override void Fade()
	{
		if (sprites != null) {
			// A hidden group walks backward from the last sprite; the step is fadeFactor, which
			// must be nonzero for the loop to end.
			int index = (isVisible == true) ? 0 : sprites.Length - 1;
			while ((index < sprites.Length) && (index >= 0)) {
				FadeHelper (index, fadeSpeed);
				index += fadeFactor;
			}
		}
	}
	
	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color color = sprites [index].color;
		
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			sprites [index].color = color;
		}
	}
	#endregion
	
	public override void Enable(bool val)
	{
		enableUI = val;
	}
}
