/*
 * Runs a mermaid who swims up near the right of the screen, floats on the waves offering a sticky,
 * and then dives away. SendSticky starts an encounter, and MyUpdate moves her each frame with the
 * waves and the boat. Frame callbacks raise or lower her below the wave surface, and completion
 * delegates chain the animations: swim up, then swim-to-float, then float, then either
 * float-to-dive or give/upset, then dive. Trigger callbacks hand over the sticky on boat contact
 * or make her upset when hit. Awake caches the references that Start, Restart and everything else
 * rely on.
 */
using UnityEngine;
using System.Collections;

public class Mermaid : MonoBehaviour
{
	private Transform myTransform;
	
	public void Awake()
	{
		Transform anims = transform.Find("MermaidAnims");
		myTransform = anims.transform;
		
		// The depth z is set before originalPosition is captured, so ResetMermaid restores this
		// layering too.
		Vector3 localPosition = myTransform.position;
		localPosition.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Mermaid);
		myTransform.position = localPosition;
		
		diveAnim = anims.Find("Dive").GetComponent<CharSpriteAnimation>();
		diveStickyAnim = anims.Find("DiveSticky").GetComponent<CharSpriteAnimation>();
		floatStickyAnim = anims.Find("FloatSticky").GetComponent<CharSpriteAnimation>();
		swimUpStickyAnim = anims.Find("SwimSticky").GetComponent<CharSpriteAnimation>();
		giveSticky1Anim = anims.Find("GiveStickyA").GetComponent<CharSpriteAnimation>();
		giveSticky2Anim = anims.Find("GiveStickyB").GetComponent<CharSpriteAnimation>();
		floatToDiveStickyAnim = anims.Find("FloatDiveSticky").GetComponent<CharSpriteAnimation>();
		swimToFloatStickyAnim = anims.Find("SwimFloatSticky").GetComponent<CharSpriteAnimation>();
		upsetAnim = anims.Find("Upset").GetComponent<CharSpriteAnimation>();
		// Collects every CharSpriteAnimation under the rig so that stopping, colouring and shader
		// setup can loop over all of them.
		animationList = anims.GetComponentsInChildren<CharSpriteAnimation>();
		
		myColor = Color.white;
		stickySpriteAnim = anims.Find("StickyAnims").GetComponent<Animation>();
		stickyAnimClip = stickySpriteAnim["cs_sticky_anim"];
		stickyList = stickySpriteAnim.GetComponentsInChildren<UISprite>();
		
