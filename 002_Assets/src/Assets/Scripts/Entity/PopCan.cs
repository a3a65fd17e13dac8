/*
 * Runs one pooled coin pickup that floats on the wave surface and is collected on contact. The
 * three-argument Send spawns it floating at the right screen edge. The five-argument Send throws
 * it from an origin with a velocity, and HandleCustomSpawn moves it until it lands. While floating
 * it drifts with the scroll plus driftRate at a height set by myWaterLine and waterlineOffset.
 * Touching the guy or boat credits coins (doubled when the saved doubleCoins flag is on), then the
 * coin rises and fades until Reset after 3 s. Reset also runs after 3 s off camera.
 */
using UnityEngine;

[System.Serializable]
public class CoinYRange
{
	public float min;    
	public float max;

}

public class PopCan : EntityBase
{
	private CoinVO popCanVO;

	private CharSpriteAnimation animFloatHeart;
	private CharSpriteAnimation currentAnim;

	private CharSpriteAnimation[] animList;
	
	private Boat boat;
	private CameraLogic cameraControl;
	private GameManager gameManager;
	private SfxManager sfxManager;
	private Water water;
	private SparkManager sparkManager;
	private Guy guy;

	private Camera cameraCamera;
	private float cameraPixelWidth;
	private float floatLevel;
	
	private bool isMoving = false;
	private bool isFloatingCoin = false;
	private bool isActive = false;
	private float myTime = 0.0f;
	private bool isDelayed = false;
	/// <summary>
	/// An absolute Time.time value, not a duration; a thrown coin cannot land before it.
	/// </summary>
	private float collectionStartDelay = 0.0f;
	
	private Vector3 spawnVelocity;

	/// <summary>
	/// Minimum flight time in seconds for a thrown coin.
	/// </summary>
	private float collectionDelay = 0.75f;
	private bool moveUp = false;
	private bool moveDown = false;

	private Color myColor = Color.white;

	private float myWaterLine = 0;
	private float myPositionLeft;
	private float myPositionRight;
	private float myPositionTop;
	private float myPositionBottom;
	private float timeInvisible = 0;
	private int coinMultiple = 1;
	private float coinSizeMultiple = 1;

	private Vector3 startPoint;
	private float collectYPos = 0;
	private float collectYOffset = 0;
	/// <summary>
	/// Height above the wave surface at which the coin floats. For thrown coins it is recomputed on
	/// landing to the height at which the coin came down.
	/// </summary>
	private float waterlineOffset = 0;
	public static float coinDoubleSizeMult = 1.5f;

	public void Awake()
	{
		myTransform = transform;
		animTransform = myTransform.FindChild("CoinAnims");
		animFloatHeart = animTransform.FindChild("coin_heart").GetComponent<CharSpriteAnimation>();
		animList = animTransform.GetComponentsInChildren<CharSpriteAnimation>();
		
		myColor = Color.white;
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		water = GameObject.Find("Water").GetComponent<Water>();
		sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();

		isMoving = false;
		moveUp = moveDown = false;
		myTime = 0;
		timeInvisible = 0;
		collectYPos = 0;

		// Read once in Awake, so pooled coins keep the value they were created with; doubleCoins
		// makes each coin worth 2 and 1.5 times larger.
		if(SaveLoadManager.instance.gameData.doubleCoins)
		{
			coinMultiple = 2;
			coinSizeMultiple = coinDoubleSizeMult;
		}
	}
	
	public void Start()
	{
		sfxManager = SfxManager.instance;
		cameraCamera = cameraControl.GetCamera();
		cameraPixelWidth = cameraCamera.pixelWidth;

		for(int i = 0; i < animList.Length; ++i)
		{
			animList[i].Stop();

			animList[i].materialShader = animList[i].hasAlpha ? "Waves/Sprites Geometry Collectables" : "Waves/GLES2/Sprites Geometry Collectables - GLES2";
		}
	}
	
