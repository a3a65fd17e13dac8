/*
 * Controls the player character on the boat. It switches among a set of child sprite animations in
 * response to game events: rowing, whacking, jumping, damage, pickups, the laser, sleep and death.
 * Awake resolves the animations and scene managers, Start builds a table of colliders for each
 * animation and then calls Restart, which resets all state and puts the character to sleep.
 * MyUpdate and HalfUpdate are not Unity messages, so another component has to call them. Every
 * animation reports each frame to MyFrameDelegate, which applies row force, particles, sounds and
 * the switch into the death animation. Chained states work through the animCompleteDelegate that
 * each caller sets on currentAnim right after PlayAnimation.
 */
using UnityEngine;
using System.Collections;

public class Guy : MonoBehaviour
{
	/// <summary>
	/// Height above the character's position that the closest target must exceed for Whack to pick
	/// the high attack.
	/// </summary>
	[SerializeField] private float attackHighYDiff = 50f;
	/// <summary>
	/// Index of the newest timestamp in the recentRowInputs ring buffer. Row and ContinueSpeedRow
	/// read it; the value -1 means no input has been logged, and Row checks for that before
	/// indexing.
	/// </summary>
	[SerializeField] private int rowInputsLatestIndex = -1;
	/// <summary>
	/// Length of the row-input ring buffer.
	/// </summary>
	private static int recentRowInputsSize = 3;
	/// <summary>
	/// Static initializers run before any instance exists, so this is 1.5f / 3 = 0.5 seconds. It is
	/// the longest gap since the last logged row input that still counts as speed rowing.
	/// </summary>
	private float speedStepThreshold = (Guy.speedRowThreshold / Guy.recentRowInputsSize);
	/// <summary>
	/// Longest span in seconds between the oldest and newest of the three logged row inputs that
	/// still lets Row chain into speed rowing.
	/// </summary>
	private static float speedRowThreshold = 1.5f;
	public float holdHeartTime;
	/// <summary>
	/// Seconds that isInvincible stays set after EnableInvincible. MyUpdate counts this down while
	/// the character is alive.
	/// </summary>
	public float invincibleHoldTime;
	/// <summary>
	/// Current health. Restart sets it, TakeDamage lowers it, and GetHeartHelper raises it up to
	/// the save-data cap.
	/// </summary>
	private int hearts;
	private bool gotHeart;
	/// <summary>
	/// Ramp duration passed to TimeScaling when the sticky animation reaches its hold frame.
	/// </summary>
	public float collectionTimeRampDuration = 1f;
	/// <summary>
	/// Used as both the starting hearts and the heart cap when maximumJohnny or unlockAll is set.
	/// </summary>
	public int maxHeartCount = 7;
	/// <summary>
	/// When true, MyUpdate never ends the laser on its timer.
	/// </summary>
	public bool permaLaser;
	/// <summary>
	/// Seconds the zap animation keeps running before MyFrameDelegate stops it or switches it to
	/// the death animation.
	/// </summary>
	public float zapDuration = 2.5f;
	/// <summary>
	/// Multiplier on smoothDeltaTime for the per-call lerp of the zzz particle alpha toward zero in
	/// HalfUpdate.
	/// </summary>
	public float zzzFadeSpeed = 5f;
	private Transform myTransform;
	private Vector3 zzzInitialPosition;
	private Boat boat;
	private CameraLogic cameraControl;
	private GameEngine gameEngine;
	private GameStateManager gameStateManager;
	private SfxManager sfxManager;
	private StickyManager stickyManager;
	private FE fe;
	private SharkMeter sharkMeter;
	private ComboManager comboManager;
	private GameManager gameManager;
	private SparkManager sparkManager;
	private MainGame mainGame;
	/// <summary>
	/// Ring buffer of Time.time values, one per LogRowInput call.
	/// </summary>
	private float[] recentRowInputs;
	private int rowInputsOldestIndex;
	/// <summary>
	/// Cached result of currentAnim.CheckPlaying, refreshed only in MyUpdate. Every Is*Anim query
	/// that tests it sees the state as of the last MyUpdate.
	/// </summary>
	private bool isAnimating;
	/// <summary>
	/// Child animations gathered in Awake. Restart assigns delegates and depth through this list,
	/// and Start builds the collider table from it.
	/// </summary>
	private CharSpriteAnimation[] animationList;
	/// <summary>
	/// The one animation PlayAnimation keeps running. Switching stops the previous one and disables
	/// its colliders.
	/// </summary>
	private CharSpriteAnimation currentAnim;
	/// <summary>
	/// The animation that sent the most recent frame callback.
	/// </summary>
	private CharSpriteAnimation currentFrameAnimation;
	private CharSpriteAnimation boatOnlyAnim;
	private CharSpriteAnimation celebrateRegAnim;
	private CharSpriteAnimation deathAnim;
	private CharSpriteAnimation guyIdleAnim;
	private CharSpriteAnimation heartAnim;
	private CharSpriteAnimation hurtAnim;
	private CharSpriteAnimation jumpLandAnim;
	private CharSpriteAnimation jumpTakeOffAnim;
	private CharSpriteAnimation laserAnim;
	private CharSpriteAnimation laserEquipAnim;
	private CharSpriteAnimation laserToIdleAnim;
	private CharSpriteAnimation laserReloadAnim;
	private CharSpriteAnimation poopedAnim;
	private CharSpriteAnimation poopIdleAnim;
	private CharSpriteAnimation presharkAnim;
	private CharSpriteAnimation sleepAnim;
	private CharSpriteAnimation stickyAnim;
	private CharSpriteAnimation turnAnim;
	private CharSpriteAnimation rowAnim;
	private CharSpriteAnimation rowBlurAnim;
	private CharSpriteAnimation wakeUpAnim1;
	private CharSpriteAnimation wakeUpAnim2;
	private CharSpriteAnimation whackAnim;
	private CharSpriteAnimation whackHighAnim;
	private CharSpriteAnimation zapAnim;
	/// <summary>
	/// Maps each animation in animationList to the Collider array found under it. EnableColliders
	/// only works for animations that are keys here.
	/// </summary>
	private Hashtable animColliderTable;
	private bool fadeZzzs;
	private bool jumpRequested;
	private bool doPoopIdle;
	/// <summary>
	/// Set once the sticky animation reaches frame 15, so that the icon and the time-scale change
	/// happen only once per pickup.
	/// </summary>
	[SerializeField] private bool holdFrame;
	[SerializeField] private bool isDying;
	private bool isInvincible;
	private bool isCaughtByShark;
	/// <summary>
	/// True while a whack animation is on its hitting frames. MyFrameDelegate recomputes it on
	/// every frame callback.
	/// </summary>
	[SerializeField] private bool isPaddleWhackBangFrame;
	private bool isLasering;
	private bool disengagingLaser;
	private bool usedLaser;
	private bool usingSuper;
	/// <summary>
	/// Cleared during the early frames of a whack. Row, Whack and CanInturruptAttack read it;
	/// RowIdle and the late whack frames set it again.
	/// </summary>
	[SerializeField] private bool canWhackAgain;
	/// <summary>
	/// Becomes true once the normal row animation reaches frame 20, which lets a new row press
	/// restart it.
	/// </summary>
	[SerializeField] private bool canRowInterrupt;
	/// <summary>
	/// False from GetSticky until the sticky animation reaches frame 15. While it is false, rowing,
	/// whacking, jumping, the laser and celebration are blocked.
	/// </summary>
	[SerializeField] private bool canInterruptSticky = true;
	private Color myColor;
	private int numAnimations;
	private bool playedDeathAnim;
	private bool playedPreSharkAnim;
	private bool playedWakeUpAnim;
	private bool fadeToDeathCalled;
	private float timeInvincible;
	/// <summary>
	/// Time.time at which MyUpdate calls FadeOutDeath. The value 0 means no fade is scheduled.
	/// </summary>
	private float timeToFadeToDeath;
	private bool poopWipePlayed;
	private bool poopDiscardPlayed;
	private bool playedBoatOnly;
	/// <summary>
	/// While true, MyFrameDelegate makes the death animation ping-pong around frames 19 to 20.
	/// </summary>
	private bool loopingDeathAnim;
	private float bottomPosition;
	private float centerPositionX;
	private float frontPosition;
	private float backPosition;
	private float zapTime;
	private Laser laser;
	/// <summary>
	/// Time.time at which MyUpdate ends the laser.
	/// </summary>
	private float laserDelayTime;
	/// <summary>
	/// X position for paddle splash particles, 40 scaled units past backPosition.
	/// </summary>
	private float paddleBackPos;
	[SerializeField] private bool playSpeedPaddleSound = true;
	/// <summary>
	/// Time after which the next Row call hides the sticky icons. The value 0 means nothing is
	/// pending.
	/// </summary>
	private float gotStickyTime;
	private float gotStickyDuration = 5f;
	private Vector3 zzzPositionDifference;
	private Transform zzzTransform;
	private ParticleSystem zzzParticle;
	private CharSpriteAnimation currentFrameAnim;
	private Vector3 currentFramePos;
	private Vector3 fastZoomPos;
	private Animation attackAnimations;
	private AnimationState attackHighAnimState;
	private AnimationState attackLowAnimState;
	private TrailRenderer attackTrailRenderer;
	private bool openedChest;
	private int rockOutCount;
	private bool invincibleRockOut;
	private bool laserKilledMine;

