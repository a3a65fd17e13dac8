/*
 * Drives one slot of a collection display: it toggles the slot's background and lock renderers,
 * and slides the slot up 30 units when selected and back to the height stored by SetPosition when
 * deselected, moving a small step each frame.
 */
using UnityEngine;
using System.Collections;

public class CollectionItem : MonoBehaviour {
	private Renderer backgroundRenderer;
	private Renderer lockRenderer;
	private Transform myTransform;

	private float originalPositionY;

	private bool isSelected;

	public void Awake() {
		myTransform = transform;
		Transform background = myTransform.Find("CollectionItemBackground");
		backgroundRenderer = background.renderer;

		Transform lockTransform = myTransform.Find("Lock");
		lockRenderer = lockTransform.renderer;
	}

	public void Hide() {
		backgroundRenderer.enabled = false;
		HideLock();
	}

	public void HideLock() {
		lockRenderer.enabled = false;
	}

	public void Select() {
		StartCoroutine(SelectHelper());
	}

	public IEnumerator SelectHelper() {
		isSelected = true;
		// Ends when the raised height is reached or when UnSelect clears isSelected, so whichever
		// of Select and UnSelect ran last takes over and the older coroutine exits.
		while( isSelected && myTransform.localPosition.y != originalPositionY + 30f ) {
			LerpPositionY(originalPositionY + 30f);
			yield return null;
		}
	}

	public void UnSelect() {
		StartCoroutine(UnSelectHelper());
	}

	public IEnumerator UnSelectHelper() {
		isSelected = false;
		while( !isSelected && myTransform.localPosition.y != originalPositionY ) {
			LerpPositionY(originalPositionY);
			yield return null;
		}
	}

	public void SetPosition( Vector3 pos ) {
		myTransform.localPosition = pos;
		originalPositionY = pos.y;
	}

	public void LerpPositionY( float newPosY ) {
		if( myTransform.localPosition.y == newPosY ) {
			return;
		}

		Vector3 pos = myTransform.localPosition;

		pos.y = MathS.LerpUnclamped( pos.y, newPosY, Time.smoothDeltaTime * 5f );

		// Snapping within 0.1 is what lets the exact comparisons in both loops become true and
		// stop.
		if( Mathf.Abs(pos.y - newPosY) < 0.1f ) {
			pos.y = newPosY;
		}

		myTransform.localPosition = pos;
	}

	public void Show() {
		backgroundRenderer.enabled = true;
	}

	public void ShowLock() {
		lockRenderer.enabled = true;
	}
}
