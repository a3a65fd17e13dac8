/*
 * Drives one pooled pufferfish enemy. Send places it near the right screen edge and activates it,
 * and MyUpdate moves it left along the wave surface while the game state is GAME. It inflates near
 * the boat or at random. It damages the guy on contact unless he is protected, and it dies from a
 * paddle hit, a boat landing on it, or when a laser that grabbed it stops. Trigger contacts are
 * routed to a handler by the other collider's layer. A death counts a kill and bursts pop cans
 * through PopCanManager, and once the current animation has stayed off-screen for over a second,
 * Reset parks it for reuse. Awake caches the animations and Start looks up scene objects by name,
 * so both must have run before Send.
 */
using UnityEngine;

public class Pufferfish : EntityBase {

	public string[] animNames;
	
	/// <summary>
	/// Tuning for the current spawn: swim rate, waterline, spike distance, damage, points and coin
	/// count are all read from it. Awake gives it a default instance, and each Send replaces it.
	/// </summary>
	private PufferfishVO pufferfishVO;
	
	private Rigidbody myRigidbody;
	
	private GameStateManager gameStateManager;
	
	// Script References
	private Boat boat;
	private CameraLogic cameraControl;
	private ScreenFlash flash;
	
	private Camera cameraCamera;
	private Guy guy;
	private GameEngine gameEngine;
	private SfxManager sfxManager;
	private Water water;
	private SparkManager sparkManager;
	private PopCanManager popCanManager;
	private GameManager gameManager;
	
	/// <summary>
	/// Cached once in Start and used only to find the right screen edge when spawning.
	/// </summary>
	private float cameraPixelWidth;
	/// <summary>
	/// Base height of the water, read once in Start. The per-frame wave height is added to it.
	/// </summary>
	private float waterPositionY;
	
	private CharSpriteAnimation animSwim, animSpike, animSpikeToSwim;
	private CharSpriteAnimation currentAnim;
	
	private CharSpriteAnimation[] animationList;
	
	/// <summary>
	/// isActive means the fish is in play and not free in the pool. isDead stops swimming and makes
	/// trigger contacts ignored. isSpiking means it is inflated.
	/// </summary>
	private bool isActive;
	private bool isDead;
	private bool isSpiking;
	
	private Color myColor;
	
	private int numAnimations = 0;

	/// <summary>
	/// Seconds the current animation has been continuously invisible. Any visible frame zeroes it.
	/// </summary>
	private float timeInvisible;

	private Vector3 pufferfishNormal;
	private float pufferfishWaveForce;
	private Vector3 dragForces;
	private Vector3 dragDirection;


	public void Awake() 
	{
		pufferfishVO = new PufferfishVO();
		
		myTransform = transform;
		
		// The visible sprites live on this child, which is moved and rotated separately from the
		// root. Its z is set to the pufferfish draw layer.
		animTransform = myTransform.Find("PufferfishAnims");
		Vector3 pos = animTransform.position;
		pos.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Pufferfish);
		animTransform.position = pos;
		
		
		animSwim = animTransform.Find("puffer_swim").GetComponent<CharSpriteAnimation>();
		animSpike = animTransform.Find("puffer_puff").GetComponent<CharSpriteAnimation>();
		
