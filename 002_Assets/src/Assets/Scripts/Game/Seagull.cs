/*
 * Runs one seagull enemy from spawn to reuse. Send places it relative to the right screen edge,
 * and MyUpdate, which acts only in the GAME state, moves it sideways each frame by the wave speed,
 * the boat speed and its own fly rate. The frame callback of the current flap or glide animation
 * raises or lowers it, and handlePoop drops a poop when the player is ahead of it and more than 50
 * units below. Contacts reported to OnHandleTriggerStay pick a death path; each one sets isDead,
 * stops the animation and hands the body to the rigidbody. Once its animation has been invisible
 * for over 3 seconds, Reset parks it at x -12000 with all flags cleared.
 */
using UnityEngine;

// Controller specific for for the seagull
public class Seagull : EntityBase
{
    /// <summary>
    /// Tuning values for this bird. Send replaces the default set with the one it receives, and
    /// every movement, scoring and coin step reads from it.
    /// </summary>
    private SeagullVO seagullVO;
    private Rigidbody myRigidbody;

    // Flapping
    private CharSpriteAnimation animFly;
    private CharSpriteAnimation animGlide;
    private CharSpriteAnimation[] seagullAnimList;
    private CharSpriteAnimation currentAnim;
    /// <summary>
    /// Records the last flap-start frame seen (4, 10 or 19) in MyFrameDelegate. Reset sets it back
    /// to 0.
    /// </summary>
    private int lastFlapFrame;

    // Dead feathers
    private CharSpriteAnimation feathersAnim;
    private Transform feathersTransform;
    /// <summary>
    /// Set after a paddle kill. While it is set, SetFeathersColor fades the feather sprite out.
    /// </summary>
    private bool fadeFeathers = false;

    // External components
    private Boat boat;
    private CameraLogic cameraControl;
    private Transform characterTintControl;
    private GameStateManager gameStateManager;
    private PopCanManager popCanManager;
    private GameManager gameManager;
    private GameEngine gameEngine;
    private Guy guy;
    private SfxManager sfxManager;
    private Water water;
    private SparkManager sparkManager;

    private Camera cameraCamera;
    private float cameraPixelWidth;
    private float cameraPixelHeight;

    private float animPositionLeft;
    private float animPositionRight;
    private float animPositionBottom;
    private float animPositionTop;

    /// <summary>
    /// Altitude floor: when the bird drops below this y, MyUpdate switches to the flap animation.
    /// Send sets it to the world point at the right screen edge, 75% of the way up the screen.
    /// </summary>
    private Vector3 initialPosition;

    private bool isActive = false;
    private bool isDead = false;
    private Color myColor;

    private int numAnimations = 0;

    /// <summary>
    /// Seconds the current animation has been off-screen in a row. It is cleared whenever the
    /// animation is visible again.
    /// </summary>
    private float timeInvisible = 0f;

    // If seagull is hit by laser.
    private bool lasered = false;

    /// <summary>
    /// Centre of the shaking while the bird is held by the laser. It is recorded on the first laser
    /// contact only.
    /// </summary>
    private Vector3 gotLaseredPos = Vector3.zero;

    // Poop
    private bool launchPoop = false;

    private Transform poopTransform;
    private CharSpriteAnimation poopAnim;
    private Rigidbody poopRigidbody;
    private float currentFlyRate = 0f;

    private bool hasPlayedPoopSplash = false;

	/// <summary>
	/// The last UpdateData seen in the GAME state. It stays null until the first such frame, and
	/// collisions are ignored until then. HandleAttackCollision reads its paddle bang-frame flag.
	/// </summary>
	UpdateData mUpdateData;
	
