/*
 * Runs the front-end frame loop from one place. Unity calls this manager's FixedUpdate, Update and
 * LateUpdate, and it forwards to the My* methods of the boat, water, audio, score and Facebook
 * managers in a fixed order. Start looks up every object and only then sets the initialized flag,
 * so fixed and regular updates do nothing before it runs. UpdateData gathers per-frame values, of
 * which only two are written here.
 */
using UnityEngine;

public class UpdateData
{
	public Vector3 boatAnimPosition;
	public bool boatIsAboutToLand;
	public bool boatIsFacingScreenRight;
	public bool boatIsInFreeFall;
	public bool boatIsOnWater;
	public bool boatIsRowingBlur;
	public bool boatIsSharkChase;
	public float boatSpeedFactor;
	public float boatSpeed;
	public float boatFloodLevel;
	public float deltaTime;
	public float guyBackPosition;
	public float guyBottomPosition;
	public float guyCenterPositionX;
	public float guyFrontPosition;
	public bool guyIsCelebrateAnim;
	public bool guyIsDead;
	public bool guyIsHeartAnim;
	public bool guyIsInvincible;
	public bool guyIsPaddleWhackBangFrame;
	public bool guyIsStickyAnim;
	public bool guyIsWhackHighAnim;
	public bool guyNeedsHoldInPlace;
	public Vector3 guyPosition;
	public float guyWhackLowerYPosition;
	public float guyWhackUpperYPosition;
	public bool superActive;
	public float superFadeT;
	public float waveSpeed;
	public float waveScale;
}

public class FEUpdateManager : MonoBehaviour 
{
	private bool _isInitialized;
	public bool isInitialized{ get{ return _isInitialized; } }
	
	private int frame;
	private float myNextTime;
	
	private UpdateData updateData;
	
	private Camera cameraCamera;
	private BoatFE boat;
	private BoatAnimFE boatAnim;
	
	//UTILITY MANAGERS
	private FacebookFE facebook;
	private HighScores highScores;
	private Music music;
	private SfxManager sfxManager;
	
	private WaterFE water;
	
	
	public void Awake()
	{
		frame = 0;
		updateData = new UpdateData();
		myNextTime = Time.time;
	}
	
	public void Start()
	{
		boat = GameObject.Find("Boat").GetComponent<BoatFE>();
		boatAnim = GameObject.Find("BoatAnim").GetComponent<BoatAnimFE>();
		
		facebook = FacebookFE.instance;
		highScores = HighScores.instance;
		water = GameObject.Find("Water").GetComponent<WaterFE>();
		
		
		music = Music.instance;
		sfxManager = SfxManager.instance;
		
		cameraCamera = GameObject.Find("Camera").GetComponent<Camera>();
	
		_isInitialized = true;
		
		frame = 0;
		myNextTime = Time.time;
		
		// The camera receives Restart with false, and a missing receiver causes no error.
		cameraCamera.SendMessage("Restart", false, SendMessageOptions.DontRequireReceiver);
	}
	
	public void FixedUpdate()
	{
		if(!_isInitialized){ return; }
		
		boat.MyFixedUpdate();
	}
	
	public void Update()
	{
		if(!_isInitialized){ return; }
		
		// These values are copied before the updates below, so they hold the state from before
		// this frame's boat update.
		updateData.boatAnimPosition = boatAnim.position;
		updateData.boatIsOnWater = boat.isOnWater;
		
		// Water updates first so that boat.MyUpdate reads this frame's wave height.
		water.MyUpdate();
		boatAnim.MyUpdate();
		boat.MyUpdate();
		
		music.MyUpdate();
		sfxManager.MyUpdate();
		
		highScores.MyUpdate();
		
		// Facebook is polled at most once per second of game time.
		if(Time.time > myNextTime)
		{
			myNextTime = Time.time + 1;
			facebook.MyUpdate();
		}
		
		frame ++;
	}
	
	public void LateUpdate()
	{
		// This has no initialized check, so the boat must already have been found before the first
		// LateUpdate.
		cameraCamera.SendMessage("MyLateUpdate", SendMessageOptions.DontRequireReceiver);
		
		boat.MyLateUpdate();
	}
}
