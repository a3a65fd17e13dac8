/*
 * Pooled jellyfish enemy. Send activates it from a JellyfishVO, scales it and places it relative
 * to the camera's right edge. While the game state is GAME, MyUpdate drifts it along x by wave
 * speed, boat speed and drift rate, and sets y from the wave height plus myWaterLine. The swim
 * animation replays on a timer, and its frame callback raises myWaterLine to the surface line.
 * After surfaceTime at the surface it sinks. OnHandleTriggerStay dispatches on the other
 * collider's layer to paddle, guy, boat-stomp and laser handling. Every death path goes through
 * PlayDeadAnim, and Reset parks and deactivates it after three seconds out of view.
 */
using UnityEngine;

public class Jellyfish : EntityBase {

	private   JellyfishVO				jellyfishVO;
	private   Rigidbody					myRigidbody;
	private   GameStateManager			gameStateManager;
	private   SfxManager				sfxManager;
	private   GameEngine				gameEngine;
	private   GameManager				gameManager;
	private   Boat						boat;
	private   CameraLogic				cameraControl;
	private   Guy						guy;
	private   Water						water;
	private   SparkManager				sparkManager;
	private   PopCanManager				popCanManager;

	private   Camera					cameraCamera;
	private   float 					cameraPixelWidth;
	
	private   float						waterPositionY;
	
	private   bool						isDead;
	private   CharSpriteAnimation		animSwim;
	private   float						myTime;
	private   float						mySurfaceTime;
	private   float						timeInvisible;
	
	/// <summary>
	/// While lasered, the jellyfish jitters within ±5 units of gotLaseredPos for as long as the guy
	/// keeps lasering.
	/// </summary>
	private   bool						lasered = false;
	private   Vector3					gotLaseredPos;

	/// <summary>
	/// Vertical phase flags: moveUp while rising, isAtSurface while waiting, moveDown while
	/// sinking.
	/// </summary>
	private   bool						isAtSurface;
	private   bool						isActive;
	private   bool						moveUp;
	private   bool						moveDown;
	private   Color						myColor;
	/// <summary>
	/// Offset added to the wave height to give the y position.
	/// </summary>
	private   float						myWaterLine;
	
	private   float						myPositionLeft;
	private   float						myPositionRight;
	private   float						myPositionTop;
	private   float						myPositionBottom;
	private   float						boatSpeedFactor;
	
	private   UpdateData				mUpdateData;
	private   Collider					mCollider;

	//--------------------------------------
	// INITIALIZATION
	//--------------------------------------
	
	public void Awake(){
		jellyfishVO = new JellyfishVO();
		myRigidbody = rigidbody;
		myTransform = transform;
		myColor = Color.white;
		animTransform = myTransform.FindChild("JellyfishAnims");
		animSwim = animTransform.Find("jellyfish_swim").GetComponent<CharSpriteAnimation>();
		mCollider = GetComponentInChildren<Collider>();
		isAtSurface = false;
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		water = GameObject.Find("Water").GetComponent<Water>();
		sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		myTime = 0.0f;
		mySurfaceTime = 0.0f;
		timeInvisible = 0.0f;
		moveUp = false;
		moveDown = false;
		isDead = false;
		isActive = false;
		mCollider.enabled = false;
	}

	public void Start(){
		sfxManager = SfxManager.instance;
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		waterPositionY = water.GetPosition().y;
		cameraCamera = cameraControl.GetCamera();
		cameraPixelWidth = cameraCamera.pixelWidth;
		animSwim.materialShader = animSwim.hasAlpha ? "Waves/Sprites Geometry Enemies" : "Waves/GLES2/Sprites Geometry Enemies - GLES2";
	}