	public override void MyUpdate(ref UpdateData updateData)
	{
		if (!isActive || currentAnim == null) return;

		float waveLevel = water.GetWaveY(myTransform.position.x) + water.GetPosition().y; 
		// A larger myWaterLine sinks the coin and a larger waterlineOffset raises it.
		floatLevel = waveLevel - myWaterLine + waterlineOffset;

		if (!isDelayed)
		{
			Vector3 pos = myTransform.position;

			if (!isMoving)
			{
				float scrollRate = -updateData.waveSpeed - updateData.boatSpeed * boat.GetBoatSpeedFactor();
				float moveRate = scrollRate + popCanVO.driftRate;

				pos.x += moveRate* Time.smoothDeltaTime;
				pos.y = floatLevel;
				
				if (moveUp)
				{
					// With moveUp set, the coin rises at twice sinkRate to waterLineTop, waits
					// surfaceTime, then switches to moveDown and sinks with no lower limit.
					if (myWaterLine > popCanVO.waterLineTop)
					{
						myWaterLine -= popCanVO.sinkRate * 2f * Time.deltaTime;
					}
					else
					{
						myTime += Time.deltaTime;
						if (myTime > popCanVO.surfaceTime)
						{
							moveDown = true; 
							moveUp = false;
						}
					}
				}
				else if (moveDown)
				{
					myWaterLine += popCanVO.sinkRate * Time.smoothDeltaTime;
				}
			}
			else
			{
				// Using the frame time as the lerp factor closes that fraction of the gap to
				// collectYPos each frame.
				pos.y = MathS.LerpUnclamped(pos.y, collectYPos, Time.smoothDeltaTime);
				// The fade factor myTime * 1.25 reaches 1 after 0.8 s, well before the Reset at 3
				// s.
				myColor.a = MathS.Lerp(1f,0f,myTime * 1.25f);
				for(int i=0; i < animList.Length; i++)
				{
					animList[i].color = myColor;
				}
				
				if (myTime > 3f)
				{
					Reset();
				}
				myTime += Time.deltaTime;
			}
			myTransform.position = pos;
		}
		else
		{
			HandleCustomSpawn(floatLevel, waveLevel);
		}
		
		if (!currentAnim.isVisible)
		{
			timeInvisible += Time.smoothDeltaTime;
			if (timeInvisible > 3.0f)
			{
				Reset();
			}
		}
		else
		{
			timeInvisible = 0;
		}
	}

	/// <summary>
	/// Steps the thrown coin with simple Euler integration under Physics.gravity. Once the delay
	/// has passed and it reaches the float level, it lands and keeps floating at that height
	/// relative to the water.
	/// </summary>
	private void HandleCustomSpawn(float floatLevel, float waterY)
	{
		float dT = Time.deltaTime;
		Vector3 pos = myTransform.position;
		
		pos.x += spawnVelocity.x * dT;
		pos.y += spawnVelocity.y * dT;
		spawnVelocity.y += Physics.gravity.y * dT;

		if (Time.time > collectionStartDelay && pos.y <= floatLevel)
		{
			waterlineOffset = pos.y - waterY;
			collectionStartDelay = 0.0f;
			spawnVelocity = Vector3.zero;
			isDelayed = false;
		}
		
		myTransform.position = pos;
	}


	/// <summary>
	/// Parks the coin off-screen and clears its motion flags. Alpha is left alone because both Send
	/// methods restore it.
	/// </summary>
	public override void Reset()
	{
		myTransform.position = new Vector3(-12000, 0, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_PopCan));
		myTransform.localRotation = Quaternion.identity;

		animTransform.localPosition = Vector3.zero;
		animTransform.localRotation = Quaternion.identity;