	/// <summary>
	/// Resolves child animations and scene objects by fixed names. If any of those names is absent,
	/// GetComponent is called on null and Awake throws.
	/// </summary>
	public void Awake ()
	{
		this.animColliderTable = new Hashtable ();
		this.myTransform = base.transform;
		this.boatOnlyAnim = this.myTransform.Find ("boat_only").GetComponent<CharSpriteAnimation> ();
		this.celebrateRegAnim = this.myTransform.Find ("guy_celebrate").GetComponent<CharSpriteAnimation> ();
		this.deathAnim = this.myTransform.Find ("guy_die_normal").GetComponent<CharSpriteAnimation> ();
		this.guyIdleAnim = this.myTransform.Find ("guy_idle").GetComponent<CharSpriteAnimation> ();
		this.heartAnim = this.myTransform.Find ("guy_get_heart").GetComponent<CharSpriteAnimation> ();
		this.hurtAnim = this.myTransform.Find ("guy_hurt").GetComponent<CharSpriteAnimation> ();
		this.jumpTakeOffAnim = this.myTransform.Find ("guy_jump_start").GetComponent<CharSpriteAnimation> ();
		this.jumpLandAnim = this.myTransform.Find ("guy_jump_land").GetComponent<CharSpriteAnimation> ();
		this.laserAnim = this.myTransform.Find ("guy_laser").GetComponent<CharSpriteAnimation> ();
		this.laserEquipAnim = this.myTransform.Find ("guy_laser_grab").GetComponent<CharSpriteAnimation> ();
		this.laserReloadAnim = this.myTransform.Find ("guy_laser_reload").GetComponent<CharSpriteAnimation> ();
		this.laserToIdleAnim = this.myTransform.Find ("guy_laser_toIdle").GetComponent<CharSpriteAnimation> ();
		this.poopedAnim = this.myTransform.Find ("guy_poop_hit").GetComponent<CharSpriteAnimation> ();
		this.poopIdleAnim = this.myTransform.Find ("guy_poop_idle").GetComponent<CharSpriteAnimation> ();
		this.presharkAnim = this.myTransform.Find ("guy_die_shark").GetComponent<CharSpriteAnimation> ();
		this.rowAnim = this.myTransform.Find ("guy_row_normal").GetComponent<CharSpriteAnimation> ();
		this.rowBlurAnim = this.myTransform.Find ("guy_row_fast").GetComponent<CharSpriteAnimation> ();
		this.sleepAnim = this.myTransform.Find ("guy_sleep").GetComponent<CharSpriteAnimation> ();
		this.stickyAnim = this.myTransform.Find ("guy_get_sticky").GetComponent<CharSpriteAnimation> ();
		this.turnAnim = this.myTransform.Find ("guy_turn").GetComponent<CharSpriteAnimation> ();
		this.wakeUpAnim1 = this.myTransform.Find ("guy_wake_up1").GetComponent<CharSpriteAnimation> ();
		this.wakeUpAnim2 = this.myTransform.Find ("guy_wake_up2").GetComponent<CharSpriteAnimation> ();
		this.whackAnim = this.myTransform.Find ("guy_attack_low").GetComponent<CharSpriteAnimation> ();
		this.whackHighAnim = this.myTransform.Find ("guy_attack_high").GetComponent<CharSpriteAnimation> ();
		this.zapAnim = this.myTransform.Find ("guy_zap").GetComponent<CharSpriteAnimation> ();
		this.myColor = Color.white;
		// Gathering from children, not only from the named fields, means every child animation
		// found gets delegates, depth and colliders managed.
		this.animationList = this.myTransform.GetComponentsInChildren<CharSpriteAnimation> ();
		this.numAnimations = this.animationList.Length;
		this.boat = GameObject.Find ("Boat").GetComponent<Boat> ();
		this.cameraControl = GameObject.Find ("Camera").GetComponent<CameraLogic> ();
		this.gameEngine = GameObject.Find ("GameEngine").GetComponent<GameEngine> ();
		// The game state comes from a singleton rather than from a scene lookup.
		this.gameStateManager = GameStateManager.instance;
		this.stickyManager = GameObject.Find ("StickyManager").GetComponent<StickyManager> ();
		this.fe = GameObject.Find ("UIGame").GetComponent<FE> ();
		this.sharkMeter = GameObject.Find ("SharkMeter").GetComponent<SharkMeter> ();
		this.comboManager = GameObject.Find ("ComboCounter").GetComponent<ComboManager> ();
		this.gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		this.sparkManager = GameObject.Find ("SparkManager").GetComponent<SparkManager> ();
		this.laser = this.boat.transform.FindChild ("BoatAnim/Laser").GetComponent<Laser> ();
		this.attackAnimations = this.boat.transform.FindChild ("BoatAnim/AttackAnims").GetComponent<Animation> ();
		// These cached states are scrubbed in MyFrameDelegate so the attack Animation stays in
		// step with the sprite whack.
		this.attackHighAnimState = this.attackAnimations ["GuyAttackHighAnim"];
		this.attackLowAnimState = this.attackAnimations ["GuyAttackLowAnim"];
		this.attackTrailRenderer = this.attackAnimations.GetComponent<TrailRenderer> ();
		// Allocated from the static size, so the ring buffer and the index wrap in LogRowInput
		// agree.
		this.recentRowInputs = new float[Guy.recentRowInputsSize];
		this.zzzParticle = this.boat.transform.Find ("Sleep_zzz_Particles").GetComponent<ParticleSystem> ();
		this.zzzTransform = this.zzzParticle.transform;
		// Setting the parent keeps the world position, so the stored initial position and offset
		// are captured after reparenting. From here on, MyUpdate moves the zzz particles by hand.
		this.zzzTransform.parent = this.boat.transform.parent;
		this.zzzInitialPosition = this.zzzTransform.position;
		this.zzzPositionDifference = this.zzzTransform.position - this.myTransform.position;
	}
	
	public void Start ()
	{
		this.sfxManager = GameObject.Find ("SfxManager").GetComponent<SfxManager> ();
		this.mainGame = GameObject.Find ("MainGame").GetComponent<MainGame> ();
		// Start runs after every Awake, so each child animation exists before its colliders are
		// read. Table.Add would throw if an animation appeared twice.
		for (int i = 0; i < this.numAnimations; i++) {
			Collider[] colliders = this.animationList [i].GetComponentsInChildren<Collider> ();
			this.animColliderTable.Add (this.animationList [i], colliders);
			// Picks a shader string according to whether the animation has alpha.
			this.animationList [i].materialShader = (this.animationList [i].hasAlpha ? "Waves/Sprites Geometry Player" : "Waves/GLES2/Sprites Geometry Player - GLES2");
		}
		// Restart must come after the collider table is filled, because StopAnimation calls
		// EnableColliders on every animation.
		this.Restart ();
	}
	