    /// <summary>
    /// Caches the children, rigidbody and scene objects by name, so each named object must exist
    /// when Awake runs.
    /// </summary>
    public void Awake()
    {
        seagullVO = new SeagullVO();

        myTransform = transform;

        animTransform = myTransform.Find("SeagullAnims");

        // The rigidbody sits on the anims child, so death physics moves animTransform rather than
        // the root transform.
        myRigidbody = animTransform.rigidbody;

        myColor = Color.white;

        Transform seagullTransform = animTransform.Find("SeagullFlapAnim");
        animFly = seagullTransform.GetComponent<CharSpriteAnimation>();
        lastFlapFrame = 0;

        animGlide = animTransform.Find("SeagullGlideAnim").GetComponent<CharSpriteAnimation>();

        seagullAnimList = new CharSpriteAnimation[]
        {
            animFly,
            animGlide
        };

        numAnimations = seagullAnimList.Length;

        initialPosition = animTransform.position;
        // Only z is replaced here, so the bird draws at the seagull depth layer.
        initialPosition.z = NGUIDepthHelper.GetZOffset( NGUIDepthHelper.Object_Depth.Depth_Seagull);

        feathersTransform = myTransform.Find("SeagullFeathers");
        feathersAnim = feathersTransform.GetComponent<CharSpriteAnimation>();
        // The feather and poop sprites use the enemy render queue. Their z values come from their
        // own depth entries.
        feathersAnim.materialRenderQueue = (int)NGUIDepthHelper.RenderQueue.Queue_Enemies;
        Vector3 featherPosition = feathersTransform.position;
        featherPosition.z = NGUIDepthHelper.GetZOffset( NGUIDepthHelper.Object_Depth.Depth_Feather );
        feathersTransform.position = featherPosition;

        boat = GameObject.Find("Boat").GetComponent<Boat>();
        cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
        characterTintControl = GameObject.Find("Character_Tint_Ctrl").transform;
        gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        guy = GameObject.Find("Guy").GetComponent<Guy>();
        water = GameObject.Find("Water").GetComponent<Water>();
        sparkManager = GameObject.Find("SparkManager").GetComponent<SparkManager>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();

        poopTransform = myTransform.Find("Seagull Poop").transform;

        poopAnim = poopTransform.GetComponent<CharSpriteAnimation>();
        poopAnim.materialRenderQueue = (int)NGUIDepthHelper.RenderQueue.Queue_Enemies;
        poopRigidbody = poopTransform.rigidbody;
    }

    /// <summary>
    /// Runs after every Awake, so SfxManager.instance and the camera from CameraLogic are
    /// available. The camera's pixel size is cached once here and reused for all spawn and movement
    /// maths.
    /// </summary>
    public void Start()
    {
        sfxManager = SfxManager.instance;
        cameraCamera = cameraControl.GetCamera();
        cameraPixelWidth = cameraCamera.pixelWidth;
        cameraPixelHeight = cameraCamera.pixelHeight;

        for (int i = 0; i < seagullAnimList.Length; i++)
        {
			seagullAnimList[ i ].Stop( false, 0 );

            // Sprites with alpha get the regular enemy shader, and the rest get the GLES2 variant.
            seagullAnimList[i].materialShader = seagullAnimList[i].hasAlpha ? "Waves/Sprites Geometry Enemies" : "Waves/GLES2/Sprites Geometry Enemies - GLES2";
        }

        poopAnim.materialShader = poopAnim.hasAlpha ? "Waves/Sprites Geometry Enemies" : "Waves/GLES2/Sprites Geometry Enemies - GLES2";
        feathersAnim.materialShader = feathersAnim.hasAlpha ? "Waves/Sprites Geometry Enemies" : "Waves/GLES2/Sprites Geometry Enemies - GLES2";
    }

