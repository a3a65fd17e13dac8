/*
 * Runs a charged beam special attack. StartSuper spends one ammo and starts the charge animation,
 * ring particles, camera zoom and charge sound, then slows time after a delay. PlayChargeAnim
 * fades the background in and starts the charge particles. PlaySuperAnim fires the beam, and
 * EndSuper turns it off and fades the background back. The component's own enabled flag marks
 * "beam is firing": SetLaserEnabled sets it, and LoopLaserSfx reads it to move the looping sound
 * through its charge, fire and cool-down phases.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Laser. Doesn't supoort multiple lasers.
/// </summary>
public class Laser : SuperBase 
{	
	//
	// Inspector Variables
	//
	[SerializeField]
	float _minSize = 0;
	[SerializeField]
	float _minXPos = 0;
	[SerializeField]
	float _minDuration = 0;
	[SerializeField]
	float _maxSize = 0;
	[SerializeField]
	float _maxXPos = 0;
	[SerializeField]
	float _maxDuration = 0;
	[SerializeField]
	bool testLaser = false;
	[SerializeField]
	float laserHeightTest = 200;
	
	//
	// Private member vars
	//
	CapsuleCollider _collider;
	LineRenderer _lineRenderer;
	UISprite _laserSprite;
	Transform _laserParticleTransform;
	ParticleSystem _laserParticleSystem;
	float _laserHeight = 0;
	SparkManager _sparkManager;
	
	Transform _superParticleRingTransform;
	Transform _chargeParticleTransform;
	ParticleSystem _chargeParticleSystem;
	Animation _chargeAnim;
	AnimationState _chargeAnimState;
	Animation _shootAnim;
	
	CameraLogic _cameraControl;
	SfxManager _sfxManager;
	Backgrounds _background;
	float _baseSize, _baseRadius;
	
	//
	// MonoBehaviour Messages
	//
	public override void Awake()
	{
		_collider = GetComponentInChildren<CapsuleCollider>();
		_lineRenderer = GetComponentInChildren<LineRenderer>();
		_laserSprite = GetComponentInChildren<UISprite>();
		_laserParticleTransform = transform.FindChild("Laser_Beam_Particle");
		_laserParticleSystem = _laserParticleTransform.GetComponent<ParticleSystem>();
		_chargeParticleTransform = GameObject.Find("Boat/BoatAnim/ChargeAnim").transform;
		_chargeAnim = _chargeParticleTransform.GetComponent<Animation>();
		_chargeAnimState = _chargeAnim["LaserChargeAnim"];
		_chargeParticleSystem = _chargeParticleTransform.GetComponentInChildren<ParticleSystem>();
		_shootAnim = GetComponent<Animation>();
		_chargeParticleSystem.enableEmission = false;
		_chargeParticleSystem.Stop();
		_sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
		_cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		_sfxManager = SfxManager.instance;
		_background = GameObject.Find("Backgrounds").GetComponent<Backgrounds>();
		_superParticleRingTransform = GameObject.Find("Boat/BoatAnim/collider_boat").transform;
		// The collider radius scales from the size at the minimum setting, so the inspector radius
		// is the radius at _minSize.
		_baseSize = _minSize;
		_baseRadius = _collider.radius;
		_gameData = SaveLoadManager.instance.gameData;
	}
	
	public override void Reset()
	{
		base.Reset();
		// Upgrade levels 1 to 7 map onto 0..1 by InverseLerp, so level 4 gives a size halfway
		// between _minSize and _maxSize. The duration below is mapped the same way.
		SetLaserHeight(MathS.Lerp(_minSize, _maxSize, MathS.InverseLerp(1,7,_gameData.laserSize)));
		_superDuration = MathS.Lerp(_minDuration, _maxDuration, MathS.InverseLerp(1,7,_gameData.laserDuration));
		SetLaserEnabled(false);
		SetDirection(1);
	}

	//
	// SuperBase interface
	//
	public override void StartSuper()
	{
		StartCoroutine(StartSuperHelper());
	}
	
	public System.Collections.IEnumerator StartSuperHelper()
	{
		// A second call while the super is active leaves at once, before any ammo is spent.
		if (_superActive) {
			yield break;
		}
		_superActive = true;
		_ammoCount--;
		_ammoUsed++;
		StartCoroutine(LoopLaserSfx());
		_chargeAnimState.enabled = true;
		_chargeAnim.Play();
		_sparkManager.PlaySuperRingParticle(_superParticleRingTransform.position);
		_cameraControl.SetFastZoom(_timeRampDelay, _timeRampDuration, _superParticleRingTransform, _chargeZoom, false, Vector3.zero);
		_sfxManager.PlayLaserCharge();
		// Time is scaled only after _timeRampDelay, which is the same delay handed to the camera
		// zoom above.
		yield return new WaitForSeconds(_timeRampDelay);
		TimeScaling.SetTimeScale(_timeRampScale, _timeRampDuration);
	}
	
	public override void PlayChargeAnim()
	{
		StartCoroutine(_background.FadeBackground(1, _superFadeInSpeed));
		_chargeParticleSystem.enableEmission = true;
		_chargeParticleSystem.Play();
	}
	
	public override void PlaySuperAnim()
	{
		_sfxManager.PlayLaserFire();
		_shootAnim.Play();
		_chargeParticleSystem.enableEmission = false;
		_chargeParticleSystem.Stop();
		SetLaserEnabled(true);
	}

	public override void EndSuper()
	{
		_sfxManager.PlayLaserCooldown();
		SetLaserEnabled(false);
		StartCoroutine(_background.FadeBackground(0, _superFadeOutSpeed));
		_superActive = false;
	}
	
	//
	// Public functions
	//
	public void SetChargeAnimNormalizedTime(float val)
	{
		_chargeAnimState.normalizedTime = val;
	}
		
	//
	// MonoBehaviour Messages
	//

	public void LateUpdate()
	{
		// LateUpdate runs only while the component is enabled, that is while the beam fires, so
		// the test height is applied only during firing.
		if (testLaser && laserHeightTest != _laserHeight) {
			SetLaserHeight(laserHeightTest);
		}
	}
	
	//
	// Private member functions
	//
	public void SetDirection(int val)
	{
		Vector3 pRot = _laserParticleSystem.transform.localEulerAngles;
		Vector3 cScale = _chargeAnim.transform.localScale;
		
		// Zero and negative values both face left: the particles turn to yaw 270 and the charge
		// animation is mirrored by a negative x scale.
		if (val>0) {
			pRot.y = 90;
			cScale.x = 1;
		}
		else {
			pRot.y = 270;
			cScale.x = -1;
		}
		_laserParticleSystem.transform.localEulerAngles = pRot;
		_chargeAnim.transform.localScale = cScale;
	}
	
	private void SetLaserHeight(float val)
	{
		_laserHeight = val;
		
		// Particle size and x offset use the clamped value, while the collider and _laserHeight
		// use the raw value. With a size range of 100..300 and x from 0 to 10, a size of 200 gives
		// x = 5.
		float nVal = Mathf.Clamp(val, _minSize, _maxSize);
		_laserParticleSystem.startSize = nVal;
		
		Vector3 lPos = _laserParticleTransform.localPosition;
		lPos.x = MathS.Lerp(_minXPos, _maxXPos, MathS.InverseLerp(_minSize, _maxSize, nVal));
		_laserParticleTransform.localPosition = lPos;
		
		// For example, with _baseSize 100, a base radius of 0.5 and val 200, the radius becomes
		// 1.0.
		_collider.radius = (val / _baseSize) * _baseRadius;
	}
	
	private void SetLaserEnabled(bool val)
	{
		// Calls with an unchanged value do nothing. The line renderer and sprite are switched off
		// whichever way this goes.
		if (enabled != val)
		{
			_collider.enabled = val;
			_lineRenderer.enabled = false;
			_laserSprite.enabled = false;
			_laserParticleSystem.enableEmission = val;
			this.enabled = val;
		}
	}
	
	IEnumerator LoopLaserSfx()
	{
		float pitch = 1.0f;
		float volume = 0.3f;
		_sfxManager.PlayLaserLoop(volume, pitch);
		// The first frame plays at pitch 1. While the component is disabled during the charge,
		// pitch then rises by smoothDeltaTime × laserDuration each frame, which is about +0.1 per
		// frame at level 3 and 30 fps.
		yield return null;
		while (enabled == false)
		{
			pitch += Time.smoothDeltaTime * _gameData.laserDuration;
			_sfxManager.PlayLaserLoop(volume, pitch);
			yield return null;
		}
		
		// While firing, the sound plays at full volume and a pitch equal to the size level, with a
		// floor of 1.
		pitch = Mathf.Max(1, _gameData.laserSize);
		volume = 1.0f;
		while (enabled == true)
		{
			_sfxManager.PlayLaserLoop(volume, pitch);
			yield return null;
		}

		// After firing, pitch falls at a rate set by the size level until it reaches zero, and
		// then the loop sound is stopped.
		while (enabled == false && pitch > 0)
		{
			pitch -= Time.smoothDeltaTime * _gameData.laserSize;
			_sfxManager.PlayLaserLoop(volume, pitch);
			yield return null;
		}
		_sfxManager.StopLaserLoop();
	}
}
