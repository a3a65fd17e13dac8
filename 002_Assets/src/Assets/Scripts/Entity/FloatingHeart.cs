/*
 * Three outside calls drive it: Send places it at the camera's right edge, floatHeight above the
 * wave; MyUpdate moves it each frame while it is out; and the trigger handler collects it.
 * Collection and two seconds off screen both end in Leave, which parks it through Restart, resets
 * the sound volumes and tells the GameManager that no heart is out.
 */
using UnityEngine;

// The extra-life pickup, sent every heartSendCoinCount coins: it floats in from the right above the waves, its
// flying sound louder as it nears Johnny; when the guy or the boat reaches it he gets the heart (or, with
// full hearts, the bonus). A heart that leaves the screen is lost; either way the next one can be sent.
public class FloatingHeart : MonoBehaviour
{
	public float driftRate = 40.0f;
	public float floatHeight = 90.0f;
	public float bobHeight = 15.0f;
	public float bobSpeed = 3.0f;
	public float hearingDistance = 800.0f;

	private Transform myTransform;
	private CharSpriteAnimation heartAnim;
	private Collider mCollider;
	private Boat boat;
	private CameraLogic cameraControl;
	private Guy guy;
	private Water water;
	private GameManager gameManager;
	private SfxManager sfxManager;
	private bool isActive;
	private float myTime;
	private float timeInvisible;

	public void Awake()
	{
		myTransform = transform;
		heartAnim = GetComponentInChildren<CharSpriteAnimation>();
		mCollider = GetComponentInChildren<Collider>();
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		water = GameObject.Find("Water").GetComponent<Water>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void Start()
	{
		sfxManager = SfxManager.instance;
		heartAnim.depth = (int)NGUIDepthHelper.Object_Depth.Depth_FloatingHeart;
		Restart();
	}

	public void Restart()
	{
		isActive = false;
		mCollider.enabled = false;
		heartAnim.Stop(false, 0);
		// Parked far to the left with its collider off, so nothing can touch it; z comes from the
		// depth helper for the heart's layer.
		myTransform.position = new Vector3(-12000.0f, 0.0f, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_FloatingHeart));
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	public void Send()
	{
		// Only one heart is out at a time, and none is sent to a dead guy.
		if (isActive || guy.IsDead())
		{
			return;
		}
		isActive = true;
		myTime = 0.0f;
		timeInvisible = 0.0f;
		mCollider.enabled = true;
		heartAnim.Play();
		Camera cam = cameraControl.GetCamera();
		// The screen point (pixelWidth, 0) at the camera's z gives the world x of the right edge;
		// the heart goes half its width inside that edge, less the spawn offset.
		Vector3 edge = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0.0f, cameraControl.GetPosition().z));
		Vector3 pos = myTransform.position;
		pos.x = edge.x - heartAnim.width * 0.5f - EntityBase.screenXOffsetSpawn;
		pos.y = water.GetWaveY(pos.x) + water.GetPosition().y + floatHeight;
		myTransform.position = pos;
	}

	public void MyUpdate(ref UpdateData updateData)
	{
		if (!isActive)
		{
			return;
		}
		myTime += Time.deltaTime;
		Vector3 pos = myTransform.position;
		// Carried left by the waves and the boat's speed and pushed right by driftRate: with a
		// waveSpeed of 100 and a boat term of 50, it moves 110 units left each second.
		pos.x += (-updateData.waveSpeed - updateData.boatSpeed * boat.GetBoatSpeedFactor() + driftRate) * Time.deltaTime;
		pos.y = water.GetWaveY(pos.x) + water.GetPosition().y + floatHeight + Mathf.Sin(myTime * bobSpeed) * bobHeight;
		myTransform.position = pos;

		// A distance of 200 with a hearingDistance of 800 gives 0.75 of the maximum volume; a
		// distance of 800 or more gives silence.
		float nearness = 1.0f - Mathf.Clamp01(Vector3.Distance(pos, guy.GetPosition()) / hearingDistance);
		sfxManager.PlaySfxFlyingHeartLoop(sfxManager.GetMaxVolume() * nearness);

		if (!heartAnim.isVisible)
		{
			timeInvisible += Time.deltaTime;
			// Two seconds unseen in a row; any visible frame resets the count, so a brief trip off
			// screen doesn't lose the heart.
			if (timeInvisible > 2.0f)
			{
				Leave();
			}
		}
		else
		{
			timeInvisible = 0.0f;
		}
	}

	public void OnHandleTriggerStay(CollisionData data)
	{
		// As the enemies, it waits while Johnny celebrates a treasure.
		if (!isActive || guy.IsDead() || guy.IsStickyAnim())
		{
			return;
		}
		CollisionHelper.CollisionLayer layer = (CollisionHelper.CollisionLayer)data.other.gameObject.layer;
		if (layer == CollisionHelper.CollisionLayer.layer_guy || layer == CollisionHelper.CollisionLayer.layer_boat)
		{
			GameDataVO gameData = SaveLoadManager.instance.gameData;
			// With maximumJohnny or unlockAll the cap is the guy's full heart count, otherwise it
			// is the saved maxHearts; the heart is still given after the bonus.
			int maxHearts = gameData.maximumJohnny || SaveLoadManager.unlockAll ? guy.maxHeartCount : gameData.maxHearts;
			if (guy.GetCurrentHealth() >= maxHearts)
			{
				gameManager.HeartFullBonus();
			}
			guy.GetHeart();
			gameManager.GetHeart();
			Leave();
		}
	}

	private void Leave()
	{
		Restart();
		sfxManager.ResetVolumes();
		gameManager.SetHeartSent(false);
	}
}
