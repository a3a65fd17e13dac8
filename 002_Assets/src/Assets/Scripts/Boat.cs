using UnityEngine;
using System.Collections;

public class Boat : MonoBehaviour
{
    public Vector3 rowOffset;
    public float screenOffsetSpeedPercent = 0.2f;      // In units of screen width  : 0.2 = 2560/1536 ~ adjust based on cameraSpeedRef
    public float screenOffsetPercent = 0.3f;          // 0.25 : 2560 / 3072 ~ Camera starts off about 1/4 screenwidth backwards (1/4 empty space in back)
    public float charSpriteBuffer = 75;                     // center of character sprite is not at the bottom of the sprite. This moved the camera
    private float deathGracePeriod = 3f;            // Don't show any dying animation until this time has passed
    
    public float jumpForceFactor = 700.0f;
    public float jumpExtraFactor = 5000000.0f;           // 1 000 000 = about 9000 force (mass 160)  (stops at about 7 M)
    private float jumpForceTime = 0.5f; //time to keep adding force to the jump, cuts off at now + this
    public float jumpAirForce = 500.0f;
    
    public float onWaterDrag = 0.5f;
    public float airDrag = 0.1f;
    
    public float bounceForceFactor = 500.0f;
    public float bounceJumpForceFactor = 850.0f;//Fine Tuned values
    
    public float topSpeedX = 4f;                       // maxForward : Boat velocity       testing ~ Add damping rather than max the velocity
    public float airTopSpeedX = 2f;                       // maxForward : Boat velocity       testing ~ Add damping rather than max the velocity
    public float cameraSpeedRef = 2.0f;            // percentage of rightmost position (as a negative percentage of velocity) /0.635f each screen width off screen = buffer translate forward
    public float maxBoatPush = 1000.0f;
    public float speedPaddleFactor = 1.25f;
    
    public float waterLine = 23f;       
    public float wavePushbackFactor = 1500f;            //Wave Push Factor
    private float zapTime = 2.0f;                   // Time the boat will stop after taking a jellyfish sting
    public float floaterWaterLevel = 20.0f;
    
    public float boatSpeedFactor = 30.0f;
    
    private Vector3 cameraOffset = new Vector3(0f, 100f, 0f);
    private float inverseFloatHeight = 20.0f;  // Used for height above threshold to drag boat down in water
    public float bounceDamp = 2f;
    
    private float hangTimeHeight;
    
    private Rigidbody myRigidbody;
    
    private Transform myTransform;
    private BoatAnim boatAnim;
    private CameraLogic cameraControl;
    private FE fe;
    
    private ScreenFlash flash;
    private Guy guy;
    private Water water;
    private GameStateManager gameStateManager;

    private float waterPositionY;
    private float waterLevel;
    private float frontWaterLevel;
    private float backWaterLevel;
    
    private float waveForce;
    private float sweetSpotFactor;
    
    private bool isJumping;
    private bool jumpHeld;
    private float jumpDelayEnd;
    
    private GameStateManager.GAME_STATE gameState;
    
    private Vector3 initialPosition;
    private float spinVelocity;

    private bool isSharkChase;
    private bool isZapped;

    private float myLastInputTime;
    
    private SharkChomp sharkChomp;
    private float timeInvisible;

    private bool isRowingBlur;
    
    private bool isOnWater;
    private float lastVelocityY;
    private Laser laser;
    private float lastLandTime;
    private float jumpKillTime;
    private float wavePushbackForce;
    
    private Vector3 currentRowOffset;

    public void Awake()
    {
        //Set up helper vars.
        myRigidbody = rigidbody;
        myTransform = transform;

        //Update Z axis.
        Vector3 p = myTransform.localPosition;
        p.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Johnny);
        myTransform.localPosition = p;