	public override void MyUpdate(ref UpdateData updateData){
		// Outside GAME or while inactive, nothing moves and the invisibility timer is also frozen.
		if(	gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME || !isActive ) return;
		if(!isDead){
			if(lasered){
				if(guy.IsLasering()){
					myTransform.position = new Vector3(gotLaseredPos.x+10.0f*(Random.value-.5f), gotLaseredPos.y+10.0f*(Random.value-.5f), gotLaseredPos.z+10.0f*(Random.value-.5f));
				}else{
					lasered = false;
					// Death happens only once the laser stops, with the coin spawn point 50 units
					// above the current position.
					Lasered(new Vector3(myTransform.position.x, myTransform.position.y+50.0f, myTransform.position.z));
				}
			}else{

				// The trigger handlers read this cached copy between updates. It is refreshed only
				// in this branch, so while lasered or dead they see the last copy.
				mUpdateData = updateData;

				float waterYWithOffset = water.GetWaveY(myTransform.position.x) + waterPositionY;
				// Example: waveSpeed 100, boatSpeed 50, speed factor 1, driftRate 20 and
				// difficulty 1.5 give -100 - 50 + 30 = -120 units per second, so the jellyfish
				// moves left.
				float ourDownWaterOffset = -updateData.waveSpeed - (updateData.boatSpeed * boat.GetBoatSpeedFactor());
				float ourSpeed = ourDownWaterOffset + (jellyfishVO.driftRate * _difficultyFactor);
				Vector3 position = myTransform.position;
				position.x += ourSpeed*Time.smoothDeltaTime;
				position.y = waterYWithOffset + myWaterLine;
				myTransform.position = position;

				animSwim.frameDelegate = MyFrameDelegate;
				// The swim animation restarts every swimRate seconds, timed with smoothDeltaTime.
				if(myTime > jellyfishVO.swimRate){
					animSwim.Play();
					myTime = 0.0f;
				}
				myTime += Time.smoothDeltaTime;
				if(isAtSurface){
					if(mySurfaceTime > jellyfishVO.surfaceTime){
						moveDown = true;
						moveUp = false;
						isAtSurface = false;
					}
					// The surface wait is timed with Time.deltaTime, unlike the other timers.
					mySurfaceTime += Time.deltaTime;
				}else if(moveDown){
					// Nothing stops the sinking; the invisibility timeout below recycles the
					// jellyfish.
					myWaterLine -= jellyfishVO.sinkRate*Time.smoothDeltaTime;
				}
			}
		}
		// This also runs for dead jellyfish. Three seconds continuously out of view triggers
		// Reset, and any visible frame zeroes the timer.
		if(!animSwim.isVisible && isActive){
			timeInvisible += Time.deltaTime;
			if(timeInvisible > 3.0f){
				Reset();
			}
		}else{
			timeInvisible = 0.0f;
		}
	}

	public override bool IsVisible(){
		return animSwim.isVisible;
	}

