using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Unity stores enum fields as integers, so add new triggers at the end to keep saved values
	/// meaning the same trigger.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
		OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
	}

	// Direction the tween should play
	public enum Direction
	{
		Reverse = -1,	// Play backwards
        Toggle = 0,		// Flip the current play direction
		Forward = 1,	// Play forward
	}

	// What to do when the tween has finished
	public enum DisableCondition
	{
		DisableAfterReverse = -1,	// The tween needs to be reset after it finishes
		DoNotDisable = 0,			// The tween doesn't become disabled after it finishes
		DisableAfterForward = 1,	// The tween becomes disabled when it finishes
	}

	// Enable condition specifies the condition that must be met for the tween to allow it to proceed.
	public enum EnableCondition
	{
		DoNothing = 0,		 // Do nothing and carry on (the one that was disabled probably won't affect anything)
		EnableThenPlay = 1,	 // The tween that was disabled will now be enabled, and its PlayForward() function called
	}
}
