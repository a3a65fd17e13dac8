/*
 * Button that adopts a serialized death-screen sticky icon manager as its child and hides it on
 * every reset.
 */
using UnityEngine;

public class WavesUIButtonSticky : WavesUIButtonBase
{
	[SerializeField] private StickyIconDeathscreenManager _stickyManager;

	public override void Start()
	{
		// The manager is reparented before base.Start, whose Reset call already hides it.
		_stickyManager.transform.parent = transform;

		base.Start();
	}

	public override void Reset()
	{
		_stickyManager.Hide();

		base.Reset();
	}
}
