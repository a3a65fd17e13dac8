/*
 * Fades a slider's sprites through the inherited fader and switches all child colliders with the
 * visibility and enable state. SetSliderValue passes a value to the child UISlider when one
 * exists.
 */
using UnityEngine;

public class WavesUISlider : WavesUIButtonBase {
	// Members.
	protected Collider[] _colliders;
	protected UISlider _slider;
	

	// Constructors.
	public WavesUISlider()
	{
	}

	
	// Functions.
	///<summary>
	///Preserve CPU only.
	///</summary>
	public override void Awake()
	{
		base.Awake();

		_colliders = transform.GetComponentsInChildren<Collider> ();
		_slider = transform.GetComponentInChildren<UISlider>();
	}

	#region Fader.
	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color color = sprites [index].color;
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			// Each child collider must be a BoxCollider, since foreach casts every element of the
			// Collider array.
			foreach(BoxCollider collider in _colliders) {
				collider.enabled = (isVisible && enableUI);
			}
			
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			sprites [index].color = color;
		}
	}
	#endregion
	
	public override void Enable(bool val)
	{
		foreach(BoxCollider collider in _colliders) {
			collider.enabled = val;
		}
		enableUI = val;
	}

	public void SetSliderValue(float value)
	{
		if (_slider != null) {
			_slider.sliderValue = value;
		}
	}
}