	public override void Send(BaseVO vo, float difficultyFactor, int xOffset){
		// check if already active
		if( isActive || guy.IsDead() ){
			return;
		}

		// set vo
		jellyfishVO = vo as JellyfishVO;
		_vo = vo as JellyfishVO;
		_difficultyFactor = difficultyFactor;

		// return if vo not valid
		if( jellyfishVO == null ){
			return;
		}

		// set active
		myTransform.localScale = Vector3.one * jellyfishVO.scaleFactor;
		isActive = true;
		mCollider.enabled = true;
		animSwim.Play();
	
		// set starting position
		myWaterLine = jellyfishVO.waterLine + jellyfishVO.waterLineSpawnOffset;
		// World point at the camera's right pixel edge, which is used as the spawn reference.
		Vector3 cameraSpawnPos = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0.0f, cameraControl.GetPosition().z));
		Vector3 newPos = myTransform.position;
		// Example: edge x 1000, sprite width 200, scale 0.5, screenXOffsetSpawn 30 and xOffset 10
		// give 1000 - 50 - 30 - 10 = 910.
		newPos.x = cameraSpawnPos.x - animSwim.width*myTransform.localScale.x*0.5f - screenXOffsetSpawn - xOffset;
		newPos.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Jellyfish);
		// y is the water line alone until the first update adds the wave height.
		newPos.y = myWaterLine;
		myTransform.position = newPos;
		myRigidbody.WakeUp();
	}

	/// <summary>
	/// Rising happens only on frames 32–41 of the swim animation and only while moveUp is set, at
	/// swimRate units per second. Reaching waterLine clamps the value and starts the surface wait
	/// with its timer zeroed.
	/// </summary>
	public void MyFrameDelegate(CharSpriteAnimation spr, int frame){
		if(frame >= 32 && frame < 42 && !isDead && moveUp){
			myWaterLine += jellyfishVO.swimRate * Time.smoothDeltaTime;
			if(myWaterLine >= jellyfishVO.waterLine){
				myWaterLine = jellyfishVO.waterLine;
				isAtSurface = true;
				moveUp = false;
				mySurfaceTime = 0.0f;
			}
		}
	}

	public void SpawnCoin(Vector3 pos){
		popCanManager.SendGroup(pos, jellyfishVO.numSpawnedCoins);
	}

	/// <summary>
	/// Parks the jellyfish far off-screen at x = -12000, disables the collider and sleeps the
	/// rigidbody. It also sets moveUp so the next send rises from its spawn line.
	/// </summary>
	public override void Reset(){
		myRigidbody.useGravity = false;
		myRigidbody.velocity = Vector3.zero;
		myTransform.position = new Vector3(-12000.0f, 0.0f, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Jellyfish));
		myTransform.localRotation = Quaternion.identity;
		animTransform.localPosition = Vector3.zero;
		animTransform.localRotation = Quaternion.identity;
		animSwim.Stop();
		myTime = 0.0f;
		timeInvisible = 0.0f;
		mySurfaceTime = 0.0f;
		moveUp = true;
		moveDown = false;
		isDead = false;
		isActive = false;
		isAtSurface = false;
		mCollider.enabled = false;
		lasered = false;
		gotLaseredPos = Vector3.zero;
		myRigidbody.Sleep();
	}

	public override void SetColor(Color color){
		// Color changes apply only while the sprite is shown and are multiplied by the VO tint.
		if(animSwim.showSprite){
			myColor = color * jellyfishVO.tint;
			animSwim.color = myColor;
		}
	}

	public override bool IsActive(){
		return isActive;
	}

	/// <summary>
	/// Each death path returns if already dead, so a jellyfish dies at most once per activation.
	/// </summary>
	public void HitGuy(Vector3 sparkPos){
		if(isDead) return;
		PlayDeadAnim();
		sfxManager.PlaySfxGuyZap();
		boat.Zap(jellyfishVO.attackDamage);
	}
	public void Lasered(Vector3 sparkPos){
		if(isDead) return;
		PlayDeadAnim();
		SpawnCoin(sparkPos);
	}
	public void PlayJumpKill(Vector3 sparkPos){
		if(isDead) return;
		PlayDeadAnim();
		boat.JumpKill();
		sfxManager.PlayJumpHit();
		sfxManager.PlayJellyfishDeath();
		// spawn spark
		sparkManager.PlaySpark(sparkPos);
		sparkManager.PlayHitScore(animTransform.position, jellyfishVO.points, true);
		myWaterLine = jellyfishVO.waterLine;
		// slowmo and shake for attackScaleDuration
		TimeScaling.SetTimeScale(gameEngine.attackScale, gameEngine.attackScaleDuration);
		StartCoroutine(Shake(gameEngine.attackScaleDuration, 5.0f));
		// spawn coins
		SpawnCoin(sparkPos);
	}

	/// <summary>
	/// Disabling the collider stops further trigger events. With gravity on, the rigidbody carries
	/// the body down, because MyUpdate skips the movement block once isDead is set.
	/// </summary>
	private void PlayDeadAnim(){
		isDead = true;
		mCollider.enabled = false;
		moveUp = false;
		isAtSurface = false;
		moveDown = true;
		animSwim.Stop(true, -1);
		myRigidbody.useGravity = true;
	}

	public void OnHandleTriggerStay(CollisionData data){
		OnHandleTriggerStay(data.other);
	}
	
	public void OnHandleTriggerStay(Collider other){
		// Contacts are ignored while the cached data says the guy is dead or playing the sticky or
		// heart animation.
		if( mUpdateData.guyIsDead || mUpdateData.guyIsStickyAnim || mUpdateData.guyIsHeartAnim ){ return; }
		switch(other.gameObject.layer){
		case (int)CollisionHelper.CollisionLayer.layer_attack:
			// A paddle hit does not kill. It plays effects, increments kills and nudges the
			// animation child left. _attackTime plus _attackDelay throttles repeats while the
			// trigger stays in contact.
			if(mUpdateData.guyIsPaddleWhackBangFrame && Time.time > _attackTime && !isDead){
				_attackTime = Time.time + _attackDelay;
				sfxManager.PlayAttackHitJellyfish();
				sparkManager.PlaySpark(animTransform.position);
				sparkManager.PlayEnemySplashHitSpark(animTransform.position);
				gameManager.IncrementKills();
				Vector3 newPos = animTransform.position;
				newPos.x -= 0.25f; // push back 1/4 pixel
				animTransform.position = newPos;
			}
			break;
		case (int)CollisionHelper.CollisionLayer.layer_guy:
			// Touching the guy zaps only when he isn't invincible and the boat is on water, not
			// about to land and not jumping.
			if(!mUpdateData.guyIsInvincible && !mUpdateData.boatIsAboutToLand && mUpdateData.boatIsOnWater && !boat.IsJumping()){
                HitGuy(new Vector3(animTransform.position.x, animTransform.position.y+50.0f, animTransform.position.z));
            }
			break;
		case (int)CollisionHelper.CollisionLayer.layer_boat: // Player -jump down
			// A stomp counts when the boat is off the water by either the live or the cached
			// check, and its fall speed is negative now or was last frame.
			if(!boat.IsOnWater() || !mUpdateData.boatIsOnWater){
				if(boat.GetBoatFallSpeed() < 0.0f || boat.GetLastBoatFallSpeed() < 0.0f){
					PlayJumpKill(new Vector3(animTransform.position.x, animTransform.position.y+50.0f, animTransform.position.z));
					gameManager.IncrementKills();
				}
			}
			break;
		case (int)CollisionHelper.CollisionLayer.layer_laser:
			HandleLaserCollision();
			break;
		}
	}

	public override void SetSpriteDepth(int val){
		animSwim.depth = val;
	}

	private void HandleLaserCollision(){
		// Only the first laser contact records a position; death is deferred to MyUpdate.
		if(!lasered){
			lasered = true;
			gotLaseredPos = animTransform.position;
		}
	}
}