		if (currentAnim != null)
		{
			currentAnim.Stop();
		}
		isDelayed = false;
		isActive = false;
		isMoving = false;
		moveUp = moveDown = false; 
		myTime = 0.0f;
		timeInvisible = 0;
	}

	public void Send(BaseVO vo, float collectY)
	{
		Send(vo, collectY, 0);
	}
	
	/// <summary>
	/// Here collectY sets how far the coin rises when collected. The coin starts at waterLineTop
	/// above the wave, just inside the right screen edge.
	/// </summary>
	public override void Send(BaseVO vo, float collectY, int xOffset)
	{
		collectYOffset = collectY;

		popCanVO = vo as CoinVO;
		_vo = vo as CoinVO;
		if (popCanVO == null) return;
		myTransform.localScale = Vector3.one * popCanVO.scaleFactor * coinSizeMultiple;

		PlayAnimation(animFloatHeart, false);
		currentAnim.fps = 24;
		
		Vector3 spawnPos = myTransform.position;
		Vector3 screenPos = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0f, cameraControl.GetPosition().z));
		
		moveUp = moveDown = false;
		myWaterLine = 0;
		
		
		spawnPos.x = screenPos.x - currentAnim.width * myTransform.localScale.x * 0.5f  - EntityBase.screenXOffsetSpawn - xOffset;
		waterlineOffset = popCanVO.waterLineTop;
		spawnPos.y = water.GetWaveY(spawnPos.x) + water.GetPosition().y + waterlineOffset;
		myTransform.position = spawnPos;
		isDelayed = false;
		isMoving = false;
		myTime = 0.0f;
		isActive = true;
		myColor.a = 1.0f;
	}
	
	public void Send(BaseVO vo, Vector3 origin, Vector3 velocity, float floatY, float collectY)
	{
		collectYOffset = collectY;

		popCanVO = vo as CoinVO;
		_vo = vo as CoinVO;
		waterlineOffset = floatY;
		myWaterLine = 0f;
		myTransform.localScale = Vector3.one * popCanVO.scaleFactor * coinSizeMultiple;
		
		origin.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_PopCan);
		myTransform.position = origin;
		
		spawnVelocity = velocity;
		
		collectionStartDelay = Time.time + collectionDelay;
		// With zero velocity, no flight happens; the next update snaps the coin to floatY above
		// the wave.
		isDelayed = spawnVelocity.sqrMagnitude > 0.0f;
		isMoving = false;
		
		myTime = 0.0f;
		isActive = true;
		myColor.a = 1.0f;
		
		PlayAnimation(animFloatHeart, false);
		currentAnim.fps = 24;
	}
	
	/// <summary>
	/// Keeps the current alpha so tinting does not undo the collection fade.
	/// </summary>
	public override void SetColor(Color color)
	{
		if (isActive)
		{
			float alpha = myColor.a;
			myColor = color * popCanVO.tint;
			myColor.a = alpha;
			for(int i=0; i < animList.Length; i++)
			{
				animList[i].color = myColor;
			}
		}
	}

	/// <summary>
	/// Unlike the piranha's version, this one stops animations without deactivating their objects.
	/// </summary>
	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse)
	{
		// Early out
		if (newAnim == currentAnim && newAnim.isPlaying) 
		{
			return;
		}
		
		if (currentAnim != null)
		{
			currentAnim.animCompleteDelegate = null;
			currentAnim.Stop();
		}
		
		currentAnim = newAnim;
		if (currentAnim == null) return;
		
		currentAnim.playReverse = reverse;
		int frame = reverse ? currentAnim.frames - 1 : 0;
		currentAnim.Play(frame);
	}

	public void OnHandleTriggerStay(CollisionData data)
	{
		OnHandleTriggerStay(data.other);
	}

	public void OnHandleTriggerStay(Collider other)
	{
		// No collection while inactive, already collected, still in flight or after the guy's
		// death.
		if (!isActive || isMoving || isDelayed || guy.IsDead()) return;
		
		CollisionHelper.CollisionLayer layer = (CollisionHelper.CollisionLayer)other.gameObject.layer;
		switch(layer)
		{
		case CollisionHelper.CollisionLayer.layer_guy:
		case CollisionHelper.CollisionLayer.layer_boat:
			HandleCollectCollision();
			break;
		default: break;
		}
	}
	
	private void HandleCollectCollision()
	{
		sfxManager.PlayCoinCollect();
		isMoving = true;
		myTime = 0f;

		// The rise target is fixed at the moment of contact.
		collectYPos = myTransform.position.y + collectYOffset;

		// Quadruples the frame rate from 24 to spin the coin fast as it is collected.
		currentAnim.fps = 96;
		sparkManager.PlayCoinCollectSpark(myTransform.position);
		gameManager.IncrementCoins(popCanVO.coinValue*coinMultiple);
	}

	public override void SetSpriteDepth(int val)
	{
		for(int i=0; i < animList.Length; ++i) 
		{
			animList[i].depth = val;
		}
	}

	public override bool IsActive()
	{
		return isActive;
	}
}