	/// <summary>
	/// Returns the character to its pre-game state: full starting hearts, every flag cleared, every
	/// animation stopped, and the sleep animation playing.
	/// </summary>
	public void Restart ()
	{
		// Cleared so the loop below and Sleep start from no current animation.
		this.currentAnim = null;
		// Starting hearts come from save data unless one of the unlock switches raises them to
		// maxHeartCount.
		if (SaveLoadManager.instance.gameData.maximumJohnny || SaveLoadManager.unlockAll)
			hearts = maxHeartCount;
		else
			hearts = SaveLoadManager.instance.gameData.maxHearts;
		this.gotHeart = false;
		this.stickyManager.Restart ();
		this.isAnimating = false;
		this.timeToFadeToDeath = 0f;
		this.laserDelayTime = 0f;
		this.ResetSpeedRow ();
		this.fadeZzzs = false;
		this.holdFrame = false;
		this.isDying = false;
		this.isInvincible = false;
		this.isCaughtByShark = false;
		this.fadeToDeathCalled = false;
		this.isPaddleWhackBangFrame = false;
		this.canWhackAgain = true;
		this.canRowInterrupt = true;
		this.isLasering = false;
		this.canInterruptSticky = true;
		this.playedWakeUpAnim = false;
		this.playedDeathAnim = false;
		this.playedPreSharkAnim = false;
		this.doPoopIdle = false;
		this.jumpRequested = false;
		this.playedBoatOnly = false;
		this.loopingDeathAnim = false;
		this.laser.Reset ();
		this.usedLaser = false;
		this.openedChest = false;
		this.rockOutCount = 0;
		this.invincibleRockOut = false;
		this.laserKilledMine = false;
		// HalfUpdate fades the zzz alpha toward zero, so it is set back to opaque and the
		// particles are moved home.
		Color startColor = this.zzzParticle.startColor;
		startColor.a = 1f;
		this.zzzParticle.startColor = startColor;
		this.zzzTransform.position = this.zzzInitialPosition;
		for (int i = 0; i < this.numAnimations; i++) {
			// Plain assignment, not +=, so calling Restart again does not stack frame callbacks.
			this.animationList [i].frameDelegate = new CharSpriteAnimation.FrameReachedDelegate (MyFrameDelegate);
			this.animationList [i].depth = (int)NGUIDepthHelper.Object_Depth.Depth_Johnny;
			// Passing false uses StopAll and also disables the animation's colliders.
			this.StopAnimation (this.animationList [i], false);
		}
		this.Sleep ();
	}
	
	/// <summary>
	/// Does nothing until an animation has been played. In the GAME state it recomputes the body
	/// edges, turns boat free fall into jump take-off and landing, runs the invincibility timer and
	/// the death fade, and times out the laser.
	/// </summary>
	public void MyUpdate (ref UpdateData updateData)
	{
		if (this.currentAnim) {
			this.isAnimating = this.currentAnim.CheckPlaying (this.currentAnim);
			
			if (this.gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME) {
				// The edges come from the sprite width and offset scaled by lossyScale. Example:
				// x=100, width=200, offset.x=10, scale 1 gives front=10, back=210, center=110 and
				// paddleBackPos=250.
				this.frontPosition = this.myTransform.position.x - this.currentAnim.width * 0.5f * this.myTransform.lossyScale.x + this.currentAnim.offset.x * this.myTransform.lossyScale.x;
				this.backPosition = this.myTransform.position.x + this.currentAnim.width * 0.5f * this.myTransform.lossyScale.x + this.currentAnim.offset.x * this.myTransform.lossyScale.x;
				this.centerPositionX = this.myTransform.position.x + this.currentAnim.offset.x * this.myTransform.lossyScale.x;
				this.paddleBackPos = this.backPosition + 40f * this.myTransform.lossyScale.x;
				// jumpRequested latches, so take-off fires once per free fall and landing once per
				// touchdown. If JumpTakeOff returns early, the latch stays false and take-off is
				// retried on the next call.
				if (updateData.boatIsInFreeFall && this.jumpRequested == false) {
					this.JumpTakeOff ();
				} else if (updateData.boatIsAboutToLand && this.jumpRequested == true) {
					this.JumpLand ();
				}
				if (this.isInvincible && !this.IsDead ()) {
					// Uses smoothDeltaTime. The flag clears once the accumulated time passes
					// invincibleHoldTime.
					this.timeInvincible += Time.smoothDeltaTime;
					if (this.timeInvincible > this.invincibleHoldTime) {
						this.isInvincible = false;
					}
                }
                else if (this.isDying) {
                    this.isInvincible = false;
                    // Death schedules the fade 4 s ahead, so the ping-pong stops about 2.5 s in
                    // and the death animation can run forward before the fade.
                    if (this.loopingDeathAnim && this.timeToFadeToDeath - 1.5f < Time.time) {
                        this.loopingDeathAnim = false;
                    }
                    // fadeToDeathCalled makes FadeOutDeath fire only once per death.
                    if (this.timeToFadeToDeath != 0f && this.timeToFadeToDeath < Time.time && this.fadeToDeathCalled == false) {
                        this.loopingDeathAnim = false;
                        this.gameEngine.FadeOutDeath ();
                        this.fadeToDeathCalled = true;
                    }
                }
                // When the laser time runs out, disengagingLaser is set so this block runs once.
                // With ammo left the reload animation plays and then chains to DisengageLaser;
                // otherwise the code disengages directly. EndSuper is called in both cases.
                if (!this.isDying && this.isLasering && !this.disengagingLaser && Time.time > this.laserDelayTime && !permaLaser) {
                    this.disengagingLaser = true;
                    if (this.laser.ammoCount > 0) {
                        this.ReloadLaser ();
                    }
                    else {
                        this.DisengageLaser (null);
                    }
                    this.laser.EndSuper ();
                }
            }
            else if (this.zzzParticle.isPlaying) {
                this.zzzTransform.position = this.myTransform.position + this.zzzPositionDifference;
            }
		}
	}

    public bool UsingSuper ()
	{
		return this.usingSuper;
	}
	
	/// <summary>
	/// Only the first call while alive plays the death sound, hides the HUD and schedules the fade
	/// 4 s later. After that, isDying makes IsDead true and later calls do nothing. The death
	/// animation itself starts from MyFrameDelegate.
	/// </summary>
	public void Death ()
	{
		if (this.IsDead () == false) {
			if (this.isDying == false) {
				this.sfxManager.PlaySfxGuyDeath ();
				this.fe.HideHUD ();
				this.fe.ShowLetterbox ();
			}
			this.isDying = true;
			this.timeToFadeToDeath = Time.time + 4f;
		}
	}
	
	/// <summary>
	/// Restarts the invincibility timer. It is ignored at zero or negative hearts, so repeated
	/// calls extend the window only while the character is alive.
	/// </summary>
	public void EnableInvincible ()
	{
		if (hearts > 0) {
			this.isInvincible = true;
			this.timeInvincible = 0f;
		}
	}
	
	public float GetCenterPositionX ()
	{
		return this.centerPositionX;
	}
	
	public float GetFrontPosition ()
	{
		return this.frontPosition;
	}
	
	public float GetBackPosition ()
	{
		return this.backPosition;
	}
	
	/// <summary>
	/// All damage is ignored while the laser is engaged. Invincibility starts before the doDamage
	/// check and before hearts drop, so a lethal hit from 1 heart still sets the flag; MyUpdate
	/// clears it once isDying is set.
	/// </summary>
	public void TakeDamage (int damage, string source)
	{
		if (this.isLasering == true) {
			return;
		}
		this.EnableInvincible ();
		if (!this.mainGame.doDamage) {
			return;
		}
		// The damage is not clamped, so hearts can go below zero. Any value of 0 or less triggers
		// death.
		this.hearts -= damage;
        // The source string picks the reaction animation. Sources not listed here still cost
        // hearts but play no animation.
        switch (source)
        {
            case "mine":
            case "piranha":
            case "puffer":
				this.Hurt ();
				break;
			case "jelly":
				this.Zap ();
				break;
		}
		if (this.hearts <= 0) {
			// The cause is recorded before Death so it is available as soon as dying begins.
			this.gameManager.SetCauseOfDeath (source);
			this.Death ();
		}
	}
	
