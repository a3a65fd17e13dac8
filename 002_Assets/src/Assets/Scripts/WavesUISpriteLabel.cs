/*
 * Fades a set of child sprites and the first child label together, all capped at the first
 * sprite's starting alpha, and sets or edits that label's text. Start collects the sprites and the
 * label, then Reset hides everything. Update advances the fade each frame in real time while the
 * element is active.
 */
using UnityEngine;

public class WavesUISpriteLabel : WavesUIBase
{
	// Members.
	protected UILabel label;
	
	
	// Constructors.
	public WavesUISpriteLabel()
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
		// Start needs at least one child sprite, and Reset needs a label, since neither is
		// null-checked there.
		initialAlpha = sprites [0].color.a;

		label = transform.GetComponentInChildren<UILabel>();
		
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

		color = label.color;
		color.a = 0.0f;
		label.color = color;
		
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
		}

		// The label fades after the sprites each frame under the same ceiling, so a label brighter
		// than the first sprite is capped at that sprite's alpha.
		FadeLabelHelper (fadeSpeed);
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color color = sprites [index].color;

		// Alpha changes only when fading in while enabled and below 1, or fading out while above
		// 0; e.g. fadeFactor 1, localDeltaTime 0.02 and fadeSpeed 5 add 0.1 per frame.
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			sprites [index].color = color;
		}
	}

	protected void FadeLabelHelper(float localFadeSpeed)
	{
		Color color = label.color;
		
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			label.color = color;
		}
	}
	#endregion
	
	public override void Enable(bool val)
	{
		enableUI = val;
	}

	///<summary>
	///Set label text. Pass in forceUpper false to allow lower case.
	///</summary>
	public void SetLabelText(string value)
	{
		SetLabelText (value, true);
	}

	public void SetLabelText(string value, bool forceUpper)
	{
		if (label != null) {
			label.text = (forceUpper == true) ? value.ToUpper() : value;
		}
	}

	public void SetLabelText(int value)
	{
		if (label != null) {
			// n0 adds culture group separators and no decimals, e.g. 12345 becomes 12,345 under
			// en-US.
			label.text = value.ToString("n0");
		}
	}
	
	///<summary>
	///Replace the token in the label with the value specified.
	///</summary>
	public void InjectString(string val, string token)
	{
		if (label != null) {
			// Replaces every occurrence of the token.
			label.text = label.text.Replace(token, val);
		}
	}

	///<summary>
	///Return the current text (some menus uses as a flag).
	///</summary>
	public string GetLabelText()
	{
		return (label != null) ? label.text : string.Empty;
	}
}
