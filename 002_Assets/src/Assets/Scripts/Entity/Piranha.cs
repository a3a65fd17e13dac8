/*
 * Runs one pooled piranha enemy that swims along the wave surface, leaps at the boat and dies when
 * hit. Send activates it at the right screen edge with a PiranhaVO, and an outside caller drives
 * MyUpdate each frame with shared UpdateData. While swimming, MyUpdate starts the PlayPreJumpAnim
 * coroutine when the piranha is just behind the boat; that coroutine tilts it and switches to the
 * bite animation, and the next MyUpdate gives it a physics impulse until it falls back into the
 * water. Trigger callbacks kill it, damage the guy or pin it under the laser, and every death
 * spawns coins and counts a kill. Reset parks it off-screen for reuse and also runs after two
 * seconds off camera.
 */
using UnityEngine;
using System.Collections;

public class Piranha : EntityBase
{
	public enum PIRANHA_ANIMS
	{
		SWIM,
		BITE,
		PREJUMP,
	}
	
	/// <summary>
	/// Send replaces this with the PiranhaVO passed in; Awake creates a default so the field is not
	/// null before the first Send.
	/// </summary>
	private PiranhaVO piranhaVO;

	private Rigidbody myRigidbody;
	private TrailRenderer myTrailRenderer;


	// singletons
	private GameManager gameManager;
	private Boat boat;
	private CameraLogic cameraControl;
	private ScreenFlash flash;
	private GameEngine gameEngine;
	private GameStateManager gameStateManager;
	private PopCanManager popCanManager;
	private Guy guy;
	private SfxManager sfxManager;
	private Water water;
	private SparkManager sparkManager;

	private Camera cameraCamera;
	private float cameraPixelWidth;

	private float waterPositionY;
	/// <summary>
	/// Height offset added to the wave surface while swimming or winding up; Send sets it to
	/// piranhaVO.waterLine and re-entering the water sets it again.
	/// </summary>
	private float myWaterLine;

	private CharSpriteAnimation animSwim;
	private CharSpriteAnimation animBite;
	private CharSpriteAnimation animPreJump;
	private CharSpriteAnimation currentAnim;

	private CharSpriteAnimation[] animationList;

	/// <summary>
	/// Blocks repeated damage while the trigger keeps reporting the same contact; it is cleared
	/// whenever the guy is protected.
	/// </summary>
	private bool flashed = false;

	private bool isActive = false;
	private bool isDead = false;
	private bool isLaunching = false;
	/// <summary>
	/// Earliest Time.time at which a new wind-up may start; Send and Reset set it to now, and
	/// re-entering the water pushes it back by relaunchDelay.
	/// </summary>
	private float nextLaunchTime = 0.0f;

	private Color myColor = Color.white;

	private int launchCount = 0;

	private int numAnimations;
	
	private float timeInvisible = 0;

	/// <summary>
	/// Set once the guy has been damaged and cleared only by Send or Reset, so one piranha damages
	/// the guy at most once per life.
	/// </summary>
	private bool touchedBoat = false;

	/// <summary>
	/// Only Reset sets this, so Send and MyUpdate do nothing until Reset has run once.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// x is the trail start width and y the end width, both multiplied by the value object's
	/// scaleFactor in Send.
	/// </summary>
	[SerializeField] private Vector2 baseTrailWidths;

	/// <summary>
	/// Copy of the last frame's data so the collision handlers, which run outside MyUpdate, can
	/// read guy and boat flags.
	/// </summary>
	private UpdateData mUpdateData;

	private bool lasered;
	/// <summary>
	/// First position touched by the laser; the piranha jitters around it until the laser stops.
	/// </summary>
	private Vector3 gotLaseredPos = Vector3.zero;

	private Vector3 piranhaNormal;
	private float targetZRot;

	public void Awake()
	{
		piranhaVO = new PiranhaVO();
		myColor = Color.white;
		myRigidbody = rigidbody;
		myTransform = transform;
		// Parks the piranha at x = -12000, far outside the view, until Send places it.
		myTransform.position = new Vector3(-12000,0,NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Piranha));
		Transform piranhaAnims = myTransform.Find("PiranhaAnims");

