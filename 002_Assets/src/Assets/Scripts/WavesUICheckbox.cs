/*
 * Button that wraps a child UICheckbox. Setting the checkbox does nothing when none exists, and
 * reading it then returns false.
 */
using UnityEngine;

public class WavesUICheckbox : WavesUIButtonBase
{
	protected UICheckbox _checkbox;

	public override void Awake()
	{
		base.Awake();

		_checkbox = transform.GetComponentInChildren<UICheckbox>();
	}

	public void SetCheckbox(bool value)
	{
		if(_checkbox != null)
		{
			_checkbox.isChecked = value;
		}
	}

	public bool IsChecked()
	{
		return _checkbox != null ? _checkbox.isChecked : false;
	}
}
