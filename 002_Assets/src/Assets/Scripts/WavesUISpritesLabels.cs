/*
 * Fades every child sprite and label together under one alpha ceiling. Reset hides them all, and
 * Update advances the fade in real time while the element is active.
 */
using UnityEngine;

public class WavesUISpritesLabels : WavesUIBase
{
	// Members.
	protected UILabel[] labels;

	
	// Constructors.
	public WavesUISpritesLabels()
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
		labels = transform.GetComponentsInChildren<UILabel>();
		// The ceiling comes from the first sprite, else the first label, else 0; with 0 every
		// element stays fully transparent because the clamp allows nothing above it.
		initialAlpha = (sprites.Length > 0) ? sprites [0].color.a : (labels.Length > 0) ? labels [0].color.a : 0.0f;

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
		foreach (UILabel label in labels) {
			if (label != null) {
				color = label.color;
				color.a = 0.0f;
				label.color = color;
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
			int index = (isVisible == true) ? 0 : sprites.Length - 1;
			while ((index < sprites.Length) && (index >= 0)) {
				FadeHelper (index, fadeSpeed);
				index += fadeFactor;
			}

			// Labels fade inside the sprites null check, but after Start sprites is an array,
			// possibly empty, so labels still fade when there are no sprites.
			index = (isVisible == true) ? 0 : labels.Length - 1;
			while ((index < labels.Length) && (index >= 0)) {
				FadeLabelHelper (index, fadeSpeed);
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

	protected void FadeLabelHelper(int index, float localFadeSpeed)
	{
		Color color = labels [index].color;
		
		// Uses the same rule as the sprites: fade in while enabled and below 1, fade out while
		// above 0, clamped to the shared ceiling.
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			labels [index].color = color;
		}
	}
	#endregion
	
	public override void Enable(bool val)
	{
		enableUI = val;
	}
}
