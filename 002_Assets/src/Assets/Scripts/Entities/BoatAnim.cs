/*
 * Tilts the boat's parent transform every frame so it follows the wave slope under it, mixed with
 * player tilt from the low-pass accelerometer on Android and iPhone, or from a keyboard-driven
 * value elsewhere. MyUpdate reads the game state, does nothing in DEATH, samples the wave normal
 * at the boat's x and passes it to RotateBoat. RotateBoat builds a target z rotation and slerps
 * the parent towards it. KeyboardRotatePositive and KeyboardRotateNegative add to a shared
 * keyboardRotationZ that RotateBoat eases back towards zero on each call, so keyboard tilt lasts
 * only while they keep being called.
 */
using UnityEngine;

public class BoatAnim : MonoBehaviour {

		public BoatMainGameVars mainGameVars;

		private Quaternion zeroRotation;
	
		private Transform myTransform;
		private GameStateManager gameStateManager;
		private Boat boat;
		private Guy guy;
		private InputManager inputManager;
		private Water water;
		private Transform boatBackTransform;
		private Transform boatFrontTransform;
		private Transform boatHitPointLeft;
		private Transform boatHitPointRight;
	
		private Quaternion autoTargetRotation;
	
		private GameStateManager.GAME_STATE gameState;
	
		private float keyboardRotationZ = 0.0f;

		private Vector3 rotationCross;
		private float rotationRads;
		private float blurAdjust;
		private Quaternion rotationTarget;
		private Vector3 boatNormal;
	
		public void Awake () {
				// The parent is the transform that rotates and whose position is read everywhere
				// below, while the marker children are looked up under this object.
				myTransform = transform.parent;
				boatBackTransform = transform.Find("BoatBack").transform;
				boatFrontTransform = transform.Find("BoatFront").transform;
				boatHitPointLeft = transform.Find("BoatHitPointLeft").transform;
				boatHitPointRight = transform.Find("BoatHitPointRight").transform;
				// Only the parent's w component is kept, with x, y and z zeroed; this seeds
				// autoTargetRotation until the first RotateBoat.
				zeroRotation = new Quaternion(0.0f, 0.0f, 0.0f, myTransform.rotation.w);
				autoTargetRotation = zeroRotation;
				keyboardRotationZ = 0.0f;
				boat = GameObject.Find("Boat").GetComponent<Boat>();
				gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
				guy = GameObject.Find("Guy").GetComponent<Guy>();
				inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
				water = GameObject.Find("Water").GetComponent<Water>();
		}
	
		public void Start () {
				this.Restart();
		}
		
		public void Restart () {
				myTransform.eulerAngles = Vector3.zero;
		}
	
		public void MyUpdate (ref UpdateData updateData) {
				gameState = gameStateManager.currentGameState;
				// gameState is cached here because RotateBoat reads it later to decide whether to
				// clamp the tilt.
				if (gameState == GameStateManager.GAME_STATE.DEATH) return;
		
				boatNormal = water.GetWaveNormal(myTransform.position.x);
				RotateBoat(boatNormal, updateData.boatIsFacingScreenRight);
		}
	
		public Vector3 GetBoatFrontPosition () {
				return boatFrontTransform.position;
		}
	
		public Vector3 GetBoatBackPosition () {
				return boatBackTransform.position;
		}

		public Vector3 GetHitPointLeft () {
				return boatHitPointLeft.position;
		}
	
		public Vector3 GetHitPointRight () {
				return boatHitPointRight.position;
		}
	
		public Vector3 GetPosition () {
				return myTransform.position;
		}
	
		/// <summary>
		/// Shortest absolute gap in degrees between the last auto target and the current z tilt;
		/// for example, a target of 350 and a current value of 10 give 20, not 340.
		/// </summary>
		public float GetRotationDelta () {
				return Mathf.Abs(Mathf.DeltaAngle(autoTargetRotation.eulerAngles.z, myTransform.rotation.eulerAngles.z));
		}
	
		public void KeyboardRotatePositive () {
				// The sign flips with facing, because the keyboard path uses keyboardRotationZ
				// without the facing multiplier s; KeyboardRotateNegative mirrors this.
				if (boat.IsBoatFacingScreenRight()) {
						keyboardRotationZ += mainGameVars.keyboardRotationRate;
				} else {
						keyboardRotationZ -= mainGameVars.keyboardRotationRate;
				}
		}
	
		public void KeyboardRotateNegative () {
				if (boat.IsBoatFacingScreenRight()) {
						keyboardRotationZ -= mainGameVars.keyboardRotationRate;
				} else {
						keyboardRotationZ += mainGameVars.keyboardRotationRate;
				}
		}
	
		public void RotateBoat (Vector3 waveNormal, bool facingRight) {
				// Crossing the forward axis with the wave normal gives a vector lying along the
				// slope, and LookRotation of it becomes the automatic target.
				rotationCross = Vector3.Cross(myTransform.forward, waveNormal);
				autoTargetRotation = Quaternion.LookRotation(rotationCross.normalized);
				// Only the quaternion's z component survives, clamped to plus or minus
				// maxAutoRotate, so the auto tilt is purely about z.
				autoTargetRotation.x = autoTargetRotation.y = 0.0f;
				autoTargetRotation.z = Mathf.Clamp(autoTargetRotation.z, -mainGameVars.maxAutoRotate, mainGameVars.maxAutoRotate);
	
				rotationRads = 0.0f;
				float s = (facingRight) ? 1.0f : -1.0f;
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
						float sign = 1.0f;
						if (Screen.orientation == ScreenOrientation.LandscapeLeft) sign = -1.0f;
						Vector3 accel = inputManager.LowPassFilterAccelerometer();
						// Example: accel.y 0.5, sensitivity 90, facing right, not LandscapeLeft
						// gives 0.5 * 90 * 0.01745, about 0.785, well inside the plus or minus 1.6
						// clamp.
						rotationRads = s * Mathf.Clamp((sign * accel.y) * mainGameVars.rotationSensitivity * Mathf.Deg2Rad, -1.6f, 1.6f);
						// Wave-following is added only within hangTimeHeight of the water, and on
						// mobile only when the player's own tilt is at least 0.1 in size.
						if (myTransform.position.y - boat.GetWaterLevel() < mainGameVars.hangTimeHeight && Mathf.Abs(rotationRads) >= 0.1f) rotationRads += autoTargetRotation.z;
				} else {
						rotationRads = keyboardRotationZ;
						if (myTransform.position.y - boat.GetWaterLevel() < mainGameVars.hangTimeHeight) rotationRads += autoTargetRotation.z;
						keyboardRotationZ = MathS.Lerp(keyboardRotationZ, 0.0f, Time.smoothDeltaTime * 10.0f);
				}
		
				// While rowing blur is on and the guy is alive, a 0.2 offset is subtracted,
				// mirrored by facing.
				blurAdjust = (boat.IsRowingBlur() && !guy.IsDead()) ? -0.2f : 0.0f;
				blurAdjust *= s;
	
		
				// Outside GAME the combined tilt is limited to plus or minus 1, before the blur
				// offset is added.
				if (gameState != GameStateManager.GAME_STATE.GAME) rotationRads = Mathf.Clamp(rotationRads, -1.0f, 1.0f);
	
				// rotationRads plus blurAdjust is written straight into the z component with the
				// current w, then approached with factor smoothDeltaTime times
				// driftRotationDamping.
				rotationTarget = new Quaternion(0.0f, 0.0f, rotationRads + blurAdjust, myTransform.rotation.w);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotationTarget, Time.smoothDeltaTime * mainGameVars.driftRotationDamping);
		}
}