		// Gathers every sprite animation under the child, swim and puff included, so Reset,
		// SetColor and SetSpriteDepth can treat them all alike.
		animationList = animTransform.GetComponentsInChildren<CharSpriteAnimation>();
		numAnimations = animationList.Length;
		
		
		myRigidbody = myTransform.rigidbody;
		
	}
	
	// Use this for initialization
	public void Start () 
	{
		sfxManager = SfxManager.instance;
		
		// These lookups need scene objects named exactly "Boat", "Camera", "GameEngine" and so on.
		// A missing one fails here, not later.
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		flash = cameraControl.GetComponent<ScreenFlash>(); 
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		water = GameObject.Find("Water").GetComponent<Water>();
		sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		
		cameraCamera = cameraControl.GetCamera();
		cameraPixelWidth = cameraCamera.pixelWidth;
		
		waterPositionY = water.GetPosition().y;
		
		myColor = Color.white;
	}

	/// <summary>
	/// Parks the fish far off to the left at x = -12000 with gravity off, no velocity and its body
	/// asleep, and clears every state flag so IsActive reports it free again. Each animation is
	/// stopped, which also deactivates its object, and gets a shader chosen by whether the sprite
	/// has alpha.
	/// </summary>
	public override void Reset() 
	{
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.Sleep();
		
		myTransform.position = new Vector3(-12000f, 0f, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Pufferfish));
		myTransform.localRotation = Quaternion.identity;
		
		animTransform.localPosition = Vector3.zero;
		animTransform.localRotation = Quaternion.identity;
		
		isActive = false;
		isDead = false;
		isSpiking = false;
		lasered = false;
		gotLaseredPos = Vector3.zero;
		timeInvisible = 0.0f;
		
		for (int i = 0; i < numAnimations; i ++) 
		{
			StopAnimation(animationList[i]);
			animationList[i].materialShader = (animationList[i].hasAlpha) ? "Waves/Sprites Geometry Enemies" : "Waves/GLES2/Sprites Geometry Enemies - GLES2";
		}
	}

	public override void MyUpdate(ref UpdateData updateData) 
	{
		if (gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME) 
		{
			if (!isActive || currentAnim == null) {
				return;
			}
			
			// The collision handlers run outside this method and read the boat and guy flags from
			// this stored copy of the latest frame's data.
			mUpdateData = updateData;
			
			// While the laser holds it, the fish jitters within plus or minus 5 units on each axis
			// around the point of first contact. When the guy stops lasering, it dies.
			if (lasered) {
				if (guy.IsLasering()) {
					myTransform.position = new Vector3(gotLaseredPos.x + 10f * (Random.value - 0.5f), gotLaseredPos.y + 10f * (Random.value - 0.5f), gotLaseredPos.z + 10f * (Random.value - 0.5f));
				}
				else {
					lasered = false;
					PlayDeadAnim();
				}
			}
			else if (!isDead) {
				// Speed of the scrolling world (negative means leftward) plus the fish's own swim
				// rate. With waveSpeed 200, boatSpeed 100, speed factor 1, swimRate 50 and
				// difficulty 1, worldSpeed = -300 and swimSpeed = -250, so it moves left 250 units
				// per second.
				float worldSpeed = -updateData.waveSpeed - updateData.boatSpeed * boat.GetBoatSpeedFactor();
				float swimSpeed = worldSpeed + pufferfishVO.swimRate * _difficultyFactor;
				
				Vector3 tempPos = myTransform.position;
				tempPos.x += swimSpeed * Time.smoothDeltaTime;
				// Height follows the wave at the new x, sunk by waterLine below the surface. Send
				// sets no y, so the first update puts the fish on the water.
				tempPos.y = water.GetWaveY(tempPos.x) + waterPositionY - pufferfishVO.waterLine;
				
				// Inflates in three cases. It stays inflated while its x is still left of the boat
				// x plus half spikeProximity. It inflates when its x lies right of a point a
				// random fraction of spikeProximity left of the boat. It also inflates on a 0.1%
				// chance per frame. Otherwise an inflated fish deflates and a deflated one keeps
				// swimming.
				if ((isSpiking && tempPos.x < updateData.boatAnimPosition.x + pufferfishVO.spikeProximity * 0.5f) || 
					tempPos.x > updateData.boatAnimPosition.x - pufferfishVO.spikeProximity * Random.value || 
					Random.value < 0.001f) {
					PlaySpikeAnim();
				}
				else if (isSpiking) {
					PlaySpikeToSwimAnim();
				}
				else {
					PlaySwimAnim();
				}
				
				myTransform.position = tempPos;
			}
			else if (currentAnim.isVisible) {
				animTransform.Rotate(-Vector3.forward * Time.deltaTime * pufferfishVO.rotateRate);
				myRigidbody.useGravity = true;
			}
			
			// Over one second off-screen returns the fish to the pool. The timer uses scaled time,
			// so a time scale of 0 holds it.
			if (!currentAnim.isVisible) {
				timeInvisible += Time.deltaTime;
				if (timeInvisible > 1.0f) {
					Reset();
				}
			}
			else {
				timeInvisible = 0.0f;
			}
		}
	}

	private bool lasered = false;
	private Vector3 gotLaseredPos = Vector3.zero;
	
	/// <summary>
	/// Only the first laser contact records a position, so the jitter stays centred on that spot.
	/// </summary>
	private void HandleLaserCollision() {
		if (!lasered) {
			lasered = true;
			gotLaseredPos = animTransform.position;
		}
	}

	/// <summary>
	/// A boat kill needs the boat off the water by either check and falling by either its current
	/// or its last fall speed, which means it is landing on the fish. Shark chases ignore contact.
	/// </summary>
	private void HandleBoatCollision() {
		
		if (mUpdateData.boatIsSharkChase) {
			return;
		}

		if (!boat.IsOnWater() || !mUpdateData.boatIsOnWater) {
			if (boat.GetBoatFallSpeed() < 0 || boat.GetLastBoatFallSpeed() < 0) {
				PlayJumpKill();
			}
		}
	}
	
	/// <summary>
	/// Damage is skipped while the guy is protected or busy, or while the boat is airborne.
	/// Otherwise time freezes for holdTime and the screen flashes, shakes and vibrates as the
	/// damage applies.
	/// </summary>
	private void HandleGuyCollision()
	{
		// Special checks
		if (!mUpdateData.boatIsOnWater || 
			mUpdateData.guyIsInvincible || 
			mUpdateData.guyIsDead || 
			mUpdateData.guyIsStickyAnim || 
			mUpdateData.guyIsHeartAnim || 
			boat.IsJumping() || 
			guy.IsInvincible()) {
			return;
		}
		
		TimeScaling.SetTimeScale(0,pufferfishVO.holdTime);
		flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_DAMAGE);
		cameraControl.ShakeCamera();
		guy.TakeDamage(pufferfishVO.attackDamage, "puffer");
		Vibration.PlayVibration();
	}

	private void HandleAttackCollision()
	{
		// Only the bang frame of a paddle whack kills. Contact on other frames of the attack does
		// nothing.
		if (mUpdateData.guyIsPaddleWhackBangFrame) {
			PlayDeadAnim();
			
			sfxManager.PlayAttackHit();	
			sfxManager.PlaySfxPufferDeflate();
			
			sparkManager.PlaySpark(animTransform.position);
			sparkManager.PlayHitScore(animTransform.position, pufferfishVO.points, true);
			sparkManager.PlayDirectionalParticle(animTransform.position);
			sparkManager.PlaySecondaryParticle(animTransform.position);
			sparkManager.PlayEnemySplashHitSpark(animTransform.position);
			
			// Slows time for the kill hit and shakes for the same duration.
			TimeScaling.SetTimeScale(gameEngine.attackScale,gameEngine.attackScaleDuration);
			StartCoroutine(Shake(gameEngine.attackScaleDuration, 5));
		}
	}
	
	/// <summary>
	/// The isDead guard makes the kill count and the coin burst happen once per life, even though
	/// trigger contacts repeat every frame.
	/// </summary>
	public void PlayDeadAnim() {
		if (isDead) {
			return;
		}

		isDead = true;
		PlaySpikeToSwimAnim();

		// Effects and coins start 50 units above the fish's root position.
		Vector3 sparkPos = new Vector3(myTransform.position.x, myTransform.position.y + 50, myTransform.position.z);
		
		sparkManager.PlaySpark(sparkPos);

		currentAnim.Stop(true, -1);
		
		gameManager.IncrementKills();
		
		SpawnCoin(sparkPos);
	}
	
	/// <summary>
	/// Same once-only guard as PlayDeadAnim. In addition it notifies the boat, plays the jump sound
	/// and shows the score popup.
	/// </summary>
	public void PlayJumpKill() {
		if (isDead) {
			return;
		}

		isDead = true;
		boat.JumpKill();
		

		sfxManager.PlayJumpHit();

		Vector3 sparkPos = new Vector3(myTransform.position.x, myTransform.position.y + 50, myTransform.position.z);
		
		sparkManager.PlaySpark(sparkPos);
		sparkManager.PlayHitScore(myTransform.position, pufferfishVO.points, true);
		
		TimeScaling.SetTimeScale(gameEngine.attackScale,gameEngine.attackScaleDuration);
		StartCoroutine(Shake(gameEngine.attackScaleDuration, 5));

		currentAnim.Stop(true, -1);

		gameManager.IncrementKills();
		
		SpawnCoin(sparkPos);
	}
	
	/// <summary>
	/// Bursts numSpawnedCoins cans from the position with PopCanManager's default velocity. Fewer
	/// appear if its pool is full.
	/// </summary>
	public void SpawnCoin(Vector3 pos) {
		popCanManager.SendGroup(pos, pufferfishVO.numSpawnedCoins);
	}
	
	/// <summary>
	/// Inflation and its sound start only on the transition into spiking.
	/// </summary>
	public void PlaySpikeAnim() {
		if (!isSpiking) {
			PlayAnimation(animSpike, false);
			
			isSpiking = true;
			sfxManager.PlaySfxPufferInflate();
		}
	}
	

	/// <summary>
	/// Deflating plays the same puff animation in reverse, from its last frame back to its first.
	/// </summary>
	public void PlaySpikeToSwimAnim() {
		if (isSpiking) {
			isSpiking = false;
			sfxManager.PlaySfxPufferDeflate();
			PlayAnimation(animSpike, true);
		}
	}
	
	public void PlaySwimAnim() {
		isSpiking = false;
		PlayAnimation(animSwim, false);
	}
	
	/// <summary>
	/// Returns the animated child, not the root, so callers get the visible position, which differs
	/// from the root while dead or lasered.
	/// </summary>
	public Transform GetTransform() {
		return animTransform;
	}

	public void RotatePufferfish(Vector3 waveNormal) 
	{	
		// Zeroing x and y of the look rotation leaves only its z and w parts, so the target is a
		// turn about the z axis. Each call blends a fraction deltaTime times rotationDamping
		// toward it.
		Vector3 rotateAxis = Vector3.Cross(animTransform.forward, waveNormal);
		Quaternion newWaveRotation = Quaternion.LookRotation(rotateAxis);
		newWaveRotation.x = 0.0f;
		newWaveRotation.y = 0.0f;
		
		animTransform.rotation = Quaternion.Slerp(animTransform.rotation, newWaveRotation, Time.deltaTime * pufferfishVO.rotationDamping);
	}
	
	public override void Send(BaseVO vo, float difficultyFactor, int xOffset)
	{
		// A fish already in play, or any fish while the guy is dead, ignores the send. A value
		// object that is not a PufferfishVO ends the send before activation.
		if (guy.IsDead() || isActive) {
			return;
		}
		
		pufferfishVO = vo as PufferfishVO;
		_vo = vo as PufferfishVO;
		_difficultyFactor = difficultyFactor;
		
		if (pufferfishVO == null) {
			return;
		}
		
		myTransform.localScale = Vector3.one * pufferfishVO.scaleFactor;
		
		isActive = true;
		isDead = false;
		
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		
		PlaySwimAnim();
		
		Vector3 eulerAngle = transform.eulerAngles;
		eulerAngle.z = 0.0f;
		transform.eulerAngles = eulerAngle;
		
		// Spawn x is the right screen edge minus half the scaled sprite width, screenXOffsetSpawn
		// and xOffset. With the edge at 1000, width 200, scale 1.5, screenXOffsetSpawn 20 and
		// xOffset 0, x = 1000 - 150 - 20 = 830.
		Vector3 spawnPoint = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0, cameraControl.GetPosition().z));
		Vector3 tempPos = myTransform.position;
		tempPos.x = spawnPoint.x - (currentAnim.width * myTransform.localScale.x * 0.5f) - screenXOffsetSpawn - xOffset;
		myTransform.position = tempPos;

		timeInvisible = 0.0f;
	}

	/// <summary>
	/// Colours apply only while active. The incoming colour is multiplied by the tuning tint, so
	/// white yields the tint itself.
	/// </summary>
	public override void SetColor(Color color) {
		if (isActive)
		{
			myColor = color * pufferfishVO.tint;

			for (int i = 0; i < animationList.Length; i++)
			{
				animationList[i].color = myColor;
			}
		}
	}

	public void WavePush(float waveForce) {
		
		// Pushes left with a force of waveForce times wavePushbackFactor.
		myRigidbody.AddForce(Vector3.right * -waveForce * pufferfishVO.wavePushbackFactor);

	}


	public override bool IsActive() {
		return isActive;
	}
	
	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse) 
	{
		// Asking for the animation that is already playing does nothing, so the per-frame calls
		// from MyUpdate don't restart it.
		if (newAnim == currentAnim && newAnim.isPlaying) {
			return; 
		}

		StopAnimation(currentAnim);
		
		currentAnim = newAnim;
		
		if (currentAnim == null) {
			return;
		}
		
		currentAnim.gameObject.SetActiveRecursively(true);	
		currentAnim.playReverse = reverse;
		// A reversed animation starts on its last frame.
		currentAnim.Play(reverse ? currentAnim.frames - 1 : 0);
	}
	
	private void StopAnimation(CharSpriteAnimation anim) {
		
		if (anim != null) {
			// Clears any completion callback and deactivates the object, so a stopped animation
			// neither fires nor shows.
			anim.animCompleteDelegate = null;
			anim.Stop(false, 0);
			anim.gameObject.SetActiveRecursively(false);	
		}
	}
	private UpdateData mUpdateData;
	public void OnHandleTriggerStay(CollisionData data) {
		OnHandleTriggerStay(data.other);
	}
	
	/// <summary>
	/// Dead fish ignore every contact. Layers other than attack, guy, boat and laser are ignored.
	/// </summary>
	public void OnHandleTriggerStay(Collider other) 
	{

		if (isDead) {
			return ;
		}
		
		switch ((CollisionHelper.CollisionLayer) other.gameObject.layer) 
		{
			case CollisionHelper.CollisionLayer.layer_attack :
				HandleAttackCollision();
				break;
			case CollisionHelper.CollisionLayer.layer_guy :
				HandleGuyCollision();
				break;
			case CollisionHelper.CollisionLayer.layer_boat :
				HandleBoatCollision();
				break;
			case CollisionHelper.CollisionLayer.layer_laser :
				HandleLaserCollision();
				break;
		}	
	}
	
	/// <summary>
	/// Every animation gets the same depth. PufferfishManager passes the base pufferfish depth plus
	/// the pool index.
	/// </summary>
	public override void SetSpriteDepth(int val) {
		for (int i = 0; i < numAnimations; i ++) {
			animationList[i].depth = val;
		}
	}
}
