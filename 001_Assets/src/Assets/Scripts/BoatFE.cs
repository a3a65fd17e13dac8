/*
 * Keeps a rigidbody floating on an animated water surface and pinned horizontally in place. Each
 * frame MyUpdate samples the wave height under the body to move the floating level and decides
 * whether the body counts as on the water. MyFixedUpdate then pushes it upward while it sits below
 * that level and is not rising. MyLateUpdate resets x and clears velocity. The My* methods are
 * called by an outside update loop, and a snore sound starts some time after EnableSnoring.
 */
using UnityEngine;

public class BoatFE : MonoBehaviour 
{
	private Rigidbody myRigidbody;
	private Transform myTransform;
	
	[SerializeField]
	private float floaterWaterLevel 	= 20;
	[SerializeField]
	private float waterLine 			= 23;
	[SerializeField]
	private float bounceDamp 			= 2;
	
	private float inverseFloatHeight 	= 20;
	
	private SfxManager sfxManager;
	private bool snoreEnabled;
	private float snoreEnableTime;
	private float snoreDelay;
	
	private WaterFE water;
	
	private Vector3 initialPosition;
	
	private float waterPositionY;
	private float hangTimeHeight;
	private bool _isOnWater;
	
	public bool isOnWater
	{
		get{ return _isOnWater; }
	}

	
	public void Awake()
	{
		myRigidbody = rigidbody;
		myTransform = transform;
		
		sfxManager = GameObject.Find("SfxManager").GetComponent<SfxManager>();
		
		var localPosition = myTransform.localPosition;
		// Places the object at the depth the helper gives for its layer so it sorts correctly
		// against other sprites.
		localPosition.z = NGUIDepthHelper.GetZOffset( NGUIDepthHelper.Object_Depth.Depth_Johnny );
		myTransform.localPosition = localPosition;
		
		initialPosition = myTransform.position;
		
		water = GameObject.Find("Water").GetComponent<WaterFE>();
		
		snoreEnabled = false;
	}
	
	
	public void Start()
	{
		waterPositionY = water.GetPosition().y;
	
		myRigidbody.useGravity = true;
		
		var spriteAnim = GetComponentInChildren<CharSpriteAnimation>();
		// Sprites with alpha get the first shader and all others get the GLES2 variant.
		spriteAnim.materialShader = spriteAnim.hasAlpha ? "Waves/Sprites Geometry Player" : "Waves/GLES2/Sprites Geometry Player - GLES2";
	
	}
	
	public void MyFixedUpdate()
	{
		if(_isOnWater)
		{
			if(myTransform.position.y < floaterWaterLevel)
			{
				if(myRigidbody.velocity.y <= 0)
				{
					// Below the level the difference is negative, so the factor grows with depth:
					// level 20, y 19.9 and inverseFloatHeight 20 give 1 + 0.1 * 20 = 3.
					float floatPercent = 1-(myTransform.position.y-floaterWaterLevel) * inverseFloatHeight;
					// A falling velocity raises the lift: factor 3, vy -1 and bounceDamp 2 give 5
					// times gravity upward, which damps the bounce.
					myRigidbody.AddForce(-Physics.gravity * (floatPercent - myRigidbody.velocity.y * bounceDamp ) );
				}
			}
		}
	}
	
	public void MyUpdate()
	{
		// This compares against the floating level from the previous frame, because the level is
		// only updated on the next line.
		_isOnWater = (myTransform.position.y - floaterWaterLevel) < hangTimeHeight;
		floaterWaterLevel = water.GetWaveY(myTransform.position.x) + waterPositionY - waterLine;
		
		if(snoreEnabled && (snoreEnableTime + snoreDelay) < Time.time && !sfxManager.IsPlayingGuySfx())
		{
			// The argument grows by 0.01 for each second since snoring was enabled, capped at 1,
			// so after 50 s it is 0.5.
			sfxManager.PlaySfxGuySnore( Mathf.Min( (Time.time - snoreEnableTime) * 0.01f, 1 ) );
		}
	}
	
	public void MyLateUpdate()
	{
		//lock the boat to the middle of the screen
		var position = myTransform.position;
		position.x = initialPosition.x;
		myTransform.position = position;
		
		//remove any sliding from the boat
		myRigidbody.velocity = Vector3.zero;
	}
	
	public void LateUpdate()
	{
		//lock the guy to the middle of the screen
		var position = myRigidbody.transform.position;
		// Unity calls this itself, apart from MyLateUpdate, and sets x to 0 rather than the
		// starting x.
		position.x = 0;
		myRigidbody.transform.position = position;
	}
	
	public void EnableSnoring()
	{
		snoreEnabled = true;
		snoreEnableTime = Time.time;
	}
}
