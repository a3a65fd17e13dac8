/*
 * Button that fades every child UILabel before its sprites. Its sprite fade has no half-alpha
 * disabled state.
 */
using UnityEngine;

public class WavesUIButtonLabels : WavesUIButtonBase 
{
	protected UILabel[] labels;

	public override void Start()
	{
		// Labels must be assigned before base.Start, because the Reset that base.Start calls loops
		// over them.
		labels = GetComponentsInChildren<UILabel>();

		base.Start();
	}

	public override void Reset()
	{
		foreach(UILabel label in labels)
		{
			Color c = label.color;
			c.a = 0;
			
			label.color = c;
		}

		base.Reset();
	}

	protected override void Fade()
	{
		if(labels != null)
		{
			// Labels follow the same walk as sprites: forward when showing, last to first when
			// hiding.
			int i = isVisible ? 0 : labels.Length - 1;
			
			for( ; i < labels.Length && i >= 0; i += fadeFactor)
			{
				FadeLabelHelper(i, fadeSpeed);
			}
		}

		base.Fade();
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color c = sprites[index].color;
		
		if((isVisible && enableUI && c.a < 1) || (!isVisible && c.a > 0))
		{
			// Unlike the base class, the collider here ignores _enableButton.
			_collider.enabled = isVisible && enableUI;
			
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			sprites[index].color = c;
		}
	}

	protected void FadeLabelHelper(int index, float localFadeSpeed)
	{
		Color c = labels[index].color;

		if((isVisible && enableUI && c.a < 1) || (!isVisible && c.a > 0))
		{
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			labels[index].color = c;
		}
	}
}