    /// <summary>
    /// Returns the bird to an idle pooled state. Gravity is turned off, the body is put to sleep
    /// and velocity is zeroed so a falling corpse stops. The root is parked far off at x -12000.
    /// The anims child's local position and rotation are cleared because death physics and spinning
    /// moved it.
    /// </summary>
    public override void Reset()
    {
        myRigidbody.useGravity = false;
        myRigidbody.Sleep();
        myRigidbody.velocity = Vector3.zero;
        myTransform.position = new Vector3(-12000f, 0f, NGUIDepthHelper.GetZOffset( NGUIDepthHelper.Object_Depth.Depth_Seagull ));
        myTransform.localRotation = Quaternion.identity;
        animTransform.localPosition = Vector3.zero;
        animTransform.localRotation = Quaternion.identity;

        isActive = false;
        isDead = false;
        timeInvisible = 0f;
        currentFlyRate = 0f;
        lastFlapFrame = 0;
        lasered = false;
        gotLaseredPos = Vector3.zero;

        ResetPoop();
        ResetFeathers();

        for (int i = 0; i < seagullAnimList.Length; i++)
        {
			seagullAnimList[ i ].Stop( false, 0 );
        }
    }

    public override void MyUpdate(ref UpdateData updateData)
    {
        GameStateManager.GAME_STATE gameState = gameStateManager.currentGameState;

        if (gameState == GameStateManager.GAME_STATE.GAME)
        {
			mUpdateData = updateData;
			
            // A poop that has fallen below y -800 is stopped and frozen in place. launchPoop stays
            // true until the next ResetPoop.
            if (poopAnim.isPlaying)
            {
                if (poopTransform.position.y < -800f)
                {
                    poopAnim.Stop(false, 0);
                    poopRigidbody.useGravity = false;
                    poopRigidbody.velocity = Vector3.zero;
                    poopRigidbody.angularVelocity = Vector3.zero;
                }
            }

            // An inactive bird gets only the poop cleanup above.
            if (!isActive || currentAnim == null)
            {
                return;
            }

            // Will get random positions based on original position to get the shaking feel.
            if (lasered)
            {
                // While the laser keeps firing, the bird shakes within ±5 units on each axis
                // around the spot where it was hit. For example, Random.value 0.9 gives +4. When
                // the laser stops, the bird falls dead.
                if (guy.IsLasering())
                {
                    animTransform.position = new Vector3
                                (
                                    gotLaseredPos.x + 10f * (Random.value - 0.5f),
                                    gotLaseredPos.y + 10f * (Random.value - 0.5f),
                                    gotLaseredPos.z + 10f * (Random.value - 0.5f)
                                );
                }
                else
                {
                    lasered = false;
                    PlayDeadAnim();
                }
            }
            else if (!isDead)
            {
                float boatSpeed = boat.GetBoatSpeedFactor();
                // Example: waveSpeed 100, boatSpeed 200 and a speed factor of 0.5 give velX = -100
                // - 100 = -200. With minFlyRate 50, gullContribution is -150 units per second.
                float velX = (-updateData.waveSpeed - updateData.boatSpeed * boatSpeed);

                float gullContribution = velX + seagullVO.minFlyRate;
                Vector3 movePosition = animTransform.position;

                handlePoop();

                // The callback is reassigned every frame so that whichever animation is current
                // drives the vertical motion.
                currentAnim.frameDelegate = MyFrameDelegate;
                // The bird flaps when it is below its altitude floor, or when it is less than a
                // quarter of the screen's pixel height above the wave at its x.
                if (movePosition.y < initialPosition.y || movePosition.y < water.GetWaveY(movePosition.x) + cameraPixelHeight * 0.25f)
                {
                    PlayAnimation(animFly, false);
                }

                if (currentAnim == animFly || currentAnim == animGlide)
                {
                    movePosition.x += gullContribution * Time.smoothDeltaTime;
                }

                animTransform.position = movePosition;
            }
            else if (currentAnim.isVisible)
            {
                // A dead bird that is still visible spins around z at rotateRate degrees per
                // second.
                animTransform.Rotate(-Vector3.forward * Time.deltaTime * seagullVO.rotateRate);
            }

            if (!currentAnim.isVisible)
            {
                timeInvisible += Time.deltaTime;

                // For example, at 60 fps about 180 invisible frames in a row pass the 3 second
                // limit and recycle the bird.
                if (timeInvisible > 3f)
                {
                    Reset();
                }

                return;
            }
            else
            {
                timeInvisible = 0f;

                // When the current animation stops on its own while the bird is alive, glide takes
                // over. PlayAnimation ignores the call if glide is already playing.
                if (!currentAnim.isPlaying && !isDead)
                {
                    PlayAnimation(animGlide, false);
                }
            }
        }
        else if (gameState == GameStateManager.GAME_STATE.DEATH)
        {
            // In the DEATH state the current animation is stopped and deactivated. StopAnimation
            // ignores null.
            StopAnimation(currentAnim);
        }
    }

