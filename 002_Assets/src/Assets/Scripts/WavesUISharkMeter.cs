/*
 * Fades a shark meter's child sprites in and out and keeps its child collider enabled only while
 * the meter is both shown and enabled. Show and Hide are also forwarded to the attached SharkMeter
 * component.
 */
using UnityEngine;

public class WavesUISharkMeter : WavesUIBase
{
	// Members.
	Collider _collider;
	SharkMeter _sharkMeter;
	

	// Constructors.
	public WavesUISharkMeter()
	{
	}


	// Functions.
	///<summary>
	///Preserve CPU only.
	///</summary>
	public override void Awake()
	{
		base.Awake();

		_collider = transform.GetComponentInChildren<Collider> ();
		_sharkMeter = GetComponent<SharkMeter> ();
	}
	
	public override void Start()
	{
		sprites = transform.GetComponentsInChildren<UISprite>();
		// With no child sprites, initialAlpha is left unchanged.
		if ((sprites != null) && (sprites.Length > 0)) {
			initialAlpha = sprites [0].color.a;
		}
		
		Reset ();
	}
	
	public override void Reset()
	{
		Enable (false);
		
		if (sprites != null) {
			Color color;
			foreach (UISprite sprite in sprites) {
				if (sprite != null) {
					color = sprite.color;
					color.a = 0.0f;
					sprite.color = color;
				}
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
			// A visible meter walks from the first sprite and a hidden one from the last, stepping
			// by fadeFactor, which must be nonzero for the loop to end.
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
			// The collider is refreshed only while some alpha is still changing, so input turns
			// off as soon as a fade-out starts.
			_collider.enabled = (isVisible && enableUI);
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			sprites [index].color = color;
		}
	}
	#endregion

	public override void Enable(bool val)
	{
		if (_collider != null) {
			// Takes effect at once, before any fade step runs.
			_collider.enabled = val;
		}

		enableUI = val;
	}

	public override void Show()
	{
		_sharkMeter.Show ();
		Show (true);
	}

	public override void Hide()
	{
		_sharkMeter.Hide();
		Show (false);
	}
}