		myWaterLine = waterLineTop;
		numAnimations = animationList.Length;
		originalPosition = myTransform.position;
		
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		water = GameObject.Find("Water").GetComponent<Water>();
		stickyManager = GameObject.Find("StickyManager").GetComponent<StickyManager>();
		sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
	}
	
	public void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		sfxManager = GameObject.Find("SfxManager").GetComponent<SfxManager>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		
		cameraCamera = cameraControl.GetCamera();
		// Cached once; SendSticky spawns her at 80% of this width.
		cameraPixelWidth = cameraCamera.pixelWidth;
		
		for(int i = 0; i < animationList.Length; i++)
		{
			animationList[i].depth = (int)NGUIDepthHelper.Object_Depth.Depth_Mermaid;
			// Every animation reports each frame to MyFrameDelegate, which picks its behaviour by
			// comparing the animation reference.
			animationList[i].frameDelegate = new CharSpriteAnimation.FrameReachedDelegate(MyFrameDelegate);
		
			if(animationList[i].hasAlpha)
			{
				animationList[i].materialShader = "Waves/Sprites Geometry Mermaid";
			}
			else
			{
				animationList[i].materialShader = "Waves/GLES2/Sprites Geometry Mermaid - GLES2";

			}
		}
		
		for(int i = 0; i < stickyList.Length; i++)
		{
			// ETC_RGB4 textures have no alpha channel, so those sprites get the GLES2 shader
			// variant.
			if((stickyList[i].material.mainTexture as Texture2D).format != TextureFormat.ETC_RGB4)
			{
				stickyList[i].material.shader = Shader.Find("Waves/Sprites Geometry Collectables Stickies");
			}
			else
			{
				stickyList[i].material.shader = Shader.Find("Waves/GLES2/Sprites Geometry Collectables Stickies - GLES2");
			}
			
		}
	}
	
	/// <summary>
	/// Clears the per-encounter flags and timers and samples the water's base height once. MyUpdate
	/// and SendSticky both offset from that height.
	/// </summary>
	public void Restart()
	{
		gotSticky = false;
		gotHit = false;
		isActive = false;
		myTime = 0;
		stickyIndex = 0;
		timeInvisible = 0;
		
		waterPositionY = water.GetPosition().y;
		
		ResetMermaid();
	}
	
	/// <summary>
	/// Called from Restart and after the off-screen dive timeout; hides every animation and sticky
	/// sprite, so nothing shows until SendSticky runs again.
	/// </summary>
	private void ResetMermaid()
	{
		myTransform.position = originalPosition;
		
		stickySpriteAnim.Stop();
		
		for(int i = 0; i < animationList.Length; i++)
		{
			StopAnimation(animationList[i]);
		}
		
		for(int i = 0; i < stickyList.Length; i++)
		{
			stickyList[i].enabled = false;
		}
		
		stickyManager.SelectNewSticky();
		gameManager.SetMermaidSent(false);
	}
	
	public void MyUpdate(ref UpdateData updateData)
	{
		if(!isActive || gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME
		|| currentAnim == null)
		{
			return;
		}
		
		// Kept so the trigger handlers, which run outside this method, can read the guy's state
		// from the latest frame.
		mUpdateData = updateData;
		
		// Example: with waveSpeed 100, boatSpeed 200 and a boat speed factor of 0.5, this gives
		// -200; adding driftRate 50 yields -150 units per second.
		float boatSpeed = -updateData.waveSpeed - (updateData.boatSpeed * boat.GetBoatSpeedFactor());
		float actualSpeed = boatSpeed + driftRate;
	
		Vector3 position = myTransform.position;
		position.x += actualSpeed * Time.smoothDeltaTime;
		// She rides the wave at her own x, and a larger myWaterLine puts her lower. SendSticky and
		// MyFrameDelegate adjust it.
		position.y = water.GetWaveY(myTransform.position.x) + waterPositionY - myWaterLine;
		
		myTransform.position = position;
		
		// Recomputed every frame, overriding the serialized value: a speed factor of 0 gives 5
		// seconds and 1 gives 10.
		surfaceTime = 5 + 5 * updateData.boatSpeedFactor;
		
		if(currentAnim == floatStickyAnim)
		{
			myTime += Time.deltaTime;
			if(myTime > surfaceTime)
			{
				PlayFloatToDiveStickyAnim();
			}
		}
		else if(currentAnim == diveAnim || currentAnim == diveStickyAnim)
		{
			// After 2 seconds of continuous invisibility while diving, the encounter ends.
			// Becoming visible again restarts the count.
			if(!currentAnim.isVisible)
			{
				timeInvisible += Time.deltaTime;
				if(timeInvisible > 2)
				{
					isActive = false;
					ResetMermaid();
				}
			}
			else
			{
				timeInvisible = 0;
			}
			
		}
	}
	
	
	/// <summary>
	/// The signature matches AnimCompleteDelegate so it can end a chain. Clearing the delegate
	/// makes the dive the last step.
	/// </summary>
	public void PlayDiveAnim(CharSpriteAnimation anim)
	{
		PlayAnimation(diveAnim, false);
		currentAnim.animCompleteDelegate = null;
	}
	
	public void PlayDiveStickyAnim(CharSpriteAnimation anim)
	{
		PlayAnimation(diveStickyAnim, false);
		currentAnim.animCompleteDelegate = null;
	}
	
	/// <summary>
	/// Restarts the sticky clip from its first frame, shows the chosen sticky and zeroes the float
	/// timer that MyUpdate compares with surfaceTime.
	/// </summary>
	public void PlayFloatStickyAnim(CharSpriteAnimation anim)
	{
		PlayAnimation(floatStickyAnim, false);
		currentAnim.animCompleteDelegate = null;
		
		stickyAnimClip.enabled = true;
		stickyAnimClip.normalizedSpeed = 1;
		stickyAnimClip.normalizedTime = 0;
		stickySpriteAnim.Play("cs_sticky_anim");
		stickyList[stickyIndex].enabled = true;
		
		myTime = 0;
	}
	
	/// <summary>
	/// Reached when the float time runs out. The sticky is hidden because she leaves with it, and
	/// the chain continues into diveStickyAnim.
	/// </summary>
	public void PlayFloatToDiveStickyAnim()
	{
		PlayAnimation(floatToDiveStickyAnim, false);
		currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate(PlayDiveStickyAnim);
		
		stickyAnimClip.enabled = false;
		stickyAnimClip.speed = 0;
		stickySpriteAnim.Stop();
		stickyList[stickyIndex].enabled = false;
		
		sfxManager.PlaySfxCarolinaLeave();
	}
	
	/// <summary>
	/// The 0.52 s wait lets a hit arriving in between win: if she is no longer floating, the
	/// handoff is abandoned.
	/// </summary>
	public IEnumerator PlayGiveSticky1Anim()
	{
		yield return new WaitForSeconds(520.0f/1000.0f);
		
		if(currentAnim != floatStickyAnim)
			yield break;
		
		PlayAnimation(giveSticky1Anim, false);
		currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate(PlayDiveAnim);
		
		stickyAnimClip.enabled = false;
		stickyAnimClip.speed = 0;
		stickySpriteAnim.Stop();
		stickyList[stickyIndex].enabled = false;
		
		yield return new WaitForSeconds(100.0f/1000.0f);
		
		// The kiss sound, followed 1.1 s later by the leave sound, plays only if no mermaid sound
		// is already playing.
		if(!sfxManager.IsPlayingMermaidSfx())
		{
			sfxManager.PlaySfxCarolinaKiss();
			
			yield return new WaitForSeconds(1100.0f/1000.0f);
			
			sfxManager.PlaySfxCarolinaLeave();
		}
	}
	
	public IEnumerator PlayGiveSticky2Anim()
	{
		yield return new WaitForSeconds(520.0f/1000.0f);
		
		if(currentAnim != floatStickyAnim)
			yield break;
		
		PlayAnimation(giveSticky2Anim, false);
		currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate(PlayDiveAnim);
		
		stickyAnimClip.enabled = false;
		stickyAnimClip.speed = 0;
		stickySpriteAnim.Stop();
		stickyList[stickyIndex].enabled = false;
		
		// The leave sound comes 0.48 s after the give animation starts, again only when no mermaid
		// sound is playing.
		yield return new WaitForSeconds(480.0f/1000.0f);
		
		if(!sfxManager.IsPlayingMermaidSfx())
		{
			sfxManager.PlaySfxCarolinaLeave();
		}
	}
	
	public void PlaySwimStickyAnim()
	{
		PlayAnimation(swimUpStickyAnim, false);
		currentAnim.animCompleteDelegate = null;
	}
	
	/// <summary>
	/// Its completion starts the float, which is when the sticky appears.
	/// </summary>
	public void PlaySwimToFloatStickyAnim()
	{
		PlayAnimation(swimToFloatStickyAnim, false);
		currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate(PlayFloatStickyAnim);
		
		if(!sfxManager.IsPlayingMermaidSfx())
		{
			sfxManager.PlaySfxCarolinaOffer();
		}
	}
	
	/// <summary>
	/// Chains into the plain dive, so she leaves without the sticky.
	/// </summary>
	public void PlayUpsetAnim()
	{
		PlayAnimation(upsetAnim, false);
		currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate(PlayDiveAnim);
		
		stickyAnimClip.enabled = false;
		stickyAnimClip.speed = 0;
		stickySpriteAnim.Stop();
		stickyList[stickyIndex].enabled = false;
		
		sfxManager.PlaySfxCarolinaHit();
	}
	
	public void MyFrameDelegate(CharSpriteAnimation anim, int frame)
	{
		if(!isActive)
		{
			return;
		}
		
		if(anim == swimUpStickyAnim)
		{
			// Each swim-up frame raises her by swimRate times the frame time until she reaches
			// waterLineTop. Example: 50 × 0.02 gives 1 unit per callback.
			if(myWaterLine > waterLineTop)
			{
				myWaterLine -= swimRate * Time.smoothDeltaTime;
			}
			else
			{
				PlaySwimToFloatStickyAnim();
			}
		}
		else if(anim == diveAnim || anim == diveStickyAnim)
		{
			// The dive has no limit; she sinks until MyUpdate's invisibility timeout resets her.
			myWaterLine += swimRate * Time.smoothDeltaTime;
		}
		else if(anim == floatStickyAnim)
		{
			// Keeps the sticky's clip in step with the float animation so the two bob together.
			stickyAnimClip.normalizedTime = anim.normalizedTime;
		}
	}
	
	public void RotateMermaid(Vector3 waveNormal)
	{
		if(currentAnim.isVisible)
		{
			// The cross product of her forward axis and the wave normal points along the wave
			// surface. Zeroing the x and y components of the rotation leaves only a tilt around z.
			Vector3 pos = Vector3.Cross(myTransform.forward, waveNormal);
			Quaternion targetRotation = Quaternion.LookRotation(pos);
			targetRotation.x = 0;
			targetRotation.y = 0;
			
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation,
										              Time.deltaTime * rotationDamping);
		}
	}
	
	public void SendSticky(int index)
	{
		// Ignored when the index is past the sticky list or the guy is dead.
		if(index >= stickyList.Length || guy.IsDead())
		{
			return;
		}
		
		stickyIndex = index;
		
		Vector3 screenPos = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth * 0.8f, 0, cameraControl.GetPosition().z));
		
		stickySpriteAnim.Stop();
		// The swim animation is started before positioning, so the width and height below are
		// those of the swim animation.
		PlaySwimStickyAnim();
		
		Vector3 newPosition = myTransform.position;
		newPosition.x = screenPos.x - (currentAnim.width * 0.5f) - EntityBase.screenXOffsetSpawn;
		newPosition.y = screenPos.y - (currentAnim.height * 0.5f);
		myTransform.position = newPosition;
	
		// Inverts the formula in MyUpdate so her first update keeps this height. The swim-up
		// frames then shrink the value toward waterLineTop.
		myWaterLine = water.GetWaveY(newPosition.x) + waterPositionY - newPosition.y;
		
		gameManager.MetMermaid();
		
		gotHit = false;
		gotSticky = false;
		
		stickyIndex = index;
		isActive = true;
	}
	
	public bool GetIsActive()
	{
		return isActive;
	}
	
	/// <summary>
	/// Only the sticky currently shown is recoloured. Calls made while inactive are dropped,
	/// leaving the previous colour.
	/// </summary>
	public void SetColor(Color color)
	{
		if(!isActive)
		{
			return;
		}
		
		myColor = color;
		
		for(int i = 0; i < numAnimations; i++)
		{
			animationList[i].color = myColor;
		}
	
		stickyList[stickyIndex].color = myColor;
	}
	
	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse)
	{
		// Skipping an animation that is already playing keeps repeated calls from restarting it.
		if(newAnim == currentAnim && newAnim.isPlaying)
		{
			return;
		}
		
		StopAnimation(currentAnim);
		currentAnim = newAnim;
		
		if(currentAnim == null)
		{
			return;
		}
		
		// Any reverse playback starts from the last frame.
		currentAnim.gameObject.SetActiveRecursively(true);
		
		currentAnim.playReverse = reverse;
		if(!reverse)
		{
			currentAnim.Play(0);
		}
		else
		{
			currentAnim.Play(currentAnim.frames - 1);
		}
	}
	
	private void StopAnimation(CharSpriteAnimation anim)
	{
		if(anim != null)
		{
			// Clearing the delegate stops an interrupted animation from triggering its chained
			// next step later.
			anim.animCompleteDelegate = null;
			anim.Stop(false, 0);
			anim.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void OnHandleTriggerStay(CollisionData data)
	{
		OnHandleTriggerStay(data.other);
	}

	public void OnHandleTriggerStay(Collider other)
	{
		// Contacts matter only while she floats with the sticky.
		if(currentAnim != floatStickyAnim)
		{
			return;
		}
		
		switch((CollisionHelper.CollisionLayer)other.gameObject.layer)
		{
		  	case CollisionHelper.CollisionLayer.layer_attack:
				HandleAttackCollision();
		    	break;
		 
			case CollisionHelper.CollisionLayer.layer_boat:
				HandleBoatCollision();
				break;
		}
	}
	
	private void HandleBoatCollision()
	{
		// A sticky is given at most once per encounter. It is not given on the paddle-whack frame,
		// after a hit, or while the guy is dead.
		if(currentAnim != floatStickyAnim || gotSticky || mUpdateData.guyIsPaddleWhackBangFrame || gotHit || mUpdateData.guyIsDead)
		{
			return;
		}
		
		guy.GetSticky();
		gotSticky = true;
		
		// Random.value lies between 0 and 1, so each give variant is picked about half the time.
		if(Random.value >= 0.5f)
		{
			StartCoroutine(PlayGiveSticky1Anim());
		}
		else
		{
			StartCoroutine(PlayGiveSticky2Anim());
		}
	}
	
	private void HandleAttackCollision()
	{
		if(mUpdateData.guyIsPaddleWhackBangFrame)
		{
			// A whack counts during the float or either give animation. Setting gotHit blocks any
			// later sticky handoff.
			if(currentAnim == giveSticky1Anim || currentAnim == giveSticky2Anim || currentAnim == floatStickyAnim)
			{
				gotHit = true;
				
				Vector3 pos = myTransform.localScale;
				// She is mirrored according to which side of x = 0 the guy stands: -1 when his x
				// is negative, otherwise 1.
				if(mUpdateData.guyPosition.x < 0)
				{
					pos.x = -1;
				}
				else
				{
					pos.x = 1;
				}
				
				myTransform.localScale = pos;
				
				sparkManager.PlaySpark(myTransform.position);
				sparkManager.PlayEnemySplashHitSpark(myTransform.position);
				
				gameManager.HitMermaid();
				
				PlayUpsetAnim();
			}
		}
	}

    private Animation stickySpriteAnim;
    private AnimationState stickyAnimClip;
    private UISprite[] stickyList;

	private GameManager gameManager;
	private SfxManager sfxManager;
	private SparkManager sparkManager;
	private GameStateManager gameStateManager;
	private StickyManager stickyManager;
	
	private bool sfxIsPlaying = false;
	
    private Boat boat;
    private CameraLogic cameraControl;
    private Guy guy;
    private Water water;
    private Camera cameraCamera;

    private float cameraPixelWidth = 0.0f;
    private float waterPositionY = 0.0f;
	

    private CharSpriteAnimation currentAnim = null;
    private CharSpriteAnimation diveAnim = null;
    private CharSpriteAnimation diveStickyAnim = null;
    private CharSpriteAnimation floatStickyAnim = null;
    private CharSpriteAnimation swimUpStickyAnim = null;
    private CharSpriteAnimation giveSticky1Anim = null;

    private CharSpriteAnimation giveSticky2Anim = null;
    private CharSpriteAnimation floatToDiveStickyAnim = null;
    private CharSpriteAnimation swimToFloatStickyAnim = null;
    private CharSpriteAnimation upsetAnim = null;
	
    private CharSpriteAnimation[] animationList;
	
    private bool gotSticky = false;
    private bool gotHit = false;
    private bool isActive = false;
	
    private Color myColor;
	

    private float myTime = 0.0f;
    /// <summary>
    /// Her depth below the wave surface, as used in MyUpdate. It starts at waterLineTop and is also
    /// her resting depth while floating.
    /// </summary>
    private float myWaterLine = 0.0f;
	
	
    private int numAnimations = 0;
	
    private Vector3 originalPosition;
    private int stickyIndex = 0;
    private float timeInvisible = 0.0f;
	
	private UpdateData mUpdateData;
	
	[SerializeField]
	private float driftRate = 50;
	
	[SerializeField]
	private float rotationDamping = 5;
	
	[SerializeField]
	private float swimRate = 50;
	
	/// <summary>
	/// Overwritten every frame in MyUpdate from the boat speed factor.
	/// </summary>
	[SerializeField]
	private float surfaceTime = 5.0f;
	
	[SerializeField]
	private float waterLineTop = 60;
}
