/*
 * Models one travelling sine wave whose height at an x position is scale times the sine of an
 * accumulated phase plus x times wavelengthFactor. RampTo records the current values as start and
 * the target values as end, and each MyUpdate call blends linearly toward the end over rampTime
 * while advancing the phase by wave speed plus a share of boat speed. Height queries return zero
 * in the TOWN game state. The pushback queries turn the height difference between two points
 * slopeDistance apart into a force. MyUpdate must run every frame for ramps and phase to advance.
 */
using UnityEngine;

public class AmbientWave : MonoBehaviour {
	// Constants.
	public static float SPEED_MULTIPLIER = 0.52f;
	public static float SLOPE_MULTIPLIER = 10;
	public static float WAVE_PUSH_FORCE = 500;

	// Members - found in prefab.
	public WaveValues waveValues;
	public float slopeDistance = 75.0f;
	
	private GameStateManager gameStateManager;
	private float myTime;
	private float totalTime;
	/// <summary>
	/// Phase accumulator read by GetWaveYNew, not a speed: it grows by speed times frame time in
	/// MyUpdate and is zeroed when a ramp ends nearly flat.
	/// </summary>
	private float currentSpeed;

	
	//members - ramping variables.
	private float rampTime;
	private float lerpTime;
	
	private float startWavelengthFactor;
	private float startScale;
	
	private float endWavelengthFactor;
	private float endScale;
	
	private float startSpeed;
	private float endSpeed;
	
	private float startPushback;
	private float endPushback;
	
	private float myDuration;
	
	private GameStateManager.GAME_STATE gameState;

	public void Awake ()
	{
		myTime = 0.0f;
		rampTime = 0.0f;
		lerpTime = 0.0f;
		myDuration = 0.0f;
		startWavelengthFactor = 0.0f;
		endWavelengthFactor = 0.0f;
		startScale = 0.0f;
		endScale = 0.0f;
		startSpeed = 0.0f;
		endSpeed = 0.0f;

		// Height queries read the game state through this reference, so a scene object with
		// exactly this name and a GameStateManager component must exist.
		gameStateManager = GameObject.Find ("GameStateManager").GetComponent<GameStateManager> ();
	}
	
	public void MyUpdate(ref UpdateData updateData)
	{
		// rampTime stays positive after a ramp finishes, so every later call keeps reapplying the
		// end values and overwrites anything set through SetWave in between.
		if (rampTime > 0.0f) {
			// Fraction of the ramp elapsed, e.g. lerpTime 0.5 over rampTime 2 gives 0.25, a
			// quarter of the way from start to end.
			myDuration = lerpTime / rampTime;
			if (myDuration < 1.0f) {
				waveValues.wavelengthFactor = MathS.LerpUnclamped(startWavelengthFactor, endWavelengthFactor, myDuration);
				waveValues.scale = MathS.LerpUnclamped(startScale, endScale, myDuration);
				waveValues.speed = MathS.LerpUnclamped(startSpeed, endSpeed, myDuration);
				waveValues.wavePushBackForce = MathS.LerpUnclamped(startPushback, endPushback, myDuration);
			}
			else {
				waveValues.wavelengthFactor = endWavelengthFactor;
				waveValues.scale = endScale;
				waveValues.speed = endSpeed;
				waveValues.wavePushBackForce = endPushback;
				
				// A ramp that ends at an almost flat wave is snapped to exactly zero and its phase
				// restarted, so Water's exact-zero reset checks can succeed.
				if (waveValues.wavelengthFactor <= 0.001f && waveValues.scale < 0.1f) {
					waveValues.wavelengthFactor = 0.0f;
					waveValues.scale = 0.0f;
					waveValues.speed = 0.0f;
					waveValues.wavePushBackForce = 0.0f;
					
					myTime = 0.0f;
					currentSpeed = 0.0f;
				}
			}
			
			// Advanced after the blend, so the first call after RampTo applies the start values
			// unchanged.
			lerpTime += Time.smoothDeltaTime;
		}

		// Boat speed contributes 0.52 of itself, e.g. speed 1 and boatSpeed 10 advance the phase
		// by 6.2 radians per second.
		currentSpeed += (waveValues.speed + updateData.boatSpeed * SPEED_MULTIPLIER) * Time.smoothDeltaTime;
	}
	
	public float GetWaveYNew(float posX)
	{
		float posY = 0.0f;

		gameState = gameStateManager.currentGameState;
		// In TOWN, or with zero scale, the height is 0 whatever the phase.
		if (gameState != GameStateManager.GAME_STATE.TOWN && waveValues.scale != 0.0f) {
			posY = waveValues.scale * Mathf.Sin (currentSpeed + (posX * waveValues.wavelengthFactor));
		}
		
		return posY;
	}
	
	public float GetWaveY(float posX)
	{
		float posY = 0.0f;

		gameState = gameStateManager.currentGameState;
		if (gameState != GameStateManager.GAME_STATE.TOWN && waveValues.scale != 0.0f) {
			// Unlike GetWaveYNew, this derives phase from game time since ResetMyTime and
			// subtracts the x term, so for positive speed its crests move the opposite way along
			// x.
			float elapsedTime = Time.time - myTime;
			posY = waveValues.scale * Mathf.Sin ((waveValues.speed * elapsedTime) - (posX * waveValues.wavelengthFactor));
		}

		return posY;
	}
	
