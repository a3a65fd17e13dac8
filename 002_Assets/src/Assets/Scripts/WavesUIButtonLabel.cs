/*
 * Button that fades one child UILabel together with its sprites and offers helpers to set or read
 * the label text.
 */
using UnityEngine;

public class WavesUIButtonLabel : WavesUIButtonBase 
{
	protected UILabel label;

	public override void Start()
	{
		// The label has to be found before base.Start, because base.Start calls Reset, which
		// clears the label's alpha.
		label = GetComponentInChildren<UILabel>();

		base.Start();
	}

	public override void Reset()
	{
		if(label != null)
		{
			Color c = label.color;
			c.a = 0;
			
			label.color = c;
		}

		base.Reset();
	}

	protected override void Fade()
	{
		if(label != null)
		{
			FadeLabelHelper(fadeSpeed);
		}

		base.Fade();
	}

	protected void FadeLabelHelper(float localFadeSpeed)
	{
		Color c = label.color;

		if((isVisible && enableUI && c.a < 1) || (!isVisible && c.a > 0))
		{
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			label.color = c;
		}
	}

	public void SetLabelText(string value)
	{
		SetLabelText(value, true);
	}

	public void SetLabelText(string value, bool forceUpper)
	{
		if(label != null)
		{
			label.text = forceUpper ? value.ToUpper() : value;
		}
	}

	public void SetLabelText(int value)
	{
		if(label != null)
		{
			// "n0" formats with group separators of the current culture and no decimals, so 12345
			// becomes "12,345" under an English culture.
			label.text = value.ToString("n0");
		}
	}

	/// <summary>
	/// Returns an empty string when no label was found.
	/// </summary>
	public string GetLabelText()
	{
		return label != null ? label.text : string.Empty;
	}
}
