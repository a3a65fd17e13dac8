/*
 * Runs one pooled chest. Send activates an idle chest near the right edge of the camera view.
 * While the state is GAME and the chest is active, MyUpdate moves it horizontally by wave speed,
 * boat speed and drift rate and rides it on the wave surface. Paddle-whack or laser contacts lower
 * its health until it opens, spills coins and sinks. Sinking starts once the send-time delay
 * passes, or after the VO's sink delay once opened. The chest resets itself after three seconds
 * off-screen. PlayAnimation swaps between the closed, hit and open sprite animations, stopping and
 * hiding the previous one.
 */
using UnityEngine;
using System.Collections;

public class Chest : EntityBase
{
		private ChestVO chestVO;
		
		private Rigidbody myRigidbody;
		
		private GameStateManager gameStateManager;
		private PopCanManager popCanManager;
		private SfxManager sfxManager;
		private SparkManager sparkManager;
		private GameEngine gameEngine;
		
		private CameraLogic cameraControl;
		private Boat boat;
		private Guy guy;
		private Water water;
		
		private Camera cameraCamera;
		private float cameraPixelWidth;
		private float waterPositionY;
	
		private CharSpriteAnimation animChestOpen;
		private CharSpriteAnimation animChestClose;
		private CharSpriteAnimation animChestShake;
		
		private CharSpriteAnimation currentAnim;
		private CharSpriteAnimation[] animList;
		
		private Animation rockAnimation;
	
		private FETutorial tutorial;
	
		/// <summary>
		/// Seconds the current sprite has been invisible; past 3 the chest calls Reset and returns
		/// to the pool.
		/// </summary>
		private int numAnimations;
		private float timeInvisible;
	
		private bool isDead;
		private bool isActive;
		private bool isSinking;
		private bool showTutorial;
		private Color myColor;
	
		/// <summary>
		/// Vertical offset from the wave surface; it starts at the VO's waterLine and falls by
		/// sinkRate per second while sinking.
		/// </summary>
		private float myWaterLine;
		private float boatSpeedFactor;
	
		private float updateFactor;
		private UpdateData mUpdateData;
	
		private Collider mCollider;
	
		private float sinkTime;
		/// <summary>
		/// Absolute Time.time after which the chest starts sinking even if never opened; set in
		/// Send.
		/// </summary>
		private float _sinkDelay;
		
		private float shakeTime;
		[SerializeField] private float shakeDuration = 0.15f;
	
		private float destroyFadeTime;
	
		public void Awake () {
				chestVO = new ChestVO();
				myRigidbody = rigidbody;
				myTransform = transform;
				myColor = Color.white;
				mCollider = GetComponentInChildren<Collider>();
				boat = GameObject.Find("Boat").GetComponent<Boat>();
				cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
				gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
				guy = GameObject.Find("Guy").GetComponent<Guy>();
				water = GameObject.Find("Water").GetComponent<Water>();
				animTransform = myTransform.FindChild("chestAnim");
				animChestOpen = animTransform.FindChild("chest_open").GetComponent<CharSpriteAnimation>();
				animChestClose = animTransform.FindChild("chest_closed").GetComponent<CharSpriteAnimation>();
				animChestShake = animTransform.FindChild("chest_hit").GetComponent<CharSpriteAnimation>();
				animList = animTransform.GetComponentsInChildren<CharSpriteAnimation>();
				numAnimations = animList.Length;
				rockAnimation = animTransform.GetComponent<Animation>();
				// The rocking animation stays stopped until Send plays it.
				rockAnimation.Stop();
		GameObject tutGo = GameObject.Find("UITutorial");
		if(tutGo != null)
		    tutorial = tutGo.GetComponent<FETutorial>();
				timeInvisible = 0.0f;
				isActive = false;
				// The collider stays off while the chest is pooled, so idle chests take no hits.
				mCollider.enabled = false;
		}
	