	public int GetCurrentHealth ()
	{
		return this.hearts;
	}
	
	/// <summary>
	/// Runs as a coroutine so the helper can wait 0.6 s before re-arming invincibility.
	/// </summary>
	public void GetHeart ()
	{
		base.StartCoroutine (this.GetHeartHelper ());
	}
	
	public IEnumerator GetHeartHelper ()
	{
		if (!this.IsDead () && !this.IsZapAnim ()) {
			this.sfxManager.PlaySfxGetHeart ();
			// At the cap the heart adds nothing and a max bonus plays instead.
			int numHearts = SaveLoadManager.instance.gameData.maximumJohnny || SaveLoadManager.unlockAll ? maxHeartCount : SaveLoadManager.instance.gameData.maxHearts;
			if (this.hearts < numHearts) {
				this.hearts++;
				this.comboManager.PlayLifeUp ();
            } else {
                this.comboManager.PlayMaxBonus();
            }
			this.gotHeart = true;
			this.EnableInvincible ();
			// While the laser is engaged the heart still counts, but the animation and camera zoom
			// are skipped.
			if (this.isLasering) {
				yield break;
			}
			this.holdFrame = false;
			this.PlayAnimation (this.heartAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.RowIdle);
			this.cameraControl.SetFastZoom (0.2f, 0.2f, this.myTransform, 175f, false, new Vector3 (-20f, 80f, 0f));
			yield return new WaitForSeconds (0.6f);
			// Restarts the invincibility timer 0.6 s later, so the window is measured from this
			// point.
			this.EnableInvincible ();
		}
		yield break;
	}
	
	/// <summary>
	/// Blocked while dead, lasering or zapped. Locks out other actions until sticky frame 15,
	/// schedules the icon hide 5 s ahead, and chains to HideStickyIcons when the animation ends.
	/// </summary>
	public void GetSticky ()
	{
		if (!this.IsDead () && !this.isLasering && !this.IsZapAnim ()) {
			this.holdFrame = false;
			this.canInterruptSticky = false;
			this.EnableInvincible ();
			this.gotStickyTime = Time.time + this.gotStickyDuration;
			this.sfxManager.PlayCelebrationMusic ();
			this.sfxManager.PlaySfxGuyCelebrate ();
			this.comboManager.PlayBonus ();
			this.stickyManager.CollectSticky ();
			this.PlayAnimation (this.stickyAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.HideStickyIcons);
            this.cameraControl.SetFastZoom(0.2f, 0.2f, this.myTransform, 175f, true, new Vector3(-20f, 100f, 0f));
		}
	}
	
	public Vector3 GetPosition ()
	{
		return this.myTransform.position;
	}
	
	public Transform GetTransform ()
	{
		return this.myTransform;
	}
	
	/// <summary>
	/// Completion callback for the sticky animation. It hides the icons and returns to idle with
	/// the speed-row history cleared.
	/// </summary>
	public void HideStickyIcons (CharSpriteAnimation animn)
	{
		this.stickyManager.HideIcons ();
		this.ResetRow (null);
	}
	
	public bool IsHeartAnim ()
	{
		return this.currentAnim == this.heartAnim && this.isAnimating;
	}
	
	public bool IsStickyAnim ()
	{
		return this.currentAnim == this.stickyAnim && this.isAnimating;
	}
	
	public bool IsWakeUpAnim ()
	{
		return (this.currentAnim == this.wakeUpAnim1 || this.currentAnim == this.wakeUpAnim2) && this.isAnimating;
	}
	
	public bool IsCelebrateAnim ()
	{
		return this.currentAnim == this.celebrateRegAnim && this.isAnimating;
	}
	
	/// <summary>
	/// While true, the character is in a sticky pickup, waking up or dying.
	/// </summary>
	public bool NeedsHoldInPlace ()
	{
		return this.IsStickyAnim () || this.IsWakeUpAnim () || this.isDying;
	}
	
	/// <summary>
	/// The hit animation counts for as long as it is current, even after it finishes. The poop idle
	/// counts only while it is playing and doPoopIdle is set; only Restart clears doPoopIdle.
	/// </summary>
	public bool IsPoopedOn ()
	{
		return this.currentAnim == this.poopedAnim || (this.currentAnim == this.poopIdleAnim && this.doPoopIdle && this.isAnimating);
	}
	
	/// <summary>
	/// Any one of the three flags counts as dead. CaughtByShark sets its flag without playing an
	/// animation.
	/// </summary>
	public bool IsDead ()
	{
		return this.isDying || this.playedDeathAnim || this.isCaughtByShark;
	}
	
	public bool IsHurtAnim ()
	{
		return this.currentAnim == this.hurtAnim && this.isAnimating;
	}
	
	public bool IsWhackAnim ()
	{
		return this.currentAnim == this.whackAnim && this.isAnimating;
	}
	
	public bool IsWhackHighAnim ()
	{
		return this.currentAnim == this.whackHighAnim && this.isAnimating;
	}
	
	public bool IsZapAnim ()
	{
		return this.currentAnim == this.zapAnim && this.isAnimating;
	}
	
	/// <summary>
	/// Combines the timed invincibility flag with the heart and sticky animations and the whole
	/// laser engagement.
	/// </summary>
	public bool IsInvincible ()
	{
		return this.isInvincible || this.IsStickyAnim () || this.IsHeartAnim () || this.isLasering;
	}
	
	public bool IsRowAnim ()
	{
		return this.currentAnim == this.rowAnim && this.isAnimating;
	}
	
	/// <summary>
	/// Does not check isAnimating, so a finished jump animation still counts while it is current.
	/// </summary>
	public bool IsJumpPhaseAnim ()
	{
		return this.currentAnim == this.jumpTakeOffAnim || this.currentAnim == this.jumpLandAnim;
	}
	
	public bool IsPaddleWhackBangFrame ()
	{
		return this.isPaddleWhackBangFrame;
	}
	
	/// <summary>
	/// Marks the character dead through IsDead and records the cause. It does not call Death or
	/// start the fade.
	/// </summary>
	public void CaughtByShark ()
	{
		this.isCaughtByShark = true;
		this.gameManager.SetCauseOfDeath ("shark");
		this.sharkMeter.Hide ();
	}
	
	public bool IsCaughtByShark ()
	{
		return this.isCaughtByShark;
	}
	
