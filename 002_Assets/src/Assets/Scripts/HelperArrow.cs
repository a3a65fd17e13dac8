/*
 * Keeps a HUD arrow pointed at a chest. TrackChest stores the chest's transform and starts
 * TrackChestLoop. That coroutine calls TrackTarget every frame while the chest is active, not dead
 * and not sinking and the guy is alive. It then plays the color tween backward and keeps tracking
 * until the sprite's alpha reaches zero. Start must run before TrackChest, since the loop uses the
 * cached guy, camera, sprite and tween.
 */
using UnityEngine;
using System.Collections;

public class HelperArrow : MonoBehaviour {

	private   Transform			myTransform;
	private   Guy				guy;
	private   UISlicedSprite	arrowSprite;
	private   TweenColor		tweenColor;

	private   Chest				activeChest;
	private   Transform			targetTransform;
	private   Camera			cameraHUD;

	public void Start(){
		myTransform = transform;
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		cameraHUD = GameObject.Find("UIGame/UICamera").GetComponent<Camera>();
		arrowSprite = myTransform.GetComponentInChildren<UISlicedSprite>();
		tweenColor = myTransform.GetComponentInChildren<TweenColor>();
	}

	public void TrackChest(Chest chest){
		// set new target
		activeChest = chest;
		targetTransform = activeChest.transform;
		StartCoroutine(TrackChestLoop());
	}

	public IEnumerator TrackChestLoop(){
		tweenColor.Play(true);
		while( activeChest.IsActive() && !activeChest.IsDead() && !activeChest.IsSinking() && !guy.IsDead() ){
			TrackTarget();
			yield return null;
		}
		tweenColor.Play(false);
		while( arrowSprite.color.a > 0.0f ){
			TrackTarget();
			yield return null;
		}
	}

	public void TrackTarget(){
		// get point on screen from 3d position of target
		Vector3 p = Camera.main.WorldToScreenPoint(targetTransform.position);
		Vector3 pInHUD = cameraHUD.ScreenToWorldPoint(p);
		// The target is projected through the main camera into HUD space and raised by 0.3. Its x
		// is clamped between 10% and 90% of the HUD width, so on a 1000-pixel HUD it stays between
		// the world x of pixels 100 and 900.
		myTransform.position = new Vector3(Mathf.Clamp(pInHUD.x, cameraHUD.ScreenToWorldPoint(new Vector3(cameraHUD.pixelWidth * 0.1f, 0.0f, 0.0f)).x, cameraHUD.ScreenToWorldPoint(new Vector3(cameraHUD.pixelWidth * 0.9f, 0.0f, 0.0f)).x), pInHUD.y + 0.3f, myTransform.position.z);
		Vector3 p2 = cameraHUD.WorldToScreenPoint(myTransform.position);
		// Vector3.Slerp clamps t to 1, so at 60 fps (t ≈ 1.67) the up axis snaps to the screen
		// vector from the target to the arrow.
		myTransform.up = Vector3.Slerp(myTransform.up, p2 - p, Time.smoothDeltaTime * 100.0f);
		// Zeroing x and y keeps the arrow rotating only in the screen plane.
		myTransform.eulerAngles = new Vector3(0.0f, 0.0f, myTransform.eulerAngles.z);
	}
}