		public void Start () {
				sfxManager = SfxManager.instance;
				popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
				sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
				gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
				waterPositionY = water.GetPosition().y;
				cameraCamera = cameraControl.GetCamera();
				cameraPixelWidth = cameraCamera.pixelWidth;
				for (int i = 0; i < numAnimations; i++) {
						animList[i].Stop(false, 0);
						// Each sprite gets one of two shader names, chosen by hasAlpha.
						animList[i].materialShader = animList[i].hasAlpha ? "Waves/Sprites Geometry Collectables" : "Waves/GLES2/Sprites Geometry Collectables - GLES2";
				}
				// Reset uses _initialPosition, which is set only here, so Reset depends on Start
				// having run.
				this._initialPosition = new Vector3(-12000.0f, 0.0f, NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Chest));
		}
		
		public override void Reset () {
				myRigidbody.useGravity = false;
				myRigidbody.velocity = Vector3.zero;
				myTransform.position = this._initialPosition;
				myTransform.localRotation = Quaternion.identity;
				animTransform.localPosition = Vector3.zero;
				animTransform.localRotation = Quaternion.identity;
				timeInvisible = 0.0f;
				isActive = false;
				isDead = false;
				isSinking = false;
				mCollider.enabled = false;
				for (int i = 0; i < numAnimations; i++) {
						animList[i].Stop(false, 0);
				}
		}
		
		public override void MyUpdate (ref UpdateData updateData) {
				if (gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME) return;
				if (!isActive) return;
				mUpdateData = updateData;
				
				// Example: waveSpeed 100, boatSpeed 50, speed factor 1, driftRate 20 and
				// difficulty 1.5 give totalVel -150 and newVel -120 units per second.
				float totalVel = -updateData.waveSpeed - updateData.boatSpeed * boat.GetBoatSpeedFactor();
				float newVel = totalVel + chestVO.driftRate * _difficultyFactor;
				
				Vector3 newPos = myTransform.position;
				newPos.x += newVel * Time.smoothDeltaTime;
				// y is the wave height at the chest's x plus the water object's y plus the
				// waterline, so the chest bobs with the waves.
				newPos.y = water.GetWaveY(myTransform.position.x) + waterPositionY + myWaterLine;
				myTransform.position = newPos;
				
				if (showTutorial) {
						// Fires once, when the chest's screen x drops below its scaled sprite
						// width.
						if (cameraCamera.WorldToScreenPoint(newPos).x < (currentAnim.width * myTransform.localScale.x)) {
								showTutorial = false;
								if (tutorial != null)
										tutorial.TutorialEncounterChest();
						}
				}
				
				if (isSinking) {
						myWaterLine -= chestVO.sinkRate * Time.smoothDeltaTime;
				} else {
						// sinkTime is set only when the chest opens; the send-time delay applies
						// either way, and once sinking starts the chest no longer re-orients to
						// the water.
						if (((isDead) && (Time.time > sinkTime)) || Time.time > _sinkDelay) {
								isSinking = true;
								// The loop plays the sinking sound only while the chest is sinking
								// and unopened.
								StartCoroutine(PlaySinkChestLoop());
						}
						OrientToWater(water.GetWaveNormal(animTransform.position.x), chestVO.rotationSpeed);
				}
				
				// Uses unsmoothed Time.deltaTime, unlike the movement above.
				if (!currentAnim.isVisible) {
						timeInvisible += Time.deltaTime;
						if (timeInvisible > 3.0f) {
								Reset();
						}
				} else {
						timeInvisible = 0.0f;
				}
		}
		
		public void Send (BaseVO vo, float difficultyFactor, int xOffset, float sinkDelay, bool needTutorial) {
				// Ignored if this chest is already active or the guy is dead; a vo that is not a
				// ChestVO leaves the chest inactive.
				if (isActive || guy.IsDead()) return;
				showTutorial = needTutorial;
				chestVO = vo as ChestVO;
				_vo = vo as ChestVO;
				_difficultyFactor = difficultyFactor;
				_sinkDelay = Time.time + sinkDelay;
				
				if (chestVO == null) return;
				
				_currentHealth = chestVO.health;
				myTransform.localScale = Vector3.one * chestVO.scaleFactor;
				rockAnimation.Play();
				isActive = true;
				mCollider.enabled = true;
				// The closed animation must be current before positioning, because the spawn x
				// reads currentAnim.width.
				PlayAnimation(animChestClose, false);
				Vector3 cameraWorldCorner = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, 0.0f, cameraControl.GetPosition().z));
				Vector3 newPos = myTransform.position;
				// Example: a corner x of 500, width 100 and scale 2 give 500 - 100, minus both
				// offsets.
				newPos.x = cameraWorldCorner.x - (currentAnim.width * myTransform.localScale.x * 0.5f) - screenXOffsetSpawn - xOffset;
				myTransform.position = newPos;
				myWaterLine = chestVO.waterLine;
				OrientToWater(water.GetWaveNormal(animTransform.position.x), chestVO.rotationSpeed);
				timeInvisible = 0.0f;
				myRigidbody.useGravity = false;
		}
		
		public override void SetColor (Color color) {
				if (!isActive) return;
				// Ignored while inactive; the colour is multiplied by the VO's tint and applied to
				// every sprite.
				myColor = color * chestVO.tint;
				for (int i = 0; i < numAnimations; i++) {
						animList[i].color = myColor;
				}
		}

		public override bool IsActive () {
				return isActive;
		}
		
		public bool IsDead () {
				return isDead;
		}

		public bool IsSinking () {
				return isSinking;
		}
		
		private void PlayAnimation (CharSpriteAnimation newAnim) {
				PlayAnimation(newAnim, false);
		}
		
		private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse) {
				// A reverse start uses the last frame of the animation being replaced, not of
				// newAnim.
				int startFrame = reverse ? currentAnim.frames - 1 : 0;
				PlayAnimation(newAnim, reverse, startFrame, -1);
		}
		
		private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse, int startFrame, int numFrames) {
				// Replaying the animation that is already playing does nothing; a null newAnim
				// leaves nothing shown.
				if (newAnim == currentAnim && newAnim.isPlaying) return;
				StopAnimation(currentAnim);
				currentAnim = newAnim;
				if (currentAnim == null) return;
				currentAnim.gameObject.SetActiveRecursively(true);
				currentAnim.playReverse = reverse;
				currentAnim.Play(startFrame, numFrames, false);
		}
		
		private void StopAnimation (CharSpriteAnimation anim) {
				if (anim != null) {
						// Drops any completion callback, such as PlayCloseAnim after a hit, before
						// the animation is hidden.
						anim.animCompleteDelegate = null;
						anim.Stop(false, 0);
						anim.gameObject.SetActiveRecursively(false);
				}
		}
		
		private void OnHandleTriggerStay (CollisionData data) {
				OnHandleTriggerStay(data.other);
		}
		
		private void OnHandleTriggerStay (Collider other) {
				// Uses the UpdateData copied in the last MyUpdate; no hits count while the guy is
				// dead or in the sticky or heart animation.
				if (mUpdateData.guyIsDead || mUpdateData.guyIsStickyAnim || mUpdateData.guyIsHeartAnim) return;
				switch ((CollisionHelper.CollisionLayer)other.gameObject.layer) {
						case CollisionHelper.CollisionLayer.layer_attack:
						// Paddle contact counts only on the whack frame, while laser contact
						// counts any time; both are limited by _attackTime and isDead.
						if (mUpdateData.guyIsPaddleWhackBangFrame) {
								// only allow an attack to happen every so often
								if (Time.time > _attackTime && !isDead) {
										HandleAttackCollision();
								}
						}
						break;
						case CollisionHelper.CollisionLayer.layer_laser:
						// only allow an attack to happen every so often
						if (Time.time > _attackTime && !isDead) {
								HandleAttackCollision();
						}
						break;
				}
		}

		public override void SetSpriteDepth (int val) {
				for (int i = 0; i < numAnimations; i++) {
						animList[i].depth = val;
				}
		}

		private void HandleAttackCollision () {
				// Each accepted hit costs one health and blocks further hits until _attackDelay
				// has passed.
				_currentHealth--;
				
				// reset attack delay...
				_attackTime = Time.time + _attackDelay;
				
				// sound
				sfxManager.PlayAttackHitChest();
				sfxManager.PlayAttackHit();
				sfxManager.PlayJumpHit();
				
				// particle
				sparkManager.PlaySpark(myTransform.position);
				sparkManager.PlayDirectionalParticle(myTransform.position);
				sparkManager.PlaySecondaryParticle(myTransform.position);
				
				// shake
				StartCoroutine(ShakeRamped(shakeDuration, 5f));
				// other particle
				sparkManager.PlayChestDamageParticle(myTransform.position);
				
				if (_currentHealth <= 0) {
						// chest is dead
						rockAnimation.Stop();
						PlayAnimation(animChestOpen, false);
						isDead = true;
						if (SaveLoadManager.instance.gameData.hasEncounteredChest == false)
						{
								showTutorial = false;
								if (tutorial != null)
										tutorial.EndTutorial_Chest();
						}
						
						sparkManager.PlayCoinExplosionParticle(myTransform.position);
						// The integer Random.Range excludes its upper bound, hence the +1; a
						// minimum of 3 and maximum of 5 give 3, 4 or 5 coins.
						int numCoins = UnityEngine.Random.Range(chestVO.minCoins, chestVO.maxCoins + 1);

						popCanManager.SendGroup(chestVO.rewardCoin, myTransform.position, chestVO.spawnVelocity, chestVO.spawnVelocityRange, numCoins);
						guy.OpenedChest();
						sinkTime = Time.time + chestVO.sinkDelay;
						
				} else {
						// chest has taken damage
						if (_currentHealth == 1) {
								sfxManager.PlayChestCracking();
						}
						// TIME SCALE - Attack
						TimeScaling.SetTimeScale(gameEngine.attackScale, gameEngine.attackScaleDuration);
						// The hit animation plays one frame starting at frame 0 or 1, then its
						// completion callback returns to the closed animation.
						PlayAnimation(animChestShake, false, Random.Range(0, 2), 1);
						currentAnim.animCompleteDelegate = PlayCloseAnim;
				}
		}

		private void PlayCloseAnim (CharSpriteAnimation anim) {
				PlayAnimation(animChestClose);
		}

		public IEnumerator PlaySinkChestLoop () {
				// Stops once the chest opens or stops sinking.
				while (isDead == false && isSinking) {
						sfxManager.PlayChestSinking();
						yield return null;
				}
		}
}