	/// <summary>
	/// Every animation calls this on each frame, as assigned in Restart. The branch for the
	/// reporting animation handles hit frames, row force, particles, sounds, the sticky hold, and
	/// the switch into the death animation. The attack trail is recomputed each call.
	/// </summary>
	public void MyFrameDelegate (CharSpriteAnimation currentFrameAnim, int frame)
	{
		this.currentFrameAnimation = currentFrameAnim;
		// Reset on every callback; only the whack branches set it again.
		this.isPaddleWhackBangFrame = false;
		bool showAttackTrail = false;
        if (this.currentFrameAnimation == this.whackAnim) {
            this.canWhackAgain = false;
			// Low whack: frames 0 to 8 can hit, the trail shows on frames 1 to 7, and a new whack
			// is allowed from frame 6.
			if (frame > 0 && frame < 8) {
                showAttackTrail = true;
            }
			if (frame >= 0 && frame <= 8) {
				this.isPaddleWhackBangFrame = true;
				if (frame > 5) {
					this.canWhackAgain = true;
				}
			} else {
				this.canWhackAgain = true;
			}
			// Scrubs the attack Animation to the sprite's progress so the two stay in step.
			this.attackLowAnimState.normalizedTime = currentFrameAnim.normalizedTime;
        } else if (this.currentFrameAnimation == this.whackHighAnim) {
            this.canWhackAgain = false;
            showAttackTrail = true;
			// Every high-whack frame is a hitting frame. A new whack is allowed from frame 7.
			this.isPaddleWhackBangFrame = true;
			if (frame < 7) {
				this.isPaddleWhackBangFrame = true;
			} else {
				this.canWhackAgain = true;
			}
			this.attackHighAnimState.normalizedTime = currentFrameAnim.normalizedTime;
		}
		// Particles are rotated 180 degrees about Y when the boat faces left.
		int paddleParticleYAngle = (!this.boat.IsBoatFacingScreenRight ()) ? 180 : 0;
		if (this.currentFrameAnimation == this.rowAnim) {
			// The normal row pushes the boat on each callback from frame 2 to frame 8. Frame 2
			// adds the paddle sound, and frame 8 a splash at the water level behind the character.
			if (frame > 1 && frame <= 8) {
                if (frame == 2)
								{
					this.sfxManager.PlayWaterPaddle ();
                    if (!this.sfxManager.IsPlayingGuySfx())
                    {
						this.sfxManager.PlaySfxGuyEffort ();
					}
				}
				this.boat.RowForce (this.boat.IsBoatFacingScreenRight (), false);
				if (frame == 8) {
					float waterLevel = this.boat.GetWaterLevel ();
					this.currentFramePos = new Vector3 (this.paddleBackPos, waterLevel, 0f);
					this.sparkManager.PlayPaddleParticle (this.currentFramePos, new Vector3 (0f, paddleParticleYAngle, 0f));
				}
			}
			// A new row press may restart this animation only from frame 20.
			this.canRowInterrupt = (frame >= 20);
		} else if (this.currentFrameAnimation == this.rowBlurAnim) {
			// playSpeedPaddleSound latches, so the sound plays once in frames below 6 and is
			// re-armed after frame 7. That gives one sound per blur cycle.
			if (this.playSpeedPaddleSound == true && frame < 6) {
				this.playSpeedPaddleSound = false;
				this.sfxManager.PlaySfxSpeedPaddle ();
                if (!this.sfxManager.IsPlayingGuySfx())
                {
					this.sfxManager.PlaySfxGuyEffort ();
				}
			} else if (frame > 7) {
				this.playSpeedPaddleSound = true;
			}
			// The blur row pushes in fast mode from frame 6. It emits spam particles on every
			// callback.
			if (frame >= 6) {
				this.boat.RowForce (this.boat.IsBoatFacingScreenRight (), true);
			}
			this.currentFramePos = new Vector3 (this.paddleBackPos, this.boat.GetWaterLevel (), 0f);
			this.sparkManager.PlaySpamPaddleParticle (this.currentFramePos, new Vector3 (0f, (!this.boat.IsBoatFacingScreenRight ()) ? 180 : 0, 0f));
		} else if (this.currentFrameAnimation == this.sleepAnim) {
			// Stops the sleep animation at frame 25 and disables its colliders.
			if (frame >= 25) {
				this.StopAnimation (currentFrameAnim, false);
			}
		} else if (this.currentFrameAnimation == this.poopIdleAnim) {
			// Each sound plays once per poop idle; PoopIdle resets the latches.
			if (this.poopWipePlayed == false && frame > 4) {
				this.sfxManager.PlaySeagullPoopWipe ();
				this.poopWipePlayed = true;
			}
			if (this.poopDiscardPlayed == false && frame > 19) {
				this.sfxManager.PlaySeagullPoopDiscard ();
				this.poopDiscardPlayed = true;
			}
		} else if (this.currentFrameAnimation == this.stickyAnim) {
			// On the first callback at frame 15 or later, the speed history is cleared, the icon
			// is shown 100 units above, and time slows to 0.1 with the configured ramp.
			// canInterruptSticky is set true on every callback from frame 15.
			if (frame >= 15) {
				if (this.holdFrame == false) {
					this.ResetSpeedRow ();
					Vector3 worldPos = this.myTransform.position;
					worldPos.y += 100f;
					this.stickyManager.ShowIcon (worldPos, true, false);
					TimeScaling.SetTimeScale (0.1f, this.collectionTimeRampDuration, 1f);
					this.holdFrame = true;
				}
				this.canInterruptSticky = true;
			}
		} else if (this.currentFrameAnimation == this.zapAnim) {
			// After zapDuration, a dying character switches to the death animation. Otherwise the
			// zap stops, and HalfUpdate then sees it finished and returns to idle.
			if (Time.time > this.zapTime) {
				if (this.isDying == true && this.playedDeathAnim == false) {
					this.playedDeathAnim = (this.loopingDeathAnim = true);
					this.cameraControl.SetFastZoom (1f, 20f, this.myTransform, 175f, false, new Vector3 (0f, 100f, 0f));
					currentFrameAnim.animCompleteDelegate = null;
					this.PlayAnimation (this.deathAnim, false);
				} else {
                    currentFrameAnim.Stop (true, 0);
				}
			}
		} else if (this.currentFrameAnimation == this.hurtAnim) {
			// A hurt taken while dying hands over to the death animation from frame 8.
			if (this.isDying == true && frame >= 8 && this.playedDeathAnim == false) {
				this.playedDeathAnim = (this.loopingDeathAnim = true);
				this.cameraControl.SetFastZoom (1f, 20f, this.myTransform, 175f, false, new Vector3 (0f, 100f, 0f));
				this.PlayAnimation (this.deathAnim, false);
			}
		} else if (this.currentFrameAnimation == this.deathAnim) {
			// Once looping ends, the animation is forced forward and restarted from the current
			// frame if it stopped. While looping, the direction flips below frame 19 when
			// reversing and above frame 20 when going forward.
			if (!this.loopingDeathAnim) {
				this.currentFrameAnimation.playReverse = false;
				if (!this.currentFrameAnimation.isPlaying) {
					this.currentFrameAnimation.Play (frame, false);
				}
			} else if ((frame < 19 && this.currentFrameAnimation.playReverse == true) || (frame > 20 && this.currentFrameAnimation.playReverse == false)) {
				this.currentFrameAnimation.playReverse = !this.currentFrameAnimation.playReverse;
			}
		} else if (this.currentFrameAnimation == this.celebrateRegAnim) {
			// While rocking out, the celebration ping-pongs between frames 11 and 27. Otherwise it
			// plays forward and returns to idle when done.
			if (this.sfxManager.IsRockingOut ()) {
				if (frame <= 11 && currentFrameAnim.playReverse == true) {
					currentFrameAnim.playReverse = false;
                } else if (frame >= 27 && currentFrameAnim.playReverse == false) {
					currentFrameAnim.playReverse = true;
				}
            } else {
				currentFrameAnim.playReverse = false;
				currentFrameAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.RowIdle);
			}
            // RockOut is called on every callback from frame 14 while rocking out, not only once.
            if (this.sfxManager.IsRockingOut() && frame >= 14)
            {
                this.gameManager.RockOut();
			}
        } else if (this.currentFrameAnimation == this.laserEquipAnim) {
			if (frame >= 14) {
				this.laser.PlayChargeAnim ();
			}
			// Maps frames 0 to 23 onto the charge animation's time; frame 14 gives about 0.61.
			this.laser.SetChargeAnimNormalizedTime (MathS.InverseLerp (0f, 23f, frame));
		} else if (this.isDying == true && this.playedDeathAnim == false) {
			this.playedDeathAnim = (this.loopingDeathAnim = true);
			this.cameraControl.SetFastZoom (1f, 20f, this.myTransform, 175f, false, new Vector3 (0f, 100f, 0f));
			this.PlayAnimation (this.deathAnim, false);
		}
		this.attackTrailRenderer.enabled = showAttackTrail;
	}
	
	/// <summary>
	/// Ignored outside GAME and during any blocking state. Recent inputs choose between the normal
	/// row and chained fast rows.
	/// </summary>
	public void Row (bool forceSlow)
	{
        if (this.gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME || this.IsDead () || this.playedPreSharkAnim || this.IsPoopedOn () || this.IsZapAnim () || this.IsHurtAnim () || this.NeedsHoldInPlace () || this.isLasering || !this.canWhackAgain || !this.canInterruptSticky || this.IsWakeUpAnim () || this.IsJumpPhaseAnim ()) {
			return;
		}
		// The sticky icons are hidden on the first row after the 5 s window.
		if (this.gotStickyTime != 0f && Time.time >= this.gotStickyTime) {
			this.stickyManager.HideIcons ();
			this.gotStickyTime = 0f;
		}
		// Speed rowing is chosen when the last input was at most 0.5 s ago and the three inputs
		// span at most 1.5 s. Example: inputs at 10.0, 10.4 and 10.8 with a call at 11.1 give 0.3
		// and 0.8, so the current animation is left running and only chains to ContinueSpeedRow.
		if (this.rowInputsLatestIndex >= 0 && (Time.time - this.recentRowInputs[this.rowInputsLatestIndex] <= this.speedStepThreshold) && (this.recentRowInputs[this.rowInputsLatestIndex] - this.recentRowInputs[this.rowInputsOldestIndex]) <= speedRowThreshold) {
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ContinueSpeedRow);
		} else {
			if (forceSlow) {
				this.PlayAnimation (this.rowAnim, false);
				this.currentAnim.animCompleteDelegate = null;
			} else if (this.canRowInterrupt) {
				this.PlayAnimation (this.rowAnim, false);
				this.currentAnim.animCompleteDelegate = null;
			} else if (this.rowInputsLatestIndex >= 0 && (Time.time - this.recentRowInputs[this.rowInputsLatestIndex] <= this.speedStepThreshold)) {
				this.PlayAnimation (this.rowBlurAnim, false);
				this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ContinueSpeedRow);
			} else {
				this.PlayAnimation (this.rowAnim, false);
				this.currentAnim.animCompleteDelegate = null;
			}
		}
	}
	
	/// <summary>
	/// Completion callback that keeps chaining blur rows while the last input is within 0.5 s.
	/// Otherwise it returns to idle.
	/// </summary>
	public void ContinueSpeedRow (CharSpriteAnimation anim)
	{
        if (!this.IsDead() && !this.IsZapAnim())
        {
			if ((Time.time - this.recentRowInputs[this.rowInputsLatestIndex] <= this.speedStepThreshold)) {
				this.PlayAnimation (this.rowBlurAnim, false);
				this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ContinueSpeedRow);
			} else {
				this.RowIdle (null);
            }
        }
    }

    /// <summary>
    /// Zeroing the timestamps breaks any streak: Time.time minus 0 is larger than the 0.5 s
    /// threshold once the game has run that long.
    /// </summary>
    public void ResetSpeedRow ()
	{
		for (int i = 0; i < Guy.recentRowInputsSize; i++) {
			this.recentRowInputs [i] = 0f;
		}
	}
	
	/// <summary>
	/// Both indices advance together, so oldest is always the slot after latest, which holds the
	/// oldest of the three times. First call: oldest 0 becomes 1 and latest -1 becomes 0.
	/// </summary>
	public void LogRowInput ()
	{
		if (++this.rowInputsOldestIndex >= Guy.recentRowInputsSize) {
			this.rowInputsOldestIndex = 0;
		}
		if (++this.rowInputsLatestIndex >= Guy.recentRowInputsSize) {
			this.rowInputsLatestIndex = 0;
		}
		this.recentRowInputs [this.rowInputsLatestIndex] = Time.time;
	}
	
	/// <summary>
	/// In GAME it first wakes the character and zooms the camera, then fades the zzz particles.
	/// After that it returns finished animations to idle and ends rock-out whenever the celebration
	/// is not current.
	/// </summary>
	public void HalfUpdate ()
	{
		this.stickyManager.MyUpdate ();
		if (this.currentAnim && this.gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME) {
			if (!this.playedWakeUpAnim) {
				this.fadeZzzs = true;
				this.WakeUp ();
				this.playedWakeUpAnim = true;
				this.cameraControl.SetFastZoom (0.1f, 1f, this.myTransform, 175f, false, new Vector3 (0f, 100f, 0f));
			} else if (this.fadeZzzs) {
				Color startColor = this.zzzParticle.startColor;
				startColor.a = MathS.Lerp (startColor.a, 0f, Time.smoothDeltaTime * this.zzzFadeSpeed);
				this.zzzParticle.startColor = startColor;
				// GameStarted is called on each call while the alpha is between 0.1 and 0.4, not
				// just once. At 0.1 or below the particles stop and the fading ends.
				if (startColor.a <= 0.4f) {
					this.GameStarted ();
				}
				if (startColor.a <= 0.1f) {
					this.zzzParticle.Stop ();
					this.fadeZzzs = false;
				}
			}
			if (!this.isAnimating) {
				if (this.currentAnim == this.zapAnim) {
					this.RowIdle (null);
                } else if (this.currentAnim != this.boatOnlyAnim && this.currentAnim != this.presharkAnim && this.currentAnim != this.stickyAnim && this.currentAnim != this.sleepAnim && this.currentAnim != this.jumpTakeOffAnim && this.currentAnim != this.deathAnim && this.currentAnim != this.wakeUpAnim1 && this.currentAnim != this.wakeUpAnim2 && !this.isLasering && !this.IsDead()) {
					this.RowIdle (null);
				}
				this.currentAnim.animCompleteDelegate = null;
			}
			if (this.currentAnim != this.celebrateRegAnim) {
				this.comboManager.DisableRockOut ();
				this.sfxManager.InterruptRockOut ();
			}
		}
	}
	
	/// <summary>
	/// While invincible the alpha ping-pongs between 0.5 and 1 with a 0.5 s period. For example,
	/// timeInvincible=0.1 gives PingPong(0.2, 0.5)+0.5 = 0.7.
	/// </summary>
	public void SetColor (Color color)
	{
		this.myColor = color;
		if (this.isInvincible == true) {
			this.myColor.a = Mathf.PingPong (this.timeInvincible * 2f, 0.5f) + 0.5f;
		} else {
			this.myColor.a = 1f;
		}
		for (int i = 0; i < this.animationList.Length; i++) {
			this.animationList [i].color = this.myColor;
		}
	}
	
	/// <summary>
	/// Plays only once per run, with a camera shake and vibration.
	/// </summary>
	public void PlayBoatOnlyAnim ()
	{
		if (!this.playedBoatOnly) {
			this.playedBoatOnly = true;
			this.PlayAnimation (this.boatOnlyAnim, false);
			this.currentAnim.animCompleteDelegate = null;
			this.cameraControl.ShakeCamera ();
			Vibration.PlayVibration ();
		}
	}
	
	/// <summary>
	/// Ignored while dying. Sets the letterbox on every call, and playedPreSharkAnim then blocks
	/// rowing, whacking, turning, jumping, waking and the laser.
	/// </summary>
	public void PreShark ()
	{
		if (!this.isDying) {
			if (this.IsCelebrateAnim () == false && !playedPreSharkAnim) {
				this.PlayAnimation (this.presharkAnim, false);
				this.currentAnim.animCompleteDelegate = null;
			}
			this.fe.ShowLetterbox ();
			this.playedPreSharkAnim = true;
		}
	}
	
	public void Turn ()
	{
		// Turning clears the speed-row history and returns to idle when the turn ends.
		if (!this.IsHeartAnim () && !this.IsStickyAnim () && !this.IsDead () && !this.playedPreSharkAnim && !this.IsPoopedOn () && !this.IsZapAnim () && !this.IsHurtAnim () && !this.isLasering) {
			this.PlayAnimation (this.turnAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.RowIdle);
			this.ResetSpeedRow ();
		}
	}
	
	public void Hurt ()
	{
		if (!this.IsDead () && !this.IsZapAnim () && !this.isLasering) {
			this.PlayAnimation (this.hurtAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ResetRow);
			this.cameraControl.ShakeCamera ();
			Vibration.PlayVibration ();
			this.sfxManager.PlaySfxGuyHurt ();
			this.sparkManager.PlaySparkPlayerHit (this.myTransform.position);
		}
	}
	
	/// <summary>
	/// Finds the closest target on one side. It chooses the high attack when that target is more
	/// than attackHighYDiff above and within 600 units; otherwise it uses the low attack.
	/// overridePlay restarts the whack even when the same whack is still playing.
	/// </summary>
	public void Whack ()
	{
        if (this.canWhackAgain == false || this.IsDead () || this.playedPreSharkAnim || this.IsPoopedOn () || this.IsZapAnim () || this.IsHurtAnim () || this.isLasering || !this.canInterruptSticky || this.IsWakeUpAnim ())
        {
			return;
		}
		this.ResetSpeedRow ();
		Vector3 closestHittable = this.FindClosestHittable ();
		this.canWhackAgain = false;
		this.isPaddleWhackBangFrame = true;
		this.sfxManager.PlayAttackSwing ();
		if (closestHittable != Vector3.zero && closestHittable.y > this.myTransform.position.y + this.attackHighYDiff && Vector3.Distance (closestHittable, this.myTransform.position) < 600f) {
			this.PlayAnimation (this.whackHighAnim, false, true);
			this.currentAnim.animCompleteDelegate = null;
			this.attackAnimations = this.boat.transform.FindChild ("BoatAnim/AttackAnims").GetComponent<Animation> ();
			this.attackAnimations.Play ("GuyAttackHighAnim", PlayMode.StopAll);
		} else {
			this.PlayAnimation (this.whackAnim, false, true);
			this.currentAnim.animCompleteDelegate = null;
			this.attackAnimations.Play ("GuyAttackLowAnim", PlayMode.StopAll);
		}
	}
	
	/// <summary>
	/// Searches objects tagged Hittable. For three known clone names it uses the position from
	/// their own GetTransform. It keeps the nearest position with x below the character's when
	/// IsBoatFacingScreenRight is true, and above it otherwise.
	/// </summary>
	private Vector3 FindClosestHittable ()
	{
		GameObject[] hittables = GameObject.FindGameObjectsWithTag ("Hittable");
		// Vector3.zero stands for no target, so hittables located at the origin are skipped, and
		// Whack tests for this value.
		Vector3 result = Vector3.zero;
		float closestSqrDistance = float.PositiveInfinity;
		Vector3 position = this.myTransform.position;
		foreach (GameObject hittable in hittables) {
			Vector3 hittablePosition = hittable.transform.position;
			if (hittable.name == "PiranhaNGUI(Clone)") {
				hittablePosition = hittable.GetComponent<Piranha> ().GetTransform ().position;
			} else if (hittable.name == "SeagullNGUI(Clone)") {
				hittablePosition = hittable.GetComponent<Seagull> ().GetTransform ().position;
			} else if (hittable.name == "PufferfishNGUI(Clone)") {
				hittablePosition = hittable.GetComponent<Pufferfish> ().GetTransform ().position;
			}
			float sqrDistance = (hittablePosition - position).sqrMagnitude;
			if (sqrDistance < closestSqrDistance && hittablePosition != Vector3.zero && ((this.boat.IsBoatFacingScreenRight () && hittablePosition.x < this.myTransform.position.x) || (!this.boat.IsBoatFacingScreenRight () && hittablePosition.x > this.myTransform.position.x))) {
				result = hittablePosition;
				closestSqrDistance = sqrDistance;
			}
		}
		return result;
	}

    public void Zap ()
	{
		// Also blocked during the heart and sticky animations and while already zapped.
		// MyFrameDelegate ends the zap once zapTime passes.
		if (!this.IsDead () && !this.IsHeartAnim () && !this.IsStickyAnim () && !this.isLasering && !this.IsZapAnim ()) {
			this.zapTime = Time.time + this.zapDuration;
			Vibration.PlayVibration ();
			this.PlayAnimation (this.zapAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ResetRow);
		}
	}
	
	public void Pooped ()
	{
		// Blocked while invincible. The hit animation chains into PoopIdle and the combo is
		// disabled.
		if (!this.IsDead () && !this.IsInvincible () && !this.IsZapAnim ()) {
			this.PlayAnimation (this.poopedAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.PoopIdle);
			this.gameManager.DisableCombo ();
			this.sfxManager.PlaySeagullPoopHit ();
			this.sfxManager.PlaySfxGuyDisgust ();
		}
	}
	
	/// <summary>
	/// Re-arms the wipe and discard sound latches and returns to row idle when the idle animation
	/// ends.
	/// </summary>
	public void PoopIdle (CharSpriteAnimation anim)
	{
		if (!this.IsDead () && !this.IsInvincible () && !this.IsZapAnim ()) {
			this.poopWipePlayed = false;
			this.poopDiscardPlayed = false;
			this.PlayAnimation (this.poopIdleAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ResetRow);
			this.doPoopIdle = true;
		}
	}
	
	/// <summary>
	/// Signature matches the completion delegate, so animations can chain into it directly.
	/// </summary>
	public void ResetRow (CharSpriteAnimation anim)
	{
		this.ResetSpeedRow ();
		this.RowIdle (null);
	}
	
	public void JumpTakeOff ()
	{
		// An early return leaves jumpRequested false, so MyUpdate retries the take-off on the next
		// call during free fall. Beyond this guard, jumpRequested is set even when the animation
		// is skipped.
		if (this.IsDead () || this.playedPreSharkAnim || this.IsPoopedOn () || this.IsZapAnim () || this.IsHurtAnim () || this.IsHeartAnim ())
            return;
			if (!this.IsCelebrateAnim () && !this.isLasering && !this.IsWhackAnim () && !this.IsWhackHighAnim () && this.canInterruptSticky) {
				this.PlayAnimation (this.jumpTakeOffAnim, false);
				this.currentAnim.animCompleteDelegate = null;
				if (!this.sfxManager.IsPlayingGuySfx ()) {
					this.sfxManager.PlaySfxGuyEffort ();
				}
			}
		this.jumpRequested = true;
	}
	
	public void JumpLand ()
	{
		if (!this.IsDead () && !this.IsCelebrateAnim () && !this.IsHeartAnim () && !this.IsPoopedOn () && !this.IsStickyAnim () && !this.isLasering && !this.IsWhackAnim () && !this.IsWhackHighAnim () && !this.IsZapAnim () && this.canInterruptSticky) {
			this.PlayAnimation (this.jumpLandAnim, false);
			this.currentAnim.animCompleteDelegate = null;
		}
		// The splash spans from front to back in facing order. The negated fall speed is passed to
		// the landing sounds.
		this.ResetSpeedRow ();
		float waterLevel = this.boat.GetWaterLevel ();
		if (this.boat.IsBoatFacingScreenRight ()) {
			this.sparkManager.PlayBoatSplashParticle (new Vector3 (this.frontPosition, waterLevel, 0f), new Vector3 (this.backPosition, waterLevel, 0f));
		} else {
			this.sparkManager.PlayBoatSplashParticle (new Vector3 (this.backPosition, waterLevel, 0f), new Vector3 (this.frontPosition, waterLevel, 0f));
		}
		this.jumpRequested = false;
		this.sfxManager.PlayWaterBoatLand (-this.boat.GetBoatFallSpeed ());
		this.sfxManager.PlayWaterSlosh (-this.boat.GetBoatFallSpeed ());
	}
	
	public void WakeUp ()
	{
		// The wake-up sound plays even when a blocking state suppresses the animation.
		this.sfxManager.PlaySfxGuyWakeup ();
		if (!this.IsDead () && this.playedPreSharkAnim == false && !this.IsPoopedOn () && !this.IsZapAnim () && !this.IsHurtAnim ()) {
			this.PlayAnimation (this.wakeUpAnim1, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ResetRow);
		}
	}
	
	public void Sleep ()
	{
		this.PlayAnimation (this.sleepAnim, false);
		this.currentAnim.animCompleteDelegate = null;
		this.zzzParticle.Play ();
	}
	
	public bool CanInturruptAttack()
    {
		return this.canWhackAgain;
	}

	/// <summary>
	/// Returns to idle and re-enables whacking and row interruption. It is ignored while dead,
	/// lasering or zapped.
	/// </summary>
	public void RowIdle (CharSpriteAnimation anim)
	{
		if (!this.IsDead () && !this.isLasering && !this.IsZapAnim ()) {
			this.canWhackAgain = true;
			this.canRowInterrupt = true;
			this.PlayAnimation (this.guyIdleAnim, false);
			this.currentAnim.animCompleteDelegate = null;
		}
	}
	
	public void EndZap ()
	{
		if (!this.IsDead () && !this.IsWakeUpAnim () && !this.isLasering) {
			this.RowIdle (null);
		}
	}
	
	public void Celebration ()
	{
		// rockOutCount counts starts, not loops. invincibleRockOut tests the timed flag only, not
		// IsInvincible.
		if (!this.IsDead () && !this.IsCelebrateAnim () && !this.isLasering && !this.IsZapAnim () && this.canInterruptSticky) {
			this.cameraControl.SetFastZoom (0.25f, 1.5f, this.myTransform, 275f, false, new Vector3 (0f, 100f, 0f));
			this.PlayAnimation (this.celebrateRegAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ContinueRockOut);
			this.comboManager.PlayRockBonus ();
			this.sfxManager.PlaySfxGuyRockOut ();
			this.rockOutCount++;
			if (this.isInvincible) {
				this.invincibleRockOut = true;
			}
		}
	}
	
	/// <summary>
	/// Replays the celebration while rock-out music continues, then stops chaining.
	/// </summary>
	public void ContinueRockOut (CharSpriteAnimation anim)
	{
		if (this.sfxManager.IsRockingOut () && !this.IsPoopedOn () && !this.IsZapAnim ()) {
			this.comboManager.PlayRockBonus ();
			this.PlayAnimation (this.celebrateRegAnim, false);
			this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.ContinueRockOut);
		} else {
			this.currentAnim.animCompleteDelegate = null;
		}
	}
	
	/// <summary>
	/// Requires GAME state, ammo, and no blocking state. Pauses the shark, marks the laser engaged
	/// and chains from the equip animation into LoopLaser.
	/// </summary>
	public void EngageLaser ()
	{
		if (this.gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME || this.IsDead () || this.playedPreSharkAnim || this.IsZapAnim () || this.isLasering || !this.canInterruptSticky || this.IsWakeUpAnim () || this.laser.ammoCount <= 0) {
			return;
		}
		this.sharkMeter.PauseShark (true);
		this.usingSuper = true;
		this.isLasering = true;
		this.laserDelayTime = Time.time + this.laser.superDuration;
		this.PlayAnimation (this.laserEquipAnim, false);
		this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.LoopLaser);
		this.laser.StartSuper ();
		this.usedLaser = true;
	}
	
	public int GetLaserAmmoCount ()
	{
		return this.laser.ammoCount;
	}
	
	public int GetLaserAmmoUsed ()
	{
		return this.laser.ammoUsed;
	}
	
	/// <summary>
	/// Resets laserDelayTime, so the superDuration countdown is measured from the start of the loop
	/// rather than from the equip.
	/// </summary>
	public void LoopLaser (CharSpriteAnimation anim)
	{
		this.PlayAnimation (this.laserAnim, false);
        this.laser.PlaySuperAnim();
        this.currentAnim.animCompleteDelegate = null;
		this.laserDelayTime = Time.time + this.laser.superDuration;
	}
	
	public void ReloadLaser ()
	{
		this.PlayAnimation (this.laserReloadAnim, false);
		this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.DisengageLaser);
	}
	
	public void DisengageLaser (CharSpriteAnimation anim)
	{
		// Starts the return-to-idle 4 frames in while ammo remains, and from frame 0 when it is
		// empty.
		int startFrameOffset = (this.laser.ammoCount <= 0) ? 0 : 4;
		this.PlayAnimation (this.laserToIdleAnim, false, startFrameOffset);
		this.currentAnim.animCompleteDelegate = new CharSpriteAnimation.AnimCompleteDelegate (this.LaserDisengaged);
	}
	
	/// <summary>
	/// Ends the whole laser engagement, unpauses the shark and returns to row idle.
	/// </summary>
	public void LaserDisengaged (CharSpriteAnimation anim)
	{
		this.usingSuper = false;
		this.sharkMeter.PauseShark (false);
		this.isLasering = false;
		this.disengagingLaser = false;
		this.ResetRow (null);
	}
	
	/// <summary>
	/// True only during the looping laser animation. LaserEngaged also covers equip, reload and
	/// disengage.
	/// </summary>
	public bool IsLasering ()
	{
		return this.currentAnim == this.laserAnim;
	}
	
	public bool LaserEngaged ()
	{
		return this.isLasering;
	}
	
	public void GameStarted ()
	{
		this.sharkMeter.StartGame ();
	}
	
	public bool DidUseLaser ()
	{
		return this.usedLaser;
	}
	
	public bool DidGetHeart ()
	{
		return this.gotHeart;
	}
	
	public void OpenedChest ()
	{
		this.openedChest = true;
	}
	
	public bool DidOpenChest ()
	{
		return this.openedChest;
	}
	
	public int GetRockOutCount ()
	{
		return this.rockOutCount;
	}
	
	public bool DidInvincibleRockOut ()
	{
		return this.invincibleRockOut;
	}
	
	public void SetLaserKilledMine ()
	{
		this.laserKilledMine = true;
	}
	
	public bool DidLaserKilledMine ()
	{
		return this.laserKilledMine;
	}
	
	private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse, int startFrameOffset)
	{
		this.PlayAnimation (newAnim, reverse, false, startFrameOffset);
	}
	
	private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse)
	{
		this.PlayAnimation (newAnim, reverse, false);
	}
    
	private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse, bool overridePlay)
	{
		this.PlayAnimation (newAnim, reverse, overridePlay, 0);
	}
	
	/// <summary>
	/// If the same animation is already playing, it restarts only when overridePlay is set;
	/// otherwise the call changes nothing. A reverse start uses frames - 1 + offset, so 24 frames
	/// give frame 23. A switch stops the old animation, clearing its delegate and colliders, before
	/// enabling the new one.
	/// </summary>
	private void PlayAnimation (CharSpriteAnimation newAnim, bool reverse, bool overridePlay, int startFrameOffset)
	{
		int startFrame = 0;
        if (newAnim == this.currentAnim && newAnim.isPlaying)
        {
            if (overridePlay && this.currentAnim != null)
            {
				startFrame = ((!reverse) ? (0 + startFrameOffset) : (this.currentAnim.frames - 1 + startFrameOffset));
				this.currentAnim.Play (startFrame);
			}
			return;
		}
		if (this.currentAnim != null) {
			this.StopAnimation (this.currentAnim, false);
		}
		this.currentAnim = newAnim;
		// A null animation leaves nothing current after the old one stops.
		if (this.currentAnim == null) {
			return;
		}
		this.EnableColliders (this.currentAnim, true);
		this.currentAnim.playReverse = reverse;
		startFrame = ((!reverse) ? (0 + startFrameOffset) : (this.currentAnim.frames - 1 + startFrameOffset));
		this.currentAnim.Play (startFrame);
	}
	
	/// <summary>
	/// With show true, Stop is called and the colliders are left as they are. With show false,
	/// StopAll runs and the colliders are disabled.
	/// </summary>
	private void StopAnimation (CharSpriteAnimation anim, bool show)
	{
		if (anim != null) {
			anim.animCompleteDelegate = null;
			if (show) {
				anim.Stop (true, -1);
			} else {
				anim.StopAll (anim);
				this.EnableColliders (anim, false);
			}
		}
	}
	
	private void EnableColliders (CharSpriteAnimation anim, bool val)
	{
		// The animation must be a key in animColliderTable; for any other animation the cast
		// yields null and the loop throws.
		Collider[] colliders = (Collider[])this.animColliderTable [anim];
		for (int i = 0; i < colliders.Length; i++) {
			colliders [i].enabled = val;
		}
	}
}