	//direction -1 looking forward toward the crest, 1 looking backwards away from the crest
	public float GetPushbackForce(float posX, int direction)
	{
		// The two points are ordered so that posX ends up slopeDistance greater than newPosX: for
		// direction 1 the second sample lies ahead, for any other value behind. Slope is the
		// height at newPosX minus the height at posX, over slopeDistance, times 10. E.g. heights 4
		// and 1 with slopeDistance 75 give 0.4, and with speed 0.2 the force is (−0.2 + 0.4) × 500
		// = 100.
		float wavePushBackForce = 0.0f;

		//modify the slope distance here to determine how curvy the wave is.
		//a smaller slope distance could slow down the boat much more.
		float newPosX = posX - slopeDistance;
		float wavePosY = 0.0f;
		float newWavePosY = 0.0f;
		float slope = 0.0f;
		
		//flip the slope consideration based on the direction of the boat
		if (direction > 0){
			newPosX = posX; 
			posX = newPosX + slopeDistance;
		}
		
		// A zero or negative wavelengthFactor yields no force even when scale is nonzero.
		if (waveValues.wavelengthFactor > 0.0f) {
			wavePosY = GetWaveYNew (posX);
			newWavePosY = GetWaveYNew (newPosX);
			// The divisor always equals slopeDistance, so slopeDistance must be nonzero.
			slope = (newWavePosY - wavePosY) / (posX - newPosX) * SLOPE_MULTIPLIER;
			wavePushBackForce = (-waveValues.speed + slope) * WAVE_PUSH_FORCE;
		}
		
		return wavePushBackForce;
	}
	
	//direction -1 looking forward toward the crest, 1 looking backwards away from the crest
	public void FillWaveYAndPushback(float posX, int direction, out float pushBackForceResult, out float wavePosY)
	{
		// Samples and computes force as GetPushbackForce does, but wavePosY is the height at the
		// upper sample point, which for direction 1 is slopeDistance ahead of the given posX. Both
		// outputs stay 0 when wavelengthFactor is not positive.
		pushBackForceResult = 0.0f;
		
		//modify the slope distance here to determine how curvy the wave is.
		//a smaller slope distance could slow down the boat much more.
		float newPosX = posX - slopeDistance;
		wavePosY = 0.0f;
		float newWavePosY = 0.0f;
		float slope = 0.0f;
		
		//flip the slope consideration based on the direction of the boat
		if (direction > 0){
			newPosX = posX; 
			posX = newPosX + slopeDistance;
		}
		
		if (waveValues.wavelengthFactor > 0.0f) {
			wavePosY = GetWaveYNew (posX);
			newWavePosY = GetWaveYNew (newPosX);
			slope = (newWavePosY - wavePosY) / (posX - newPosX) * SLOPE_MULTIPLIER;
			pushBackForceResult = (-waveValues.speed + slope) * WAVE_PUSH_FORCE;
		}		
	}


	public void SetWave(float speed, float wavelengthFactor, float minPerceivedSpeed, float scale, int shape, float pushBackForce)
	{
		waveValues.speed = speed;
		waveValues.minPerceivedSpeed = minPerceivedSpeed;
		waveValues.wavelengthFactor = wavelengthFactor;
		waveValues.scale = scale;
		waveValues.wavePushBackForce = pushBackForce;
	}
	
	public void ResetMyTime()
	{
		// Sets the time origin used only by GetWaveY.
		myTime = Time.time;
	}

	
	/// <summary>
	/// Each ramp starts from the values currently applied, so a ramp begun mid-ramp continues from
	/// the partial blend. minPerceivedSpeed changes at once and is not ramped.
	/// </summary>
	public void RampTo(float wavelengthFactor, float scale, float speed, float minPerceivedSpeed, float rampTime, float pushBackForce)
	{
		startWavelengthFactor = waveValues.wavelengthFactor;
		startScale = waveValues.scale;
		
		endWavelengthFactor = wavelengthFactor;
		endScale = scale;
		
		startSpeed = waveValues.speed;
		endSpeed = speed;

		startPushback = waveValues.wavePushBackForce;
		endPushback = pushBackForce;
		
		waveValues.minPerceivedSpeed = minPerceivedSpeed;
		
		this.rampTime = rampTime;
		lerpTime = 0.0f;
		
		// A zero or negative ramp time applies the end values at once, and MyUpdate then skips
		// blending because rampTime is not positive.
		if (rampTime <= 0.0f) {
			waveValues.wavelengthFactor = endWavelengthFactor;
			waveValues.scale = endScale;
			waveValues.speed = endSpeed;
			waveValues.wavePushBackForce = endPushback;
		}
	}

	public void LateUpdate()
	{
		
	}
	
	public float GetWaveScale()
	{
		return waveValues.scale;
	}
}
