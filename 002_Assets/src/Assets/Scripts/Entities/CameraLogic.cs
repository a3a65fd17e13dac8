/*
 * Moves the camera in three ways, all run from MyLateUpdate: an eased follow of a target point, a
 * timed snap-zoom onto a transform, and a decaying random shake. Nothing happens in DEATH or FADE.
 * Each frame updateMinMax caps z at maxZ and recomputes the X limits from the viewport and the Y
 * limits from depth, and in GAME the follow clamps its target to them. SetInterest, SetTarget and
 * SetTargetX, SetTargetY and SetTargetZ change the target, and the SetTarget family also restarts
 * the follow timer and cancels shake. SetFastZoom takes over until its zoom and hold times pass.
 */
using UnityEngine;

public class CameraLogic : MonoBehaviour 
{	
		private GameStateManager gameStateManager;
		private GameStateManager.GAME_STATE gameState;
		private ScreenFlash screenFlash;
	
		private Camera myCamera;
		private Transform myTransform;
		private Vector3 initialPosition;
		/// <summary>
		/// Position used by Restart(true) and GoToMain.
		/// </summary>
		private Vector3 gamePosition = new Vector3(-140.0f, 120.0f, 280.0f);
		
		/// <summary>
		/// Viewport corners (0,1) and (1,0); updateMinMax copies the camera z into both before
		/// converting them, and their world x values become maxX and minX.
		/// </summary>
		private Vector3 maxWorldPoint = new Vector3(0.0f, 1.0f, 0.0f);
		private Vector3 minWorldPoint = new Vector3(1.0f, 0.0f, 0.0f);
		
		private CameraLimits curLimits;
	
		private float defaultAspect = 1.66667f;
	
		public float shakeFactor;
		public float shakeFalloff;
		public float zoomSpeed;
	
		/// <summary>
		/// The Y range is given at both depth ends and interpolated between them by the current z;
		/// Awake rescales all six for aspect.
		/// </summary>
		[SerializeField] private float minZ = 240.0f;
		[SerializeField]	private float maxZ = 750.0f;
		[SerializeField] private float minYatMinZ = -260.0f;
		[SerializeField] private float maxYatMinZ = 660.0f;
		[SerializeField] private float minYatMaxZ = 100.0f;
		[SerializeField] private float maxYatMaxZ = 270.0f;
		
		private float currentShakeFactor = 0.0f;
		private float currentZoomSpeed = 0.0f;
		
		private Vector3 mainGamePosition;
		private float myTime;
		private Vector3 preShakePosition;
		private bool shake;
		private float shakeTime;
		private Vector3 targetZoom;
		private float currentMinZoom;
		private float lerpValue;
		private float yBump;
		private Vector3 shakeDelta;
	
		/// <summary>
		/// Tangent of half the vertical field of view: a view half-height h fits at distance h /
		/// tanFOV, which SetTarget uses.
		/// </summary>
		private float tanFOV;
	
		private float bottomYPos = 0.0f;
	
		private float aspectMultiplier;

		/// <summary>
		/// Snap-zoom state: start, zoom-in end and hold end times with a progress value for each,
		/// written by SetFastZoom and read by HandleSnapZoom.
		/// </summary>
		private float _snapZoomTime;		
		private float _snapZoomEndTime;
		float _snapZoomT;
		private float _snapZoomHoldEndTime;
		float _snapZoomHoldT;
		private float _snapZoomDistance;
		private float _snapZoomYVal;
		private bool _snapZoomLockY;
		private bool _isSnapZoom;
		private Vector3 _snapZoomOffset = Vector3.zero;
		private Transform _snapZoomTargetTransform;
		
