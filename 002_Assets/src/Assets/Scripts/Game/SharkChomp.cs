/*
 * Plays a shark attack on the boat. Send places the shark 60 units left of the boat and waterLine
 * below it, then starts the chomp animation once per attack. When the chomp finishes, JumpComplete
 * stops every animation and sets a 2 second timer. MyUpdate then slides the shark left and down in
 * fixed per-frame steps until the timer passes and IsDone reports true. Restart clears the flags
 * so the next Send can run.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class SharkChomp : MonoBehaviour
{
    /// <summary>
    /// Distance below the boat's y where Send places the shark.
    /// </summary>
    public float waterLine;

    private Transform myTransform;
    private Vector3 myOriginalPosition;

    private Transform animsTransform;
    private CharSpriteAnimation chompStartAnim;
    private CharSpriteAnimation currentAnim;
    private CharSpriteAnimation[] animationList;

    private BoatAnim boat;
    private GameStateManager gameStateManager;
    private Guy guy;
    private SfxManager sfxManager;

    /// <summary>
    /// Deadline in Time.time seconds. JumpComplete sets it to 2 seconds ahead, and once it passes
    /// during the slide, the attack counts as done.
    /// </summary>
    private float endTime;

    private bool isActive = false;
    private bool isMovingDown = false;
    private bool isSharkChompDone = false;
    /// <summary>
    /// Makes Send act once per attack, until Restart clears it.
    /// </summary>
    private bool playedJumpAnim = false;

    private Color myColor;

    public void Awake()
    {
        myTransform = transform;

        animsTransform = myTransform.Find("SharkAnims").transform;
        chompStartAnim = animsTransform.Find("ChompAttack").GetComponent<CharSpriteAnimation>();
        // Includes the chomp animation itself and any other animations under the anims object.
        animationList = animsTransform.GetComponentsInChildren<CharSpriteAnimation>();

        myColor = chompStartAnim.color;

        myOriginalPosition = myTransform.position;
        myOriginalPosition.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Shark);

        boat = GameObject.Find("BoatAnim").GetComponent<BoatAnim>();
        gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        guy = GameObject.Find("Guy").GetComponent<Guy>();
    }

    /// <summary>
    /// Runs after Awake, so SfxManager.instance is available. Every shark sprite gets the shark
    /// depth and the shader that matches its alpha.
    /// </summary>
    public void Start()
    {
        sfxManager = SfxManager.instance;

        for (int i = 0; i < animationList.Length; i++)
        {
            animationList[i].Stop(false, 0);
            animationList[i].depth = (int)NGUIDepthHelper.Object_Depth.Depth_Shark;
            animationList[i].materialShader = animationList[i].hasAlpha ? "Waves/Sprites Geometry Shark" : "Waves/GLES2/Sprites Geometry Shark - GLES2";
        }
    }

    /// <summary>
    /// Prepares the single shark for another attack without moving it. The next Send repositions
    /// it.
    /// </summary>
    public void Restart()
    {
        endTime = Time.time;
        isActive = false;
        isMovingDown = false;
        isSharkChompDone = false;
        playedJumpAnim = false;

        // We don't call Initialize here because the shark is only instantiated once. So we want to make sure its layers, etc are kept.

        for (int i = 0; i < animationList.Length; i++)
        {
            animationList[i].Stop(false, 0);
        }
    }

    public void MyUpdate(ref UpdateData updateData)
    {
        if (gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME && isActive) 
        {
			// The callback is reassigned every frame so the current animation keeps driving the
			// player's boat-only pose.
			if (currentAnim)
			{
            	currentAnim.frameDelegate = MyFrameDelegate;
			}
			
            if (isMovingDown) 
            {
                Vector3 position = myTransform.position;
                // Steps are fixed per frame, not scaled by time. At 60 fps, the 2 second slide
                // moves the shark about 720 units left and 1200 down.
                position.x -= 6f;
                position.y -= 2f + 8f;
                myTransform.position = position;

                if (endTime < Time.time)
                {
                    isSharkChompDone = true;
                }
            }
        }
    }

    public void Send()
    {
        // make sure that JumpHelper() is only called once per shark attack
        if (!playedJumpAnim)
        {
            playedJumpAnim = true;
            Vector3 position = myTransform.position;
            position.x = boat.GetPosition().x - 60f;
            position.y = boat.GetPosition().y - waterLine;
            position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Shark);
            myTransform.position = position;
            myOriginalPosition = myTransform.position;
            isActive = true;
            Jump();
        }
    }

    public bool IsDone()
    {
        return isSharkChompDone;
    }

    public void Jump()
    {
        StartCoroutine(JumpHelper());
    }

    /// <summary>
    /// Plays the chomp and its sound, then the second sound one second later in scaled time. The
    /// completion callback is set after PlayAnimation because PlayAnimation clears the callback of
    /// the animation it replaces.
    /// </summary>
    public IEnumerator JumpHelper()
    {
        PlayAnimation(chompStartAnim);
        currentAnim.animCompleteDelegate = JumpComplete;
        sfxManager.PlaySfxSharkChomp();

        yield return new WaitForSeconds(1f);

        sfxManager.PlaySharkNomNomNom();
    }

    /// <summary>
    /// Clears the callbacks on every animation, so no further frame or completion events reach the
    /// player, then starts the 2 second slide.
    /// </summary>
    public void JumpComplete(CharSpriteAnimation anim)
    {
        for(int i = 0; i < animationList.Length; i++) 
        {
            animationList[i].Stop(false, 0);
            animationList[i].frameDelegate = null;
            animationList[i].animCompleteDelegate = null;
        }

        endTime = Time.time + 2f;
        isMovingDown = true;
    }

    public void MyFrameDelegate(CharSpriteAnimation anim, int frame)
    {
        // From frame 4 of the chomp onward, and on any frame of other animations, the player is
        // switched to the boat-only animation. This repeats on every frame.
        if (anim == chompStartAnim)
        {
            if (frame >= 4)
            {
                guy.PlayBoatOnlyAnim();
            }
        }
        else
        {
            guy.PlayBoatOnlyAnim();
        }
    }

    // Only sets color when it's active (chomping).
    public void SetColor(Color color)
    {
        if (!isActive)
        {
            return;
        }
        myColor = color;

        for (int i = 0; i < animationList.Length; i++)
        {
            animationList[i].color = myColor;
        }
    }

    /**
     * Play an animation on entity.
     */
    void PlayAnimation(CharSpriteAnimation newAnim)
    {
        // Don't play the same animation twice.
        if (newAnim == currentAnim && newAnim.isPlaying)
        {
            return;
        }

        if (currentAnim != null)
        {
            currentAnim.animCompleteDelegate = null;
            currentAnim.StopAll(currentAnim);
        }

        currentAnim = newAnim;

        if (currentAnim == null)
        {
            return;
        }

        currentAnim.Play(0);
    }
}