        // These objects are looked up by name, so the scene must contain them.
        boatAnim = GameObject.Find("BoatAnim").GetComponent<BoatAnim>();
        cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
        fe = GameObject.Find("UIGame").GetComponent<FE>();
        flash = cameraControl.GetComponent<ScreenFlash>();
        gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        guy = GameObject.Find("Guy").GetComponent<Guy>();
        sharkChomp = GameObject.Find("SharkChomp").GetComponent<SharkChomp>();
        water = GameObject.Find("Water").GetComponent<Water>();
        laser = GetComponentInChildren<Laser>();
        initialPosition = myTransform.position;
    }
    
    public void Start()
    {
        // This is read once, so later moves of the Water object are not picked up.
        waterPositionY = water.GetPosition().y;
        
        Restart();
    }

    public void Restart()
    {
        myTransform.position = initialPosition;
        myRigidbody.velocity = Vector3.zero;
        Vector3 localScale = myTransform.localScale;
        localScale.x = 1.0f;
        myTransform.localScale = localScale;
        // Restart faces the boat screen right (scale x 1) and sets mass to 160; the mass matters
        // to the Force and Impulse calls below.
        myRigidbody.mass = 160f;
        // landing when first falling from jump
        lastLandTime = 0.0f;
        isSharkChase = false;
        myLastInputTime = 0.0f;

        timeInvisible = 0.0f;

        isRowingBlur = false;
        isOnWater = true;
        lastVelocityY = 0.0f;
    }
    
    public void MyFixedUpdate()
    {        
        lastVelocityY = myRigidbody.velocity.y;
        
        //Floats are used due to the boat being a rigidbody
        //If the boat is under threshold temporarily Push the boat up ~ Float
        if (isOnWater && myTransform.position.y < floaterWaterLevel)
        {
            //Jump causes a deeper dive so remove this float force so we can get back to the surface.
            if (!isJumping || myRigidbody.velocity.y <=  0.0f)
            {
                // Buoyancy grows by 20 per unit of depth below floaterWaterLevel. At the waterline
                // floatHeight is 1 and exactly cancels gravity; one unit deeper it is 21.
                float floatHeight = 1.0f - (myTransform.position.y - floaterWaterLevel) * inverseFloatHeight;
                // The velocity term damps bobbing. Rising at 5 with bounceDamp 2 takes 10 off the
                // multiplier, while sinking adds to it.
                myRigidbody.AddForce(-Physics.gravity * (floatHeight - myRigidbody.velocity.y * bounceDamp));
            }
        }
        
        // Drag, wave push and jump lift run only in play, and not while the guy is held in place
        // or chased by the shark.
        if (gameState == GameStateManager.GAME_STATE.GAME && !(guy.NeedsHoldInPlace()) && !isSharkChase)
        {
            //Add in drag if the boat is in the water ~ possible use smooth dampening for this effect ~ caused bugs with overtly large impediment
            myRigidbody.drag = airDrag;
            
            //If in the water dampen speed via drag
            if (isOnWater)
            {
                // Water drag replaces the air drag set just above.
                myRigidbody.drag = onWaterDrag;
                
                //Slight wave pushback
                WavePush(wavePushbackForce * Time.smoothDeltaTime);
            }
            else if (isJumping)
            {
                // ReleaseJump clears isJumping, so this extra lift lasts only while the button is
                // held, and at most jumpForceTime (0.5 s) after takeoff.
                if (Time.time > jumpDelayEnd)
                {
                    isJumping = false;
                }
                else
                {
                    // This is scaled by frame time, so a 0.02 s step adds 5,000,000 * 0.02 =
                    // 100,000 per physics step while the hold lasts.
                    myRigidbody.AddForce(Vector3.up * jumpExtraFactor * Time.smoothDeltaTime);
                }
            }
        }
    }
    
    public void MyUpdate(ref UpdateData updateData)
    {    
        gameState = gameStateManager.currentGameState;

        // Screen right is world -x (RowRightForce pushes along -x), so the wave sampler gets -1
        // for that facing.
        int direction = IsBoatFacingScreenRight() ? -1 : 1;
        water.FillWaveYAndPushback(myTransform.position.x, direction, out wavePushbackForce, out waterLevel);
        wavePushbackForce *= wavePushbackFactor;
        // The water reports heights relative to itself. Adding waterPositionY, read once in Start,
        // turns that into a world height.
        waterLevel += waterPositionY;

        // Every other water check uses this line, which sits waterLine below the wave surface: a
        // surface at 100 puts it at 77.
        floaterWaterLevel = waterLevel - waterLine;
        
        //If the water level is approx == to the boat position then we are on the ground
        isOnWater = myTransform.position.y - floaterWaterLevel < hangTimeHeight;
        // This is refreshed on every airborne frame and held once on water, so while floating it
        // roughly marks the landing time.
        lastLandTime = isOnWater ? lastLandTime : Time.time;
        
        //Only do these checks while playing, they can get called even when we aren't playing and in these cases
        //this causes the game not to progress.
        if (gameState == GameStateManager.GAME_STATE.GAME)
        {
            //If we need to stop boat to end jump
            if (isOnWater && isJumping && Time.time <= jumpDelayEnd)
            {
                isJumping = false;
            }
            
            //set boat to stop rowing blur if nothing is happening
            if (!IsSharkChase() && !guy.IsDead() && !updateData.guyNeedsHoldInPlace && isRowingBlur && myLastInputTime + 0.5f <= Time.time)
            {
                isRowingBlur = false;
            }
        }
    }

    public void MyLateUpdate()
    {
        if (gameState == GameStateManager.GAME_STATE.GAME)
        {
            if (IsSharkChase())
            {
                // During the shark chase the camera follows the fast zoom set in IsBoatAlive.
                return;
            }

            HandleCamera();
        }
        else if (gameState != GameStateManager.GAME_STATE.DEATH && gameState != GameStateManager.GAME_STATE.FADE)
        {
            //Reset the boat on the x position to its true position on the screen.
            Vector3 boatPosition = myTransform.position;
            // Outside play, except during death and fade, the boat is held at its start x with
            // zero velocity.
            boatPosition.x = initialPosition.x;
            myTransform.position = boatPosition;
            //Set velocity to 0 so we don't play sfx
            myRigidbody.velocity = Vector3.zero;
        }
    }
    
    public void LateUpdate()
    {
        DebugPrint.AddText("BoatVelocity: " + myRigidbody.velocity.ToString() +
        "\nPaddleForce: " + maxBoatPush + " MaxPushBack: " + wavePushbackForce + 
        "\nBoatRotDelta: " + boatRotDelta + 
        "\nRotation: " + myTransform.localRotation.ToString() +
        "\nHeap: " + Profiler.usedHeapSize);

        // World x is pinned to 0 every frame. Sideways velocity is kept, and GetBoatSpeed reads it
        // as speed.
        Vector3 position = myRigidbody.transform.position;
        position.x = 0f;
        myRigidbody.transform.position = position;
    }

    private void HandleCamera()
    {
        // A shaking camera keeps its own target.
        if (cameraControl.IsShaking())
        {
            return;
        }
        
        Vector3 cameraTarget = myTransform.position;
        cameraTarget.y += charSpriteBuffer;
        
        //Since we aren't shaking, we need to lock the camera to a 
        //position based on the boat's velocity

        float screenOffsetT;

        //percentage of rightmost position (as a percentage of velocity) /0.5f each screen width off screen = buffer translate forward
        if (IsBoatFacingScreenRight())
        {
            // Facing right, the offset runs from 0.3 at velocity.x <= -2 to 0.5 when stopped.
            // InverseLerp clamps its result to 0..1.
            screenOffsetT = screenOffsetPercent + screenOffsetSpeedPercent * Mathf.InverseLerp(-cameraSpeedRef, 0.0f, myRigidbody.velocity.x);
        }
        else
        {
            // This mirrors the facing-right case: 0.7 at velocity.x >= 2, and 0.5 when stopped.
            screenOffsetT = 1.0f - screenOffsetPercent - screenOffsetSpeedPercent * Mathf.InverseLerp(cameraSpeedRef, 0.0f, myRigidbody.velocity.x);
        }
        
        cameraControl.SetTarget(cameraTarget, screenOffsetT);
    }
    
    //Fires after the guy is done dying
    public void Death()
    {
        guy.Death();
    }

    //########
    //
    //Accessors - Functions that return a private member
    //
    //########

    public float GetBoatSpeedFactor()
    {
        return boatSpeedFactor;
    }
    
    public float GetWaterLevel()
    {
        return floaterWaterLevel;
    }
    
    public bool IsOnWater()
    {
        return isOnWater;
    }
    
    public bool IsInFreeFall()
    {
        // True when the boat is above the waterline and moving down.
        return myTransform.position.y > floaterWaterLevel && myRigidbody.velocity.y < 0.0f;
    }

    public bool IsAboutToLand()
    {
        // isOnWater comes from the last MyUpdate, so this catches a crossing of the waterline
        // since then.
        return myTransform.position.y <= floaterWaterLevel && myRigidbody.velocity.y < 0.0f && !isOnWater;
    }    
    
    public Transform GetTransform()
    {
        return myTransform;
    }
    
    public float GetPositionY()
    {
        return myTransform.position.y;
    }
    
    /// <summary>
    /// Each call while the guy is caught adds one smoothDeltaTime to the shark timer, so the timing
    /// assumes one call per frame.
    /// </summary>
    public bool IsBoatAlive()
    {
        bool isAlive = true;

        if (guy.IsCaughtByShark())
        {
            //Stop movement
            StopBoat();
            
            if (!isSharkChase)
            {
                // On the first caught call only, the camera zooms to the guy, the HUD is hidden
                // and the letterbox is shown.
                isSharkChase = true;
                
                //Fast zoom to the guy
                cameraControl.SetFastZoom(10.0f, 30.0f, guy.GetTransform(), 300.0f, false, cameraOffset);

                timeInvisible = 0.0f;
                fe.HideHUD();
                fe.ShowLetterbox();
            }
            else
            {
                timeInvisible += Time.smoothDeltaTime;
                //Wait a bit until eaten
                if (timeInvisible > deathGracePeriod)
                {
                    sharkChomp.Send();

                    if (sharkChomp.IsDone())
                    {
                        isAlive = false;
                    }
                }
                else if (timeInvisible > 1.0f)
                {
                    //Turn ginny red like she's embarrassed
                    guy.PreShark();
                }
            }
        }
        else
        {
            // Any call without a capture resets the timer.
            timeInvisible = 0.0f;
        }

        return isAlive;
    }
    
    public bool IsBoatFacingScreenRight()
    {
        return myTransform.localScale.x > 0.0f;
    }
    
    public bool IsSharkChase()
    {
        return isSharkChase;
    }
    
    public bool IsZapped()
    {
        return isZapped;
    }
    
    public void RowForce(bool rowRight, bool isBlur)
    {
        //set blur
        isRowingBlur = isBlur;
        
        if (rowRight)
        {
            RowRightForce();
        }
        else
        {
            RowLeftForce();
        }
        
    }
    
    public void RowLeft(bool forceSlow)
    {
        if (isZapped || guy.IsHeartAnim() || isSharkChase || guy.IsDead() || guy.IsWakeUpAnim())
        {
            return;
        }

        if (isOnWater)
        {

            //If we're not just looping the last paddle action
            if (myLastInputTime != Time.time)
            {
                //If we're facing the wrong direction, flip the character
                if (IsBoatFacingScreenRight())
                {
                    isRowingBlur = false;
                    Vector3 localScale = myTransform.localScale;
                    localScale.x = -1.0f;
                    myTransform.localScale = localScale;
                    laser.SetDirection(-1);
                    guy.Turn();
                }
                else
                {
                    guy.Row(forceSlow);
                }
                
                //set the last paddle time
                myLastInputTime = Time.time;
            }
        }
        else
        {
            // In the air there is no same-frame guard. Each call turns if needed and pushes toward
            // +x, but only while velocity.x is under airTopSpeedX (2).
            if (IsBoatFacingScreenRight())
            {
                isRowingBlur = false;
                Vector3 localScale = myTransform.localScale;
                localScale.x = -1.0f;
                myTransform.localScale = localScale;
                laser.SetDirection(-1);
                guy.Turn();
            }
            if (myRigidbody.velocity.x < airTopSpeedX)
            {
                myRigidbody.AddForce(Vector3.right * jumpAirForce);
            }
        }
        
        if (!forceSlow)
        {
            guy.LogRowInput();
        }
    }

    
    private void RowLeftForce()
    {
        if (isOnWater)
        {
            // Paddle force applies only below topSpeedX (4). Blur rowing scales it by
            // speedPaddleFactor: 1000 * 1.25 = 1250.
            if (myRigidbody.velocity.x < topSpeedX)
            {
                myRigidbody.AddForce(Vector3.right * maxBoatPush * (IsRowingBlur() ? speedPaddleFactor : 1.0f));
                currentRowOffset = rowOffset;
            }
        }
        else
        {
            // Airborne strokes add no force and clear the row offset.
            currentRowOffset = Vector3.zero; 
        }
    }
    
    public void RowRight(bool forceSlow)
    {
        if (isZapped || guy.IsHeartAnim() || isSharkChase || guy.IsDead()  || guy.IsWakeUpAnim())
        {
            return;
        }
        
        if (isOnWater)
        {
            //If we're not just looping the last paddle action
            if (myLastInputTime != Time.time)
            {
                //If we're facing the wrong direction, flip the character
                if (!IsBoatFacingScreenRight())
                {
                    isRowingBlur = false;
                    Vector3 localScale = myTransform.localScale;
                    localScale.x = 1.0f;
                    myTransform.localScale = localScale;
                    laser.SetDirection(1);
                    guy.Turn();
                }
                else
                {
                    guy.Row(forceSlow);
                }
                
                //set the last paddle time
                myLastInputTime = Time.time;
            }
        }
        else
        {
            // This mirrors RowLeft, with the air push toward -x, capped at -airTopSpeedX.
            if (!IsBoatFacingScreenRight())
            {
                isRowingBlur = false;
                Vector3 localScale = myTransform.localScale;
                localScale.x = 1.0f;
                myTransform.localScale = localScale;
                laser.SetDirection(1);
                guy.Turn();
            }
            if (myRigidbody.velocity.x > -airTopSpeedX)
            {
                myRigidbody.AddForce(-Vector3.right * jumpAirForce);
            }
        }

        if (!forceSlow)
        {
            guy.LogRowInput();
        }
    }

    private void RowRightForce()
    {
        if (isOnWater)
        {
            //If not exceed the top speed of the boat
            if (myRigidbody.velocity.x > -topSpeedX)
            {
                myRigidbody.AddForce(-Vector3.right * maxBoatPush * (IsRowingBlur()? speedPaddleFactor : 1.0f));
                currentRowOffset = rowOffset;
                // The offset is mirrored for rowing toward world -x.
                currentRowOffset.x *= -1.0f;
            }
        }
        else
        {
            currentRowOffset = Vector3.zero; 
        }
    }
    
    public void StopBoat()
    {
        Vector3 boatVelocity = myRigidbody.velocity;
        boatVelocity.x = 0.0f;
        myRigidbody.velocity = boatVelocity;
    }
    
    public IEnumerator StopZap()
    {
        // There are five waits of zapTime * 0.2 (0.4 s each, 2 s in total), with the shock texture
        // refreshed between them. Rowing and jumping stay blocked until isZapped clears.
        yield return new WaitForSeconds(zapTime * 0.2f);
        flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_SHOCK);
        yield return new WaitForSeconds(zapTime * 0.2f);
        flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_SHOCK);
        yield return new WaitForSeconds(zapTime * 0.2f);
        flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_SHOCK);
        yield return new WaitForSeconds(zapTime * 0.2f);
        flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_SHOCK);
        yield return new WaitForSeconds(zapTime * 0.2f);
        
        isZapped = false;
        guy.EndZap();
    }
    
    public bool IsRowingBlur()
    {
        return isRowingBlur;
    }
    
    private float boatRotDelta;
    
    private void WavePush(float waveForce)
    {
        sweetSpotFactor = 1.0f;
        boatRotDelta = boatAnim.GetRotationDelta();
        
        //a spin is a sweet spot!
        if ((boatRotDelta <= 20.0f) && isRowingBlur)
        {
            // A rotation delta of at most 20 while blur-rowing scales the wave push down: 5 gives
            // 0.25 of it, and 0 cancels it.
            sweetSpotFactor = boatRotDelta/20.0f;
        }
        
        myRigidbody.AddForce(Vector3.right * waveForce * sweetSpotFactor);
    }
    
    public void Zap(int damage)
    {
        StartCoroutine(ZapHelper(damage));
    }
    
    public IEnumerator ZapHelper(int damage)
    {
        // Already zapped or player doesn't need to get zapped
        if (isZapped || guy.IsHeartAnim() || guy.IsInvincible())
        {
            // A sting during an active zap, the heart animation or invincibility does nothing.
            yield break;
        }
        
        isZapped = true;
        flash.FadeOutTexture(ScreenFlash.FADE_TEXTURE.TEXTURE_SHOCK);
        cameraControl.ShakeCamera();
        
        //Guy.cs will decrement health and Die if we need to.
        guy.TakeDamage(1, "jelly");

        // Velocity is zeroed after the damage, so the sting halts the boat.
        myRigidbody.velocity = Vector3.zero;
        
        StartCoroutine(StopZap());
    }
    
    //Set isJumping true
    public void Jump()
    {
        // This is set before the checks, so JumpKill sees the hold even when this jump is refused.
        jumpHeld = true;
        
        if (isJumping || isZapped || guy.IsHeartAnim() || isSharkChase || guy.IsDead()  || guy.IsWakeUpAnim())
        {
            return;
        }
        
        //Lock out jump if not on water.
        if (IsOnWater())
        {
            //Start the spin to "takeoff"
            guy.JumpTakeOff();
            
            // Vertical velocity is zeroed first, and VelocityChange ignores mass. Every takeoff
            // therefore starts at exactly jumpForceFactor (700) upward, whatever the fall speed.
            Vector3 velocity = myRigidbody.velocity;
            velocity.y = 0.0f;
            myRigidbody.velocity = velocity;
            myRigidbody.AddForce(Vector3.up * jumpForceFactor, ForceMode.VelocityChange);
            
            //Start delay for jump hold
            isJumping = true;
            // This opens the hold window for the extra lift in MyFixedUpdate.
            jumpDelayEnd = Time.time + jumpForceTime;
        }
    }
    
    //Set isJumping false
    public void ReleaseJump()
    {
        isJumping = false;
        jumpHeld = false;
    }
    
    //This will be called when we are done with our jump
    public void JumpKill()
    {
        // A rebound is refused while a jump is still active.
        if (isJumping || isZapped || isSharkChase || guy.IsDead())
        {
            return;
        }
        
        //if we're in the hearAnim don't finish the jump anim.
        if (guy.IsHeartAnim() == false)
        {
            guy.JumpTakeOff();
        }
        
        Vector3 velocity = myRigidbody.velocity;
        velocity.y = 0.0f;
        myRigidbody.velocity = velocity;
        // Rebound speed is 500 when the button is not held or the guy is pooped on, and 850
        // otherwise.
        myRigidbody.AddForce(Vector3.up * ((!jumpHeld || guy.IsPoopedOn()) ? bounceForceFactor : bounceJumpForceFactor), ForceMode.VelocityChange);
        
        //Start delay for jump hold
        isJumping = true;
        jumpDelayEnd = Time.time + jumpForceTime;
    }
    
    public bool IsJumping()
    {
        return isJumping;
    }

    public float GetBoatSpeed()
    {
        return myRigidbody.velocity.x;
    }

    public float GetBoatFallSpeed()
    {
        return myRigidbody.velocity.y;
    }

    public float GetLastBoatFallSpeed()
    {
        return lastVelocityY;
    }
    
    public void AddExplosionForce(Vector3 force)
    {
        // Only vertical velocity is cleared. The impulse is divided by mass, which is 160 after
        // Restart.
        Vector3 velocity = myRigidbody.velocity;
        velocity.y = 0.0f;
        myRigidbody.velocity = velocity;
        myRigidbody.AddForce(force, ForceMode.Impulse);
    }

    public void CaughtByShark()
    {
        guy.CaughtByShark();
    }  
}