    public Transform GetTransform()
    {
        return animTransform;
    }

    /// <summary>
    /// Runs only for a live, unlasered bird. While a poop is in flight, it tilts the poop toward 45
    /// degrees and plays the miss sound once when the poop passes below y 100. Otherwise it checks
    /// whether to launch one.
    /// </summary>
    private void handlePoop()
    {
        if (launchPoop)
        {
            Vector3 eulerAngles = poopTransform.eulerAngles;
            // The lerp factor is scaled by frame time, so the tilt eases toward 45 degrees rather
            // than snapping.
            eulerAngles.z = MathS.Lerp(eulerAngles.z, 45f, Time.deltaTime * 2f);

            poopTransform.eulerAngles = eulerAngles;

            if (!hasPlayedPoopSplash)
            {
                if (poopTransform.position.y < 100f)
                {
                    hasPlayedPoopSplash = true;
                    sfxManager.PlaySfxSeagullPoopMiss();
                }
            }
        }
        else if (guy.GetPosition().x - animTransform.position.x + Random.Range(-10f, 10f) <= currentFlyRate)
        {
            // The player must be level with the bird or to its right.
            if (guy.GetPosition().x >= animTransform.position.x)
            {
                // If player is above seagull, poop.				
                if (animTransform.position.y - guy.GetPosition().y > 50f)
                {
                    SendPoop();
                    PlayAnimation(animFly, false);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the bird with new tuning values. The call is ignored while the player is dead or the
    /// bird is already in use. If vo is not a SeagullVO, the bird stays inactive.
    /// </summary>
    public override void Send(BaseVO vo, float difficultyFactor, int xOffset)
    {
        if (guy.IsDead() || isActive)
        {
            return;
        }

        seagullVO = vo as SeagullVO;

        _vo = vo as SeagullVO;
        _difficultyFactor = difficultyFactor;

        if (seagullVO == null)
        {
            return;
        }

        animTransform.localScale = Vector3.one * seagullVO.scaleFactor;
        animTransform.rotation = Quaternion.identity;
        PlayAnimation(animFly, false);

        // Screen x = pixelWidth is the right edge, and y at 75% of the height. The camera's z is
        // passed as the depth.
        Vector3 centerScreenPosition = cameraCamera.ScreenToWorldPoint(new Vector3(cameraPixelWidth, cameraPixelHeight * 0.75f, cameraControl.GetPosition().z));

        Vector3 targetPosition = animTransform.position;
        // Takes the right edge and moves it inward by half the scaled sprite width, then by
        // screenXOffsetSpawn and the caller's xOffset. The caller's offset lets several birds
        // spawn apart.
        targetPosition.x = centerScreenPosition.x - currentAnim.width * animTransform.localScale.x * 0.5f - screenXOffsetSpawn - xOffset;
        targetPosition.y = seagullVO.ySpawnPos;
        targetPosition.z = NGUIDepthHelper.GetZOffset( NGUIDepthHelper.Object_Depth.Depth_Seagull );
        animTransform.position = targetPosition;

        initialPosition = centerScreenPosition;
        isActive = true;
        isDead = false;
        timeInvisible = 0f;

        // Poop and feathers are reset after positioning, so the poop starts 20 units under the new
        // spawn point.
        ResetPoop();
        ResetFeathers();
    }

    /// <summary>
    /// Launches the poop from 20 units under the bird, level and with gravity on. Its tilt and
    /// splash are then handled in handlePoop.
    /// </summary>
    private void SendPoop()
    {
        poopAnim.Play(0);
        poopRigidbody.useGravity = true;

        Vector3 eulerAngles = poopTransform.eulerAngles;
        eulerAngles.z = 0f;

        poopTransform.eulerAngles = eulerAngles;

        Vector3 pos = new Vector3(animTransform.position.x, animTransform.position.y - 20f, poopTransform.position.z);
        poopTransform.position = pos;

        launchPoop = true;
        hasPlayedPoopSplash = false;
        sfxManager.PlaySeagullPoop();
    }

    /// <summary>
    /// Puts the poop back under the bird, stopped, with gravity off and flags cleared, ready for
    /// the next launch.
    /// </summary>
    private void ResetPoop()
    {
        Vector3 pos = new Vector3(animTransform.position.x, animTransform.position.y - 20f, poopTransform.position.z);
        poopTransform.position = pos;
        poopTransform.localRotation = Quaternion.identity;

        poopRigidbody.useGravity = false;
        poopRigidbody.velocity = Vector3.zero;

        poopAnim.Stop(false, 0);

        launchPoop = false;
        hasPlayedPoopSplash = false;
    }

    /// <summary>
    /// Counts the kill and lets the body drop under gravity.
    /// </summary>
    private void Fall()
    {
        gameManager.IncrementKills();
        myRigidbody.useGravity = true;
    }

    /// <summary>
    /// Counts the kill and throws the body away from the boat in the x-y plane at 550 units per
    /// second. If the bird sits exactly on the boat's position, the normalized direction is zero
    /// and it simply drops.
    /// </summary>
    private void Fly()
    {
        gameManager.IncrementKills();

        Vector3 flyDirection = animTransform.position - boat.GetTransform().position;
        flyDirection.z = 0f;
        myRigidbody.velocity = flyDirection.normalized * 550f;
        myRigidbody.useGravity = true;
    }

    /// <summary>
    /// Death from the paddle's low swing or the end of a laser: a sideways push of 3000 to the
    /// right, then a gravity fall.
    /// </summary>
    private void PlayDeadAnim()
    {
        if (!isDead)
        {
            isDead = true;
        }

        if (currentAnim != null)
        {
            currentAnim.Stop(true, -1);
        }

        myRigidbody.AddForce(Vector3.right * 3000f);
        Fall();
    }

    /// <summary>
    /// Death from the boat landing on or hitting the bird. It plays the jump-kill response, sound,
    /// spark, score and coins 50 units above the bird, then slows time and shakes for the attack
    /// duration before throwing the body.
    /// </summary>
    private void PlayJumpKill()
    {
        if (!isDead)
        {
            isDead = true;
        }

        boat.JumpKill();
        sfxManager.PlayJumpHit();

        Vector3 sparkPosition = new Vector3(animTransform.position.x, animTransform.position.y + 50f, animTransform.position.z);
        sparkManager.PlaySpark(sparkPosition);
        sparkManager.PlayHitScore(animTransform.position, seagullVO.points, true);

        SpawnCoin(sparkPosition);

        if (currentAnim != null)
        {
            currentAnim.Stop(true, -1);
        }

        TimeScaling.SetTimeScale(gameEngine.attackScale, gameEngine.attackScaleDuration);
        StartCoroutine(Shake(gameEngine.attackScaleDuration, 5f));
        Fly();
    }

    /// <summary>
    /// Death from the paddle's high swing: the body is thrown away from the boat.
    /// </summary>
    private void PlayFlyingDeadAnim()
    {
        if (!isDead)
        {
            isDead = true;
        }

        if (currentAnim != null)
        {
            currentAnim.Stop(true, -1);
        }

        Fly();
    }

    /// <summary>
    /// Called per animation frame, so vertical speed follows the animation's frame rate rather than
    /// real time. Flap frames 0-4, 10-14 and 19-23 lift the bird by flyUpRate times the screen
    /// pixel height, and all other frames sink it. For example, flyUpRate 0.002 on a 720 pixel
    /// screen lifts it 1.44 units per frame.
    /// </summary>
    private void MyFrameDelegate(CharSpriteAnimation spr, int frame)
    {
        if (currentAnim == animFly)
        {
            Vector3 position = animTransform.position;
            if (frame < 5 || (frame >= 10 && frame < 15) || (frame >= 19 && frame < 24))
            {
                if (frame != lastFlapFrame)
                {
                    if (frame == 4 || frame == 10 || frame == 19)
                    {
                        lastFlapFrame = frame;
                    }
                }

                position.y += seagullVO.flyUpRate * cameraPixelHeight;
            }
            else
            {
                position.y -= seagullVO.sinkRate * cameraPixelHeight;
            }
            animTransform.position = position;
        }
        else if (currentAnim == animGlide)
        {
            Vector3 position = animTransform.position;
            position.y -= seagullVO.sinkRate * cameraPixelHeight;
            animTransform.position = position;
        }
    }

    /// <summary>
    /// Poop and feathers are recoloured every call, but the bird only while active. The feather
    /// fade also advances only when this is called.
    /// </summary>
    public override void SetColor(Color color)
    {
        myColor = color;

        SetPoopColor(myColor);
        SetFeathersColor(myColor * seagullVO.tint);

        if (isActive)
        {
            SetColorBird(myColor * seagullVO.tint);
        }
    }

    // Can possibly only set color of seagull animations that are visible.
    // But the problem is that it's seeing the color for a second, then applying the color right after.
    private void SetColorBird(Color myColor)
    {
        // Every bird animation gets the colour, not just the visible one.
        for (int i = 0; i < numAnimations; ++i)
        {
            seagullAnimList[i].color = myColor;
        }
    }

    private void SetPoopColor(Color myColor)
    {
        if (poopAnim.isVisible)
        {
            poopAnim.color = myColor;
        }
    }

    private void SetFeathersColor(Color myColor)
    {
        // After a paddle kill, each call keeps the new tint but moves alpha toward 0 by a factor
        // of smoothDeltaTime times 4. The feathers stop once alpha reaches 0.
        if (feathersAnim.isVisible && fadeFeathers)
        {
            Color temp = feathersAnim.color;

            temp.a = MathS.LerpUnclamped(temp.a, 0f, Time.smoothDeltaTime * 4f);
            temp.r = myColor.r;
            temp.g = myColor.g;
            temp.b = myColor.b;

            if (temp.a == 0f)
            {
                feathersAnim.Stop(false, 0);
            }

            feathersAnim.color = temp;
        }
    }

    /// <summary>
    /// Restores full alpha and takes the tint from the tint control's local scale, with x, y and z
    /// used as r, g and b. It then stops the feathers and turns the fade off.
    /// </summary>
    private void ResetFeathers()
    {
        Color temp = feathersAnim.color;
        temp.a = 1f;
        temp.r = characterTintControl.localScale.x;
        temp.g = characterTintControl.localScale.y;
        temp.b = characterTintControl.localScale.z;
        feathersAnim.Stop(false, 0);
        feathersAnim.color = temp;

        fadeFeathers = false;
    }

    public override bool IsActive()
    {
        return isActive;
    }

    private void SpawnCoin(Vector3 pos)
    {
        // Sends numSpawnedCoins coins as one group from the given point.
        popCanManager.SendGroup(pos, seagullVO.numSpawnedCoins);
    }

    /**
     * Play an animation on entity.
     */
    void PlayAnimation(CharSpriteAnimation newAnim, bool reverse)
    {
        // Don't play the same animation twice.
        if (newAnim == currentAnim && newAnim.isPlaying)
        {
            return;
        }

        // The old animation loses its completion callback and its object is deactivated before the
        // new one is shown.
        StopAnimation(currentAnim);

        currentAnim = newAnim;

        if (currentAnim == null)
        {
            return;
        }

        currentAnim.gameObject.SetActiveRecursively(true);
        currentAnim.playReverse = reverse;
        // A reversed animation starts from its last frame.
        currentAnim.Play(reverse ? currentAnim.frames - 1 : 0);
    }

    private void StopAnimation(CharSpriteAnimation anim)
    {
        if (anim != null)
        {
            anim.animCompleteDelegate = null;
            anim.Stop(false, 0);
            anim.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Can fire on every frame of contact, so each handler guards against repeats: the laser flag,
    /// the paddle bang frame, and isDead after any kill.
    /// </summary>
    public void OnHandleTriggerStay(CollisionData data)
    {
        if (isDead || mUpdateData == null)
        {
            return;
        }

		// The other collider's Unity layer index is read as a CollisionLayer. Layers outside the
		// four cases are ignored.
		switch ((CollisionHelper.CollisionLayer)data.other.gameObject.layer)
        {
            case CollisionHelper.CollisionLayer.layer_attack:
                HandleAttackCollision();
                break;

            case CollisionHelper.CollisionLayer.layer_boat:
                HandleBoatCollision();
                break;

            case CollisionHelper.CollisionLayer.layer_projectile:
                HandleProjectileCollision();
                break;

            case CollisionHelper.CollisionLayer.layer_laser:
                HandleLaserCollision();
                break;
        }
    }

    void HandleLaserCollision()
    {
        // Only the first contact is recorded, so the shaking stays centred on where the hit began.
        if (!lasered)
        {
            lasered = true;
            gotLaseredPos = animTransform.position;
        }
    }

    // called when boat has collided with the seagull
    void HandleBoatCollision()
    {
        // On the water, any boat contact kills.
        if (!boat.IsOnWater())
        {
            float boatFallSpeed = boat.GetBoatFallSpeed();
            float boatLastFallSpeed = boat.GetLastBoatFallSpeed();

            // In the air, a falling boat that is above the bird does not kill it. A boat that is
            // rising, or below the bird, does.
            if (boatFallSpeed > 0f || boatLastFallSpeed > 0f)
            {
                // if boat is above the seagull
                if (boat.GetPositionY() > animTransform.position.y)
                {
                    return;
                }
            }
        }

        PlayJumpKill();
    }

    void HandleAttackCollision()
    {
        // Only the paddle's bang frame counts. Contact on other frames of the swing does nothing.
        if (mUpdateData.guyIsPaddleWhackBangFrame)
        {
            if (guy.IsWhackHighAnim())
            {
                PlayFlyingDeadAnim();
            }
            else
            {
                PlayDeadAnim();
            }

            sfxManager.PlayAttackHit();
            sparkManager.PlaySpark(animTransform.position);
            sparkManager.PlayDirectionalParticle(animTransform.position);
            sparkManager.PlaySecondaryParticle(animTransform.position);
            sparkManager.PlayHitScore(animTransform.position, seagullVO.points, true);
            SpawnCoin(new Vector3(animTransform.position.x, animTransform.position.y + 50f, animTransform.position.z));

            // Show feather on where seagull died.
            feathersTransform.position = animTransform.position;
            TimeScaling.SetTimeScale(gameEngine.attackScale, gameEngine.attackScaleDuration);
            StartCoroutine(Shake(gameEngine.attackScaleDuration, 5f));
            feathersAnim.Play(0);
            fadeFeathers = true;
        }
    }

    void HandleProjectileCollision()
    {
        // A projectile-layer contact counts as a poop hit on the player only while the poop is in
        // flight. The poop is then frozen back under the bird.
        if (poopAnim.isPlaying)
        {
            guy.Pooped();
            poopRigidbody.useGravity = false;
            poopRigidbody.velocity = Vector3.zero;
            poopTransform.position = animTransform.position + new Vector3(0f, -20f, 0f);
            poopAnim.Stop(false, 0);
        }
    }

    /// <summary>
    /// The manager gives each pooled bird its own depths so that overlapping birds layer
    /// consistently.
    /// </summary>
    public override void SetSpriteDepth(int birdDepth, int poopDepth, int featherDepth)
    {
        for (int i = 0; i < seagullAnimList.Length; i++)
        {
            seagullAnimList[i].depth = birdDepth;
        }

        feathersAnim.depth = featherDepth;
        poopAnim.depth = poopDepth;
    }
}
