/*
 * Builds a layered sky behind the play area and keeps it in step with the game. Start finds every
 * layer by name, places each group at its own z depth, sets NGUI draw order and picks shaders by
 * texture format. LateUpdate shifts the whole set against the camera for parallax, and
 * MyHalfUpdate, called from outside, copies values from animation-control transforms onto sprite
 * opacity, tint, and sun and moon placement. FadeBackground fades a "super" background in or out
 * and starts a scrolling coroutine beside it; ResetSuperBackground stops both through the two
 * shared flags. Start must run before MyHalfUpdate or LateUpdate, since both read fields that only
 * Start fills.
 */
using UnityEngine;
using System.Collections;

public class Backgrounds : MonoBehaviour
{
    /// <summary>
    /// Fraction of the camera's x offset applied in the opposite direction: with the camera at
    /// local x 500 and 0.10, the backgrounds sit at local x -50.
    /// </summary>
    public float backgroundPanPercent = 0.10f;
    public Transform starFieldStar; 

    //Helpers
    private Transform myTransform;
    
    //BG Sprites
    private UISprite daySprite;
    private UISprite goldenSprite;
    private UISprite nightSprite;
    
    //Sky Sprites
    private Transform goldenHourAnimation;
    private Transform nightAnimation;
    /// <summary>
    /// Parallel to starFieldSprites: the same index refers to the same child of the Star Field
    /// object.
    /// </summary>
    private Transform[] starField;
    private Transform starFieldTransform;
    private UISprite[] starFieldSprites; 

    //BG 
    private MeshRenderer superBackgroundSprite;
    private ParticleSystem superBackgroundParticleSystem; 
    
    //BG Blocker
    private Transform blockerTintControl;
    private UISprite blockerSprite;
    /// <summary>
    /// Kept across frames so only r, g and b are replaced each MyHalfUpdate; alpha stays as the
    /// sprite had it at Start.
    /// </summary>
    private Color blockerColor;
    
    //Dynamic
    private AnimationState sunFrameAnim;
    private Transform sunAnim;
    private Transform sunTransform;
    private Vector3 sunOriginalPosition;
    private UISprite sunDaySprite;
    private UISprite sunGoldenSprite;
    /// <summary>
    /// Both sun colours are cached at Start, so later updates change only their alpha.
    /// </summary>
    private Color sunDayColor;
    private Color sunGoldenColor;
    private Transform sunDayAlpha;
        
    private Transform moonAnim;
    private Transform moonTransform;
    private Vector3 moonOriginalPosition;
    private UISprite moonSprite;

    //Helper classes
    private Color myColor;
    private GameStateManager gameStateManager;
    private CameraLogic cameraControl;
    private Transform cameraTransform;
    
    //Fader Util
    private float _currentFadeT;
    /// <summary>
    /// Set while the scroll coroutine runs, so repeated fades don't start a second one; clearing it
    /// ends that loop on its next frame.
    /// </summary>
    private bool _animateSuperBackground;
    /// <summary>
    /// Cleared by ResetSuperBackground to abort a FadeBackground already in progress.
    /// </summary>
    private bool _fadingSuperBackground;

    public void Awake()
    {
        myTransform = transform;
    }

    public void Start()
    {
        // Lookups are by object name; if any named object is missing, the next member access here
        // throws.
        gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
        cameraTransform = cameraControl.GetCamera().transform;

        goldenHourAnimation = GameObject.Find("Golden_Hour_Opacity_Ctrl").transform;
        nightAnimation = GameObject.Find("Night_Sky_Opacity_Ctrl").transform;

        Vector3 position;

        // Super Backgrounds
        position = myTransform.Find("Backgrounds_Super").position;
        // Each layer group gets its own z from NGUIDepthHelper, while widget depth orders sprites
        // within a group.
        position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_BackgroundSuper);
        myTransform.Find("Backgrounds_Super").position = position;
        superBackgroundSprite = myTransform.Find("Backgrounds_Super").Find("BackgroundSuper").GetComponent<MeshRenderer>();
        superBackgroundParticleSystem = myTransform.Find("Super_Background_Particle").GetComponent<ParticleSystem>();
        