		animTransform = piranhaAnims.transform ;
		animTransform.localPosition = Vector3.zero;
		animSwim = piranhaAnims.Find("piranha_swim").GetComponent<CharSpriteAnimation>();
		animBite = piranhaAnims.Find("piranha_attack").GetComponent<CharSpriteAnimation>();
		animPreJump = piranhaAnims.Find("piranha_pre_attack").GetComponent<CharSpriteAnimation>();
		// Collects every sprite animation under the node, including the three above, for stopping,
		// tinting and depth.
		animationList = piranhaAnims.GetComponentsInChildren<CharSpriteAnimation>();

		numAnimations = animationList.Length;

		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		flash = cameraControl.GetComponent<ScreenFlash>();
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		water = GameObject.Find("Water").GetComponent<Water>();
		sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		myTrailRenderer = piranhaAnims.Find("WaterTrail").GetComponent<TrailRenderer>();
		myTrailRenderer.enabled = false;
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
	}

	public void Start()

	{
		sfxManager = SfxManager.instance;

		cameraCamera = cameraControl.GetCamera();
		cameraPixelWidth = cameraCamera.pixelWidth;


		waterPositionY = water.GetPosition().y;
		for(int i = 0; i < numAnimations; ++i)
		{
			StopAnimation(animationList[i]);

			// Each animation gets a shader that depends on whether it has alpha.
			animationList[i].materialShader = animationList[i].hasAlpha ? 
				"Waves/Sprites Geometry Enemies" :
				"Waves/GLES2/Sprites Geometry Enemies - GLES2";
		}
	}

	
	/// <summary>
	/// Returns the piranha to its idle pooled state: physics stopped, parked off-screen, flags
	/// cleared and every animation stopped.
	/// </summary>
	public override void Reset()
	{
		myTrailRenderer.enabled = false;
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.Sleep();
		
		myTransform.position = new Vector3(-12000, 0, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Piranha));
		myTransform.localRotation = Quaternion.identity;
		
		animTransform.localPosition = Vector3.zero;
		animTransform.localRotation = Quaternion.identity;
		
		nextLaunchTime = Time.time;
		flashed = isDead = isLaunching = touchedBoat = lasered = false;
		gotLaseredPos = Vector3.zero;
		
		initialized = true;
		isActive = false;
		launchCount = 0;
		timeInvisible = 0f;
		for (int i = 0; i < numAnimations; i++)
		{
			StopAnimation(animationList[i]);
		}
	}

	public override void MyUpdate(ref UpdateData updateData)
	{
		// Does nothing unless Reset has run, the game is in play and Send has activated the
		// piranha.
		if (!initialized || gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME || !isActive || currentAnim == null)
		{
			return;
		}

		mUpdateData = updateData;

		myTrailRenderer.transform.position = myTransform.position;

		Vector3 screenPos      = cameraCamera.WorldToScreenPoint(myTransform.position);
		float waveHeight	   = water.GetWaveY(myRigidbody.position.x) + waterPositionY;
		// World scroll speed. For example, waveSpeed 100, boatSpeed 200 and a speed factor of 0.5
		// give -200 units per second, so the piranha drifts left with the water.
		float scrollRate	   = -mUpdateData.waveSpeed - mUpdateData.boatSpeed * boat.GetBoatSpeedFactor();

		if (lasered && !isDead)
		{
			if (guy.IsLasering())
			{
				// Jitters up to 5 units each way on every axis around the first laser contact
				// point.
				myTransform.position = new Vector3(gotLaseredPos.x + 10 * (Random.value - 0.5f), gotLaseredPos.y + 10 * (Random.value - 0.5f), gotLaseredPos.z + 10 * (Random.value - 0.5f));
			}
			else
			{
				lasered = false;
				// When the laser stops the piranha dies, with coins spawned 50 units above it.
				PlayDeadAnim(new Vector3(myTransform.position.x, myTransform.position.y + 50.0f, myTransform.position.z));
			}
		}

		if (!isDead)
		{
			Vector3 pos			   = myTransform.position;

			if (currentAnim == animSwim)
			{
				myTrailRenderer.enabled = false;
				// Rises by swimRate per second toward piranhaVO.waterLine. From above that value
				// it snaps straight to it.
				myWaterLine = (myWaterLine < piranhaVO.waterLine) ? myWaterLine + piranhaVO.swimRate * Time.deltaTime : piranhaVO.waterLine;

				// Swims against the scroll at swimRate scaled by difficulty. With scrollRate -200,
				// swimRate 150 and difficulty 2, it moves right at 100 units per second.
				pos.x += (scrollRate + piranhaVO.swimRate * _difficultyFactor)* Time.deltaTime;
				pos.y = waveHeight + myWaterLine;

				piranhaNormal = water.GetWaveNormal(myTransform.position.x);
				RotatePiranha(piranhaNormal);
				// Both tests together require 0 < boat x - piranha x < launchProximity: behind the
				// boat, close, on screen and off cooldown. PlayAnimation switches currentAnim at
				// once, so the coroutine is not started again on the next frame.
				if (updateData.boatAnimPosition.x - myTransform.position.x < piranhaVO.launchProximity)
				{
					if (myTransform.position.x < updateData.boatAnimPosition.x &&
						screenPos.x >= 0 &&
						screenPos.x < cameraPixelWidth &&
						!isLaunching && 
						nextLaunchTime < Time.time)
					{
						StartCoroutine(PlayPreJumpAnim());
					}
				}
				
			}
			else if (currentAnim == animPreJump)
			{
				// With useOldLaunchLogic the piranha holds its world x while winding up; otherwise
				// it keeps scrolling.
				pos.x += (piranhaVO.useOldLaunchLogic) ? 0 : scrollRate * Time.deltaTime;
				pos.y = waveHeight + myWaterLine;
			}
			else if (currentAnim == animBite)
			{
				pos.x += (piranhaVO.useOldLaunchLogic) ? 0 : scrollRate * Time.deltaTime;
				// On the first bite frame, the impulse goes along local right, which the wind-up
				// turned toward launchAngle, and gravity takes over.
				if (!isLaunching)
				{
					Vector3 launchForce = myTransform.right * piranhaVO.launchForce;
					myRigidbody.AddForce(launchForce, ForceMode.Impulse);
					myRigidbody.useGravity = true;
					isLaunching = true;

					// Only value objects whose name contains "Bullet" or "Biter" play the extra
					// launch sound.
					if (_vo.name.Contains("Bullet") || _vo.name.Contains("Biter"))
					{
						sfxManager.PlayPiranhaLaunch();
					}

					sfxManager.PlayPiranhaLeaveWater();
				}
				else
				{
					// Points the piranha along its flight path. The newer logic adds scrollRate
					// times the frame time to the x velocity before taking the angle.
					targetZRot = (piranhaVO.useOldLaunchLogic)
						? Mathf.Atan2(myRigidbody.velocity.y, myRigidbody.velocity.x) * Mathf.Rad2Deg
						: Mathf.Atan2(myRigidbody.velocity.y, myRigidbody.velocity.x + scrollRate * Time.smoothDeltaTime) * Mathf.Rad2Deg;

					// Landing needs the piranha at or below the water line and heading downward
					// (negative angle), so the start of a leap from under the surface does not
					// count.
					if (myRigidbody.position.y <= waveHeight + myWaterLine && targetZRot < 0)
					{
						targetZRot = 0f;
						myRigidbody.useGravity = false;
						myWaterLine = waveHeight - myRigidbody.position.y;
						sfxManager.PlayPiranhaEnterWater();
						PlaySwimAnim();
						isLaunching = false;
						nextLaunchTime = Time.time + piranhaVO.relaunchDelay;
					}
					else if (Random.value > .9f)
					{
						sfxManager.PlayPiranhaChomp();
					}

					Vector3 angles = myTransform.eulerAngles;
					angles.z = targetZRot;
					myTransform.eulerAngles = angles;
				}
			}
			
			myTransform.position = pos;
		}
		else
		{
			// When dead, it spins clockwise about z at rotateRate while gravity set by Fall or Fly
			// carries it off.
			myTransform.Rotate(-Vector3.forward * Time.deltaTime * piranhaVO.rotateRate);
		}
		
		if (!currentAnim.isVisible)
		{
			timeInvisible += Time.deltaTime;
			// After more than 2 continuous seconds off camera, the piranha goes back to the pool;
			// within this class this is the only Reset call.
			if (timeInvisible > 2.0f)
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
	/// Shared ending for falling deaths: gravity on and one kill counted.
	/// </summary>
	public void Fall()
	{
		myRigidbody.useGravity = true;
		gameManager.IncrementKills();
	}
	
	public void Fly()
	{
		// Sends the piranha straight away from the boat in the xy plane at flyForce. If it sits
		// exactly on the boat's x and y, the direction is zero and so is the velocity.
		Vector3 diff = myTransform.position - boat.GetTransform().position;
		diff.z = 0;
		myRigidbody.velocity = diff.normalized * piranhaVO.flyForce;
		myRigidbody.useGravity = true;

		gameManager.IncrementKills();
	}

	
	/// <summary>
	/// Returns the animation child, not the root transform.
	/// </summary>
	public Transform GetTransform()
	{
		return animTransform;
	}

	/// <summary>
	/// Disables the current animation component, spawns coins at sparkPos and falls. Callers guard
	/// against repeat deaths through isDead.
	/// </summary>
	public void PlayDeadAnim(Vector3 sparkPos)
	{
		if (!isDead)
		{
			isDead = true;
		}
		currentAnim.enabled = false;
		SpawnCoin(sparkPos);
		Fall();
	}
	
	/// <summary>
	/// The boat landing on the piranha: score, spark, slow motion and shake for
	/// attackScaleDuration, then coins and a fall.
	/// </summary>
	public void PlayJumpKill(Vector3 sparkPos)
	{
		if (!isDead)
		{
			isDead = true;
		}

		boat.JumpKill();
		sfxManager.PlayJumpHit();
		sparkManager.PlaySpark(sparkPos);
		sparkManager.PlayHitScore(myTransform.position,  piranhaVO.points, true);

		currentAnim.enabled = false;

		TimeScaling.SetTimeScale(gameEngine.attackScale,gameEngine.attackScaleDuration);
		StartCoroutine(Shake(gameEngine.attackScaleDuration, 5.0f));

		SpawnCoin(sparkPos);
		Fall();
	}
	
	public void PlayFlyingDeadAnim(Vector3 sparkPos)
	{
		if (!isDead)
		{
			isDead = true;
		}
		currentAnim.enabled = false;
		SpawnCoin(sparkPos);
		Fly();
	}

	public void SpawnCoin(Vector3 pos)
	{
		popCanManager.SendGroup(pos, piranhaVO.numSpawnedCoins);
	}
	
	/// <summary>
	/// Clears the completion callback so the bite plays without one, and shows the water trail
	/// during the leap.
	/// </summary>
	public void PlayBiteAnim()
	{
		PlayAnimation(animBite, false);
		currentAnim.animCompleteDelegate = null;
		myTrailRenderer.enabled = true;
		
		launchCount++;
	}
	
	/// <summary>
	/// Over launchDelay seconds, lerps the z angle toward launchAngle with t = elapsed /
	/// launchDelay; for example, with launchDelay 0.5, t is 0.5 after 0.25 s. Each frame lerps from
	/// the already-moved angle, so the turn speeds up. With no delay, the angle is set at once.
	/// </summary>
	public IEnumerator PlayPreJumpAnim()
	{
		PlayAnimation(animPreJump, false);
		
		Vector3 angles = myTransform.eulerAngles;

		if (piranhaVO.launchDelay > 0f && !piranhaVO.skipLaunchDelay)
		{
			sfxManager.PlayPiranhaLeadup();
			float startTime = Time.time;
			float endTime = Time.time + piranhaVO.launchDelay;
			float launchT = (Time.time - startTime) / (endTime - startTime);
			StartCoroutine(ShakeRamped(piranhaVO.launchDelay, 5.0f));

			while(launchT < 1.0f)
			{
				angles.z = Mathf.LerpAngle(angles.z, piranhaVO.launchAngle, launchT);
				myTransform.eulerAngles = angles;
				yield return 0;
				// Stops without biting if the piranha died or was deactivated during the wait.
				if (isDead || !isActive) yield break;
				launchT = (Time.time - startTime) / (endTime - startTime);
			}
		}
		else
		{
			angles.z = piranhaVO.launchAngle;
			myTransform.eulerAngles = angles;
		}
		
		PlayBiteAnim();
	}

	public void PlaySwimAnim()
	{
		PlayAnimation(animSwim, false);
		currentAnim.animCompleteDelegate = null;
	}

	/// <summary>
	/// The cross product of forward and the wave normal gives a direction along the wave. Zeroing
	/// the quaternion's x and y keeps only the roll part, and Slerp eases toward it at
	/// rotationDamping.
	/// </summary>
	public void RotatePiranha(Vector3 waveNormal)
	{
		Vector3 forward = Vector3.Cross(myTransform.forward, waveNormal);
		Quaternion wantedRotation = Quaternion.LookRotation(forward);	
		wantedRotation.x = 0f;
		wantedRotation.y = 0f;
		
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, wantedRotation, Time.deltaTime * piranhaVO.rotationDamping);
	}

	/// <summary>
	/// Ignored before the first Reset, while already active or when the guy is dead. A vo that is
	/// not a PiranhaVO leaves the piranha inactive.
	/// </summary>
	public override void Send(BaseVO vo, float difficultyFactor, int xOffset)
	{
		if (!initialized || isActive || guy.IsDead()) return;

		piranhaVO = vo as PiranhaVO;
		_vo = vo as PiranhaVO;
		_difficultyFactor = difficultyFactor;

		if (piranhaVO == null) return;

		myTransform.localScale = Vector3.one * _vo.scaleFactor;
		myTrailRenderer.startWidth = baseTrailWidths.x * _vo.scaleFactor;
		myTrailRenderer.endWidth = baseTrailWidths.y * _vo.scaleFactor;
		
		isActive = true;
		isDead = false;
		nextLaunchTime = Time.time;
		isLaunching = false;
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		PlaySwimAnim();
		
		Vector3 spawnPos = myTransform.position;
		// World position of the right screen edge at the camera's z.
		Vector3 screenPos = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0f, cameraControl.GetPosition().z));
		// Spawns just inside the right edge. With the edge at x 1000, width 100 and scale 2, x =
		// 1000 - 100 - screenXOffsetSpawn - xOffset.
		spawnPos.x = screenPos.x - currentAnim.width * myTransform.localScale.x * 0.5f - screenXOffsetSpawn - xOffset;
		myTransform.position = spawnPos;
		myWaterLine = piranhaVO.waterLine;
		touchedBoat = false;
		timeInvisible = 0;
		launchCount = 0;
	}
	
	/// <summary>
	/// Tints every animation with the color times the value object's tint, only while active.
	/// </summary>
	public override void SetColor(Color color)
	{
		if (isActive && initialized)
		{
			myColor = color * _vo.tint;
			for(int i=0; i < animationList.Length; i++)
			{
				animationList[i].color = myColor;
			}
		}
	}

	public override bool IsActive()
	{
		return isActive;
	}

	////////////////////////
	// Private Methods
	///////////////////////
	
	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse)
	{
		// Early out
		if (newAnim == currentAnim && newAnim.isPlaying) 
		{
			return;
		}
		
		// Deactivates the previous animation's object so only one sprite animation object is
		// shown.
		StopAnimation(currentAnim);
		currentAnim = newAnim;
		if (currentAnim == null) return;
		currentAnim.gameObject.SetActiveRecursively(true);
		
		currentAnim.playReverse = reverse;
		int frame = reverse ? currentAnim.frames - 1 : 0;
		currentAnim.Play(frame);
	}
	
	/// <summary>
	/// Clears the callback, stops the animation and deactivates its object; a null animation is
	/// skipped.
	/// </summary>
	private void StopAnimation(CharSpriteAnimation anim)
	{
		if (anim != null)
		{
			anim.animCompleteDelegate = null;
			anim.Stop();
			anim.gameObject.SetActiveRecursively(false);
		}
	}

	public void OnHandleTriggerStay(CollisionData data)
	{
		OnHandleTriggerStay(data.other);
	}

	/// <summary>
	/// Called for each overlapping frame, so each handler keeps flags against repeats. A dead
	/// piranha ignores every contact.
	/// </summary>
	public void OnHandleTriggerStay(Collider other)
	{
		if (isDead) return;

		CollisionHelper.CollisionLayer layer = (CollisionHelper.CollisionLayer)other.gameObject.layer;
		switch(layer)
		{
		case CollisionHelper.CollisionLayer.layer_attack:
			HandleAttackCollision();
			break;
		case CollisionHelper.CollisionLayer.layer_guy:
			HandleGuyCollision();
			break;
		case CollisionHelper.CollisionLayer.layer_boat:
			HandleBoatCollision();
			break;
		case CollisionHelper.CollisionLayer.layer_laser:
			HandleLaserCollision();
			break;
		default: break;
		}
	}

	private void HandleLaserCollision()
	{
		// Only the first laser contact records a position.
		if (!lasered)
		{
			lasered = true;
			gotLaseredPos = myTransform.position;
		}
	}

	private void HandleBoatCollision()
	{
		// No kill during the shark chase or while the guy plays his hurt animation.
		if (mUpdateData.boatIsSharkChase || guy.IsHurtAnim()) return;

		// The boat kills the piranha if it is on the water, falling this frame or last, or if the
		// piranha is rising.
		if (boat.IsOnWater() || boat.GetBoatFallSpeed() < 0 || boat.GetLastBoatFallSpeed() < 0 || myRigidbody.velocity.y > 0)
		{
			PlayJumpKill(new Vector3(myTransform.position.x, myTransform.position.y + 50.0f, myTransform.position.z));
		}
	}

	private void HandleGuyCollision()
	{
		// While the guy cannot be hurt, the contact only clears flashed.
		if (mUpdateData.guyIsInvincible ||
		    mUpdateData.guyIsDead ||
		    mUpdateData.guyIsStickyAnim ||
		    mUpdateData.guyIsHeartAnim ||
		    guy.IsInvincible())
		{
			flashed = false;
			return;
		}
	
		if (flashed || touchedBoat) return;
		// Freezes time for holdTime, then flashes the screen, shakes the camera, damages the guy,
		// plays a sound and vibrates.
		TimeScaling.SetTimeScale(0,piranhaVO.holdTime);
		flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_DAMAGE);
		flashed = true;
		cameraControl.ShakeCamera();
		guy.TakeDamage(_vo.attackDamage, "piranha");
		sfxManager.PlayPiranhaBite();
		
		touchedBoat = true;
		Vibration.PlayVibration();
	}
	
	private void HandleAttackCollision()
	{
		// Only the bang frame of the paddle whack hits. A high whack sends the piranha flying; any
		// other whack makes it fall.
		if (mUpdateData.guyIsPaddleWhackBangFrame)
		{
			sfxManager.PlayAttackHitPiranha();
			sparkManager.PlaySpark(myTransform.position);
			sparkManager.PlayDirectionalParticle(myTransform.position);
			sparkManager.PlaySecondaryParticle(myTransform.position);
			sparkManager.PlayEnemySplashHitSpark(myTransform.position);
			sparkManager.PlayHitScore(myTransform.position, piranhaVO.points, true);
			if (mUpdateData.guyIsWhackHighAnim)
			{
				PlayFlyingDeadAnim(new Vector3(myTransform.position.x, myTransform.position.y + 50.0f, myTransform.position.z));
			}
			else
			{
				PlayDeadAnim(new Vector3(myTransform.position.x, myTransform.position.y + 50.0f, myTransform.position.z));
			}
			TimeScaling.SetTimeScale(gameEngine.attackScale,gameEngine.attackScaleDuration);
			StartCoroutine(Shake(gameEngine.attackScaleDuration, 5.0f));
		}
	}

	/// <summary>
	/// Gives every animation the same depth; the manager passes a distinct depth per piranha.
	/// </summary>
	public override void SetSpriteDepth(int val)
	{
		for(int i=0; i < numAnimations; ++i) 
		{
			animationList[i].depth = val;
		}
	}
}