		public void Awake () {
				screenFlash = GetComponent<ScreenFlash>();
				myCamera = camera;
				myTransform = transform;
				initialPosition = myTransform.position;
				gameStateManager = GameStateManager.instance;
				curLimits = new CameraLimits();
				tanFOV = Mathf.Tan(myCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
				
				// Example: a camera aspect of 1.25 gives a multiplier of about 1.333, raising minZ
				// from 240 to about 320 and moving minYatMinZ from -260 to about -195.
				aspectMultiplier = defaultAspect / camera.aspect;
				minZ *= aspectMultiplier;
				maxZ *= aspectMultiplier;
				minYatMinZ /= aspectMultiplier;
				maxYatMinZ /= aspectMultiplier;
				minYatMaxZ /= aspectMultiplier;
				maxYatMaxZ /= aspectMultiplier;
		}

		public void Start () {
				Restart(false);
		}
		
		public void Restart (bool inGame) {
				if (inGame) {
						myTransform.position = gamePosition;
				} else {
						myTransform.position = initialPosition;
				}
				// preShakePosition holds the unshaken position, so shake offsets can be removed
				// each frame.
				preShakePosition = myTransform.position;
				currentShakeFactor = shakeFactor;
				mainGamePosition = gamePosition;
				myTime = 0.0f;
				shake = false;
				shakeTime = 0.0f;
				// Starting the target at the current position keeps the follow still until a
				// setter changes the target.
				targetZoom = myTransform.position;
				Enable(true);
		}
			
		public void SetInterest (Vector3 interest) {
				targetZoom.x = interest.x;
				targetZoom.y = interest.y;
		}
	
		private void updateMinMax () {
				maxWorldPoint.z = myTransform.position.z;
				minWorldPoint.z = myTransform.position.z;
				
				Vector3 maxPointWorld = camera.ViewportToWorldPoint(maxWorldPoint);
				Vector3 minPointWorld = camera.ViewportToWorldPoint(minWorldPoint);
				
				Vector3 pos = myTransform.position;
				// z is only capped at maxZ; values below minZ are left as they are.
				pos.z = pos.z > maxZ ? maxZ : pos.z;
				myTransform.position = pos;

				// lerpValue places the depth between minZ and maxZ, and the Y limits are
				// interpolated between their minZ and maxZ values with it.
				lerpValue = MathS.InverseLerp(minZ, maxZ, myTransform.position.z);
				
				curLimits.minX = minPointWorld.x;
				curLimits.maxX = maxPointWorld.x;
				curLimits.minY = MathS.LerpUnclamped(minYatMinZ, minYatMaxZ, lerpValue);
				curLimits.maxY = MathS.LerpUnclamped(maxYatMinZ, maxYatMaxZ, lerpValue);
		}
		
		public void MyLateUpdate () {
				gameState = gameStateManager.currentGameState;
				if (gameState == GameStateManager.GAME_STATE.DEATH || gameState == GameStateManager.GAME_STATE.FADE) return;

				updateMinMax();
				
				// While a snap-zoom is active it replaces the normal follow entirely.
				if (_isSnapZoom)
				{
						HandleSnapZoom();
				}
				else if (myTime * currentZoomSpeed <= 1.0f) {
						currentZoomSpeed += zoomSpeed;
						if (gameState == GameStateManager.GAME_STATE.GAME) {
								// In GAME the target is clamped to the limits, z to the range
								// currentMinZoom to maxZ, and approached with factors of 3 (x, y)
								// and 2 (z) times smoothed delta.
								float targetX = Mathf.Clamp(targetZoom.x, curLimits.minX, curLimits.maxX);
								float targetY = Mathf.Clamp(targetZoom.y, curLimits.minY, curLimits.maxY);
								float targetZ = Mathf.Clamp(targetZoom.z, currentMinZoom, maxZ);
								Vector3 currentPos = myTransform.position;
								currentPos.x = MathS.LerpUnclamped(currentPos.x, targetX, Time.smoothDeltaTime * 3.0f);
								currentPos.y = MathS.LerpUnclamped(currentPos.y, targetY, Time.smoothDeltaTime * 3.0f);
								currentPos.z = MathS.LerpUnclamped(currentPos.z, targetZ, Time.smoothDeltaTime * 2.0f);
								myTransform.position = currentPos;
						} else {
							if (gameState != GameStateManager.GAME_STATE.FADE) {
								Vector3 currentPos = myTransform.position;
								// Outside GAME the blend factor is myTime * currentZoomSpeed
								// itself, which grows every frame, and the target is not clamped.
								currentPos.x = MathS.LerpUnclamped(currentPos.x, targetZoom.x, myTime * currentZoomSpeed);
								currentPos.y = MathS.LerpUnclamped(currentPos.y, targetZoom.y, myTime * currentZoomSpeed);
								currentPos.z = MathS.LerpUnclamped(currentPos.z, targetZoom.z, myTime * currentZoomSpeed);
								myTransform.position = currentPos;
							}
						}
						myTime += Time.smoothDeltaTime;
				}
				if (shake) {
						// Each shake frame restores the unshaken position, then adds a random XY
						// offset shrinking by shakeTime * shakeFalloff; it ends after 1 /
						// shakeFalloff seconds, so a falloff of 2 gives 0.5 s.
						myTransform.position = preShakePosition;
						shakeDelta = MathS.Vector3Lerp(Random.insideUnitSphere * currentShakeFactor, Vector3.zero, shakeTime * shakeFalloff);
						shakeTime += Time.smoothDeltaTime;
						if (shakeTime * shakeFalloff > 1.0f) {
								shake = false;
						} else {
								Vector3 pos = myTransform.position;
								pos.x += shakeDelta.x;
								pos.y += shakeDelta.y;
								// The z of the sample is dropped, and preShakePosition keeps x and
								// y without the offset for the next frame.
								preShakePosition.x = pos.x - shakeDelta.x;
								preShakePosition.y = pos.y - shakeDelta.y;
								myTransform.position = pos;
						}
				} else {
						// Without shake the stored position tracks the camera, so a later shake
						// starts from the current spot.
						preShakePosition = myTransform.position;
				}
		}
		
		public Camera GetCamera () {
				return myCamera;
		}

		public Vector3 GetPosition () {
				return myTransform.position;
		}
		
		public void Enable (bool val) {
				enabled = val;
				myCamera.enabled = val;
				if (screenFlash != null) screenFlash.enabled = val;	
		}

		public void GoToMain () {
				targetZoom = mainGamePosition;
				myTransform.position = mainGamePosition;
		}

		public void ShakeCamera () {
				// A shake already running is not restarted by further calls.
				if (shake == false) {
						shake = true;
						currentShakeFactor = shakeFactor;
						shakeTime = 0.0f;
				}
		}
		
		public void SetMinZoomZ (float val) {
				// Scaled by the same aspect multiplier as minZ and maxZ.
				currentMinZoom = val * aspectMultiplier;
		}
		
		public void SetBottomYPos (float val) {
				bottomYPos = val;
		}
		public bool IsShaking () {
				return shake;
		}

		/// <summary>
		/// Frames from bottomYPos up to the target height. Example: bottomYPos 0 and target y 200
		/// give y 100 and z 100 / tanFOV, and xOffsetScale 0.5 centres x on the target. The current
		/// view width comes from the last updateMinMax.
		/// </summary>
		public void SetTarget (Vector3 targetPos, float xOffsetScale, int yOffsetPixels = 0) {
				shake = false;
				myTime = 0.0f;
				float camWidthWorld = curLimits.maxX - curLimits.minX;
				float velPosY = Mathf.Abs(targetPos.y - bottomYPos);
				float viewHeight = velPosY * 0.5f;
				targetZoom.x = targetPos.x + (camWidthWorld * xOffsetScale) - (camWidthWorld * 0.5f);
				targetZoom.y = bottomYPos + viewHeight;
				targetZoom.z = viewHeight / tanFOV;
		}
	
		public void SetTargetX (float val) {
				shake = false;
				myTime = 0.0f;
				// Each single-axis setter also restarts the follow window from zero speed and
				// cancels shake.
				currentZoomSpeed = 0.0f;
				targetZoom.x = val;
		}
	
		public void SetTargetY (float val) {
				shake = false;
				myTime = 0.0f;
				currentZoomSpeed = 0.0f;
				targetZoom.y = val;
		}
	
		public void SetTargetZ (float val) {
				shake = false;
				myTime = 0.0f;
				currentZoomSpeed = 0.0f;
				targetZoom.z = val;
		}
	
		public Vector3 GetTargetZoom() {
				return targetZoom;
		}
	
		public void SetFastZoom (float zoomInTime, float zoomHoldTime, Transform targetTransform, float zoomVal, bool lockYPos, Vector3 offset)
		{
				// targetTransform must be non-null, since its position is read below; with
				// lockYPos, y stays at its height at this call plus offset.
				_snapZoomTime = Time.time;
				_snapZoomEndTime = _snapZoomTime + zoomInTime;
				_snapZoomT = 0f;
				
				_snapZoomHoldEndTime = _snapZoomEndTime + zoomHoldTime;
				_snapZoomHoldT = 0f;
				_isSnapZoom = true;
				
				_snapZoomDistance = zoomVal;
				_snapZoomLockY = lockYPos;
				_snapZoomOffset = offset;
				_snapZoomTargetTransform = targetTransform;
				_snapZoomYVal = _snapZoomTargetTransform.position.y + _snapZoomOffset.y;
		}
	
		private void HandleSnapZoom()
		{
				// Progress through the zoom-in time is used each frame as the lerp factor from the
				// current position, so the approach speeds up towards the destination.
				_snapZoomT = MathS.InverseLerp(_snapZoomTime, _snapZoomEndTime, Time.time);
				
				// Set up target destination
				var targetDestination = _snapZoomTargetTransform.position + _snapZoomOffset;
				targetDestination.y = _snapZoomLockY ? _snapZoomYVal : targetDestination.y;
				targetDestination.z = _snapZoomDistance;

				transform.position = MathS.Vector3Lerp(transform.position, targetDestination, _snapZoomT);
			
				// After the zoom-in, the camera keeps tracking the target until the hold time is
				// used up; then the snap ends and currentZoomSpeed resets.
				if (_snapZoomT >= 1f)
				{
						_snapZoomHoldT = MathS.InverseLerp(_snapZoomEndTime, _snapZoomHoldEndTime, Time.time);
						if (_snapZoomHoldT >= 1f)
						{
							_isSnapZoom = false;
							currentZoomSpeed = 0f;
						}
				}
		}
}