        position = superBackgroundParticleSystem.transform.position;
        position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_Explosion);
        superBackgroundParticleSystem.transform.position = position; 
		
        // Static Backgrounds
        position = myTransform.Find("Backgrounds_Static").position;
        position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_BackgroundStatic);
        myTransform.Find("Backgrounds_Static").position = position;
        daySprite = myTransform.Find("Backgrounds_Static").Find("BackgroundDay").GetComponent<UISprite>();
        goldenSprite = myTransform.Find("Backgrounds_Static").Find("BackgroundGoldenHour").GetComponent<UISprite>();
        nightSprite = myTransform.Find("Backgrounds_Static").Find("BackgroundNight").GetComponent<UISprite>();
        
        daySprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_BackgroundDay;
        goldenSprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_BackgroundGoldenHour;
        nightSprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_BackgroundNight;
        
        Texture2D currentTexture = daySprite.material.mainTexture as Texture2D;
        // The cast yields null if the main texture is not a Texture2D, and reading format would
        // then throw. ETC_RGB4 textures get the GLES2 shader variant.
        if (currentTexture.format == TextureFormat.ETC_RGB4)
            daySprite.material.shader = Shader.Find("Waves/GLES2/Sprites Backgrounds Skies - GLES2");
        else
            daySprite.material.shader = Shader.Find("Waves/Sprites Backgrounds Skies");
        
        // Dynamic Backgrounds
        position = myTransform.Find("Backgrounds_Dynamic").position;
        position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_BackgroundDynamic);
        myTransform.Find("Backgrounds_Dynamic").position = position;
        
        // Sun
        sunTransform = myTransform.Find("Backgrounds_Dynamic").Find("Sun").transform;

        sunDaySprite = sunTransform.Find("SunDay").GetComponentInChildren<UISprite>();
        sunDaySprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_SunAndMoon;
        sunDayColor = sunDaySprite.color;
        
        sunGoldenSprite = sunTransform.Find("SunGoldenHour").GetComponentInChildren<UISprite>();
        sunGoldenSprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_SunGoldenHour;
        sunGoldenColor = sunGoldenSprite.color;
        
        // Captured after the dynamic group's z was set; MyHalfUpdate offsets the sun's y from this
        // base.
        sunOriginalPosition = sunTransform.position;
        sunDayAlpha = GameObject.Find("Sun_Alpha_Ctrl").transform;
        sunAnim = GameObject.Find("sun_animation_control").transform;
        
        // Moon
        moonTransform = myTransform.Find("Backgrounds_Dynamic").Find("Moon").transform;
        moonSprite = moonTransform.Find("MoonSprite").GetComponent<UISprite>();
        moonSprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_SunAndMoon;
        moonAnim = GameObject.Find("moon_animation_control").transform;
        moonOriginalPosition = moonTransform.position;    

        // Star Field
        starFieldTransform = myTransform.Find("Backgrounds_Dynamic").Find("Star Field").transform;
        position = starFieldTransform.position;
        // Moves the star plane 0.1 lower on z than the dynamic group, and the loop flattens each
        // star to local z 0 so all of them share that plane.
        position.z -= 0.1f;
        starFieldTransform.position = position;
        starField = new Transform[starFieldTransform.childCount];
        starFieldSprites = new UISprite[starField.Length];  
        for (int i = 0; i < starField.Length; ++i)
        {
            starField[i] = starFieldTransform.GetChild(i);
            position = starField[i].localPosition;
            position.z = 0.0f;
            starField[i].localPosition = position;
            starFieldSprites[i] = starField[i].GetComponentInChildren<UISprite>();
            starFieldSprites[i].depth = (int)NGUIDepthHelper.Widget_Depth.Depth_StarField;
            // Stars start hidden; SetNightOpacity shows them once night alpha reaches 0.8.
            starFieldSprites[i].enabled = false;
        }
        
        currentTexture = sunDaySprite.material.mainTexture as Texture2D;
        if (currentTexture.format == TextureFormat.ETC_RGB4)
            sunDaySprite.material.shader = Shader.Find("Waves/GLES2/Sprites Backgrounds Dynamic - GLES2");
        else
            sunDaySprite.material.shader = Shader.Find("Waves/Sprites Backgrounds Dynamic");
        
        // Background Blocker    
        position = myTransform.Find("BackgroundBlocker").transform.position;
        position.z = NGUIDepthHelper.GetZOffset(NGUIDepthHelper.Object_Depth.Depth_BackgroundBlocker);
        myTransform.Find("BackgroundBlocker").transform.position = position;

        blockerSprite = myTransform.Find("BackgroundBlocker").Find("BackgroundBlocker").GetComponent<UISprite>();
        blockerSprite.depth = (int)NGUIDepthHelper.Widget_Depth.Depth_BackgroundBlocker;
        blockerTintControl = GameObject.Find("Blocker_Tint_Ctrl").transform;
        blockerColor = blockerSprite.color;
        
        currentTexture = blockerSprite.material.mainTexture as Texture2D;
        if (currentTexture.format == TextureFormat.ETC_RGB4)
            blockerSprite.material.shader = Shader.Find("Waves/GLES2/Sprites Backgrounds Blocker - GLES2");
        else
            blockerSprite.material.shader = Shader.Find("Waves/Sprites Backgrounds Blocker");
    }
    
    public void LateUpdate()
    {
        //Pan the repeating background.
        if (gameStateManager.currentGameState != GameStateManager.GAME_STATE.INTRO1)
        {
            Vector3 localPosition = myTransform.localPosition;
            localPosition.x = -cameraTransform.localPosition.x * backgroundPanPercent;
            myTransform.localPosition = localPosition;
        }
    }
    
    public float GetCurrentFadeT()
    {
        return _currentFadeT;
    }

    /// <summary>
    /// Stops everything the fade started: clearing the two flags ends both coroutines on their next
    /// check, and alpha returns to 0.
    /// </summary>
    public void ResetSuperBackground()
    {
        _fadingSuperBackground = false;
        superBackgroundSprite.enabled = false;
        superBackgroundParticleSystem.enableEmission = false;
        superBackgroundParticleSystem.Stop();
        _animateSuperBackground = false;
        SetSuperOpacity(0.0f);
    }
    
    /// <summary>
    /// The starting alpha is the rounded complement of the target: a target of 1 starts from 0, and
    /// 0 or 0.3 starts from 1. With zero duration, t is 0/0 = NaN, the loop is skipped and the
    /// target opacity is set at once.
    /// </summary>
    public IEnumerator FadeBackground(float targetFade, float duration)
    {
        _fadingSuperBackground = true;
        
        if (_animateSuperBackground == false)
        {
            _animateSuperBackground = true;
            // The scroll keeps running after the fade ends and stops only through
            // ResetSuperBackground.
            StartCoroutine(AnimateSuperbackground());
        }
        
        // Particles stay off while fading and are started only once a fade-in completes.
        superBackgroundParticleSystem.enableEmission = false;
        superBackgroundParticleSystem.Stop();
        superBackgroundSprite.enabled = true;
        float startTime = Time.time;
        float endTime = startTime + duration;
        float startFade = Mathf.RoundToInt(1.0f - targetFade);
        float t = (Time.time - startTime) / (endTime - startTime);
        _currentFadeT = (targetFade > 0.0f) ? t : 1.0f - t;
    
        while (t < 1.0f && _fadingSuperBackground)
        {
            float alpha = MathS.Lerp(startFade, targetFade, t);
            SetSuperOpacity(alpha);
            yield return null;
           
            t = (Time.time - startTime) / (endTime - startTime);
            _currentFadeT = (targetFade > 0.0f) ? t : 1.0f - t;
            // Checked after the yield because a reset may happen during the frame; returning here
            // skips the final opacity, so the reset's zero alpha stands.
            if (!_fadingSuperBackground)
            {
                yield break;
            }
        }
        
        // The loop exits after a frame where t reached 1 without applying it, so the exact target
        // is set here.
        SetSuperOpacity(targetFade);
        if (targetFade > 0.0f)
        {
            superBackgroundParticleSystem.enableEmission = true;
            superBackgroundParticleSystem.Play();
        }
        else
        {
            // A finished fade-out ends in a full reset, which also stops the scroll coroutine.
            ResetSuperBackground();
        }
    }

    private IEnumerator AnimateSuperbackground()
    {
        while(_animateSuperBackground)
        {
            Vector3 currentPosition = superBackgroundSprite.material.mainTextureOffset;
            // The offset falls by speed × deltaTime each frame: a speed of 0.1 at 0.02 s moves it
            // by 0.002.
            currentPosition.x -= SuperBase.SUPER_BACKGROUND_SCROLL_SPEED * Time.deltaTime;
            superBackgroundSprite.material.mainTextureOffset = currentPosition;
            yield return null;
        }
    }
    
    private void SetSuperOpacity(float alpha)
    {
        myColor = superBackgroundSprite.material.color;
        myColor.a = alpha;
        superBackgroundSprite.material.color = myColor;
    }
    
    /// <summary>
    /// Animation-control transforms serve as animated values here: their scale and position stand
    /// for opacity, tint, height and size.
    /// </summary>
    public void MyHalfUpdate()
    {    
        Vector3 position;
        Vector3 localScale;
        Quaternion localRotation;
        
        //fade in the golden hour and night backgrounds NOW.
        if (gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME)
        {
            // Opacity is the inverse of the control's x scale: a scale of 1 gives alpha 0, and
            // 0.25 gives 0.75. States other than GAME and SHARK_TUT leave both layers unchanged.
            SetGoldenOpacity(1.0f-goldenHourAnimation.localScale.x);
            SetNightOpacity(1.0f-nightAnimation.localScale.x);
        }
        else if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.SHARK_TUT)
        {
            SetGoldenOpacity(1.0f);
            SetNightOpacity(0.0f);
        }

        //update the buildings tint
        blockerColor.r = blockerTintControl.localScale.x;
        blockerColor.g = blockerTintControl.localScale.y;
        blockerColor.b = blockerTintControl.localScale.z;
        blockerSprite.color = blockerColor;

        //move sun up in the sky.
        position = sunTransform.position;
        // The sun moves twice as far as its control: a control y of 10 lifts it 20 above its
        // start.
        position.y = sunOriginalPosition.y + sunAnim.position.y * 2.0f;
        sunTransform.position = position;
        localScale = sunTransform.localScale;
        localScale.x = sunAnim.localScale.x;
        localScale.y = sunAnim.localScale.y;
        sunTransform.localScale = localScale;
        localRotation = sunTransform.localRotation;
        // Keeps the sun's own x and y rotation and takes only z from the control.
        localRotation = Quaternion.Euler(localRotation.eulerAngles.x, localRotation.eulerAngles.y, sunAnim.localEulerAngles.z);
        sunTransform.localRotation = localRotation;                

        //update the opacity of the day/golden backgrounds with the height of the sun.
        sunDayColor.a = sunDayAlpha.localScale.x;
        sunDaySprite.color = sunDayColor;
        // The golden sun gets the complement alpha so the two sprites crossfade: day 0.3 gives
        // golden 0.7.
        sunGoldenColor.a = 1.0f - sunDayColor.a;
        sunGoldenSprite.color = sunGoldenColor;

        //move moon down away from the sky slightly faster than the sun moves up
        position = moonTransform.position;
        // The moon follows its control at 1.8 times the height and 0.7 times the size: a control
        // scale of 1 gives 0.7.
        position.y = moonOriginalPosition.y + moonAnim.position.y * 1.8f;
        moonTransform.position = position;
        localScale = moonTransform.localScale;
        localScale.x = moonAnim.localScale.x * 0.7f;
        localScale.y = moonAnim.localScale.y * 0.7f;
        moonTransform.localScale = localScale;
    }
    
    public float GetGoldenHourT()
    {
        // Takes the larger of two progress values: moon height measured from 0.1 to 180, and sun
        // height from 1.18 to 180.
        float t = Mathf.Max(MathS.InverseLerp(0.1f, 180.0f, moonAnim.position.y), MathS.InverseLerp(1.18f, 180.0f, sunAnim.position.y));
		return t;
    }

    private void SetGoldenOpacity(float alpha)
    {
        myColor = goldenSprite.color;
        myColor.a = alpha;
        goldenSprite.color = myColor;
    }
    
    private void SetNightOpacity(float alpha)
    {
        myColor = nightSprite.color;
        myColor.a = alpha;
        nightSprite.color = myColor;
        foreach (UISprite sprite in starFieldSprites)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
            // The gap between 0.2 and 0.8 leaves visibility unchanged: a star hidden at alpha 0.5
            // waits until 0.8 to appear, and one visible at 0.5 stays until alpha drops to 0.2.
            if (alpha >= 0.8f)
            {
                sprite.enabled = true;
            }
            else if (alpha <= 0.2f)
            {
                sprite.enabled = false;
            }
        }
    }
}
