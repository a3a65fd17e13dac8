/*
 * Draws a full-screen texture overlay on the camera image whose strength rises and falls over
 * time, and pulses a heartbeat flash during play. Update moves alpha toward 1 or 0 at fadeSpeed
 * per second and uses count to decide how many more rise-and-fall cycles follow. OnRenderImage
 * hands the current alpha and texture to the overlay material. FadeOutTexture and FadeInTexture
 * pick a texture by enum value and set count and fadeDir to start a cycle.
 */
using UnityEngine;

public class ScreenFlash : MonoBehaviour 
{
	public float fadeSpeed = 0.3f;
	public Shader overlayShader;
	/// <summary>
	/// Indexed by FADE_TEXTURE values cast to int, so entries must follow the enum order: shark
	/// teeth, damage, shock.
	/// </summary>
	public Texture[] fadeOutTextures;

	private float alpha = 1.0f;
	private int fadeDir = -1;
	private int count = -1;
	private float myTime = 10f;
	
	private Material overlayMaterial ; 
	private Texture fadeOutTextureDeath ;
	private Texture fadeOutTextureElectric ;
	private Texture fadeOutTextureShark ;
	private Texture fadeOutTexture; 
	
	private float pulseRate ; 
	/// <summary>
	/// Starts high so the first heartbeat fires as soon as a positive pulse rate is set.
	/// </summary>
	private float pulseTime = 100f ; 
	
	public enum FADE_TEXTURE { TEXTURE_SHARK_TEETH , TEXTURE_DAMAGE , TEXTURE_SHOCK } ;
	
	private GameStateManager gameStateManager;
	private Guy guy;

	private bool isSharkEnabled = true;

	private SfxManager sfxManager;

	public void Awake()
	{
		guy = GameObject.Find("Guy").GetComponent<Guy>();
	}
	
	
	public void Start()
	{
		gameStateManager = GameStateManager.instance;
		sfxManager = SfxManager.instance;
		
		alpha = 0f ;
		
		// Index 1 is TEXTURE_DAMAGE, so the array needs at least two entries.
		fadeOutTexture = fadeOutTextures[ 1 ];
		
		if (overlayShader != null)
		{
			overlayMaterial = new Material(overlayShader);
			overlayMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	public void OnEnable () 
	{
	    // Once OnDisable destroys the material, Unity's null comparison reports it as null, so
	    // re-enabling builds a fresh one.
	    if (overlayMaterial == null && overlayShader != null)
		{
			overlayMaterial = new Material(overlayShader);
			overlayMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	public void OnDisable ()
	{
		if (overlayMaterial != null)
		{
	    	DestroyImmediate(overlayMaterial);	
		}
	}

	public void IsSharkEnabled(bool val)
	{
		isSharkEnabled = val;
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
		if ( fadeDir == 1 || ( alpha > 0.0f && fadeDir == -1 )  ) 
			{
				alpha += fadeDir * fadeSpeed * Time.deltaTime;	
				alpha = Mathf.Clamp01(alpha);
			}
			
	// At full intensity the fade turns back down and one cycle is used up; myTime then holds off
	// another rise for at least 0.15 s after the peak.
	if ( alpha >= 1.0f )
		{
			fadeIn();
			count-- ;
			myTime = 0 ;
		}
	else if ( alpha <= 0.0f && count >= 0 && myTime > 0.15f )
		{
			// With count 1 from FadeOutTexture the sequence is rise (count 0), fall, rise again
			// (count -1), fall, stop: two flashes. FadeInTexture's count 0 gives one.
			fadeDir = 1 ;
		}

		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME && !guy.IsDead() && isSharkEnabled)
		{
		// For example, pulseRate 1.5 gives a vibration, a heartbeat sound and a shark-teeth flash
		// about every 1.5 seconds; a rate of 0 or less stops them.
		if (  pulseRate > 0.0f && pulseTime > pulseRate  )
			{
				// Heartbeat
				Vibration.PlayVibration () ; 
				sfxManager.PlaySfxHeartbeat();
				FadeInTexture( FADE_TEXTURE.TEXTURE_SHARK_TEETH ) ;
				pulseTime = 0 ; 
			}
		pulseTime += Time.deltaTime ; 
		}
		
		
	myTime += Time.deltaTime ;
	}
	
	public void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (!overlayMaterial)
		{
			// just copy
			Graphics.Blit(source, destination);
			return;
		}
		
		overlayMaterial.SetFloat("_Intensity", alpha);
		overlayMaterial.SetTexture("_Overlay", fadeOutTexture);
		Graphics.Blit(source, destination, overlayMaterial, 0);
	}
	
	public void fadeIn ()
	{
		fadeDir = -1;
	}
	
	//fade out full screen with a texture ( two passes )
	public void FadeOutTexture( FADE_TEXTURE texture  )
	{
		fadeOutTexture = fadeOutTextures[ (int)texture ] ;
		count = 1 ;
		fadeDir = 1;
	}
	
	//fade in a texture ( one pass )
	public void FadeInTexture( FADE_TEXTURE texture  )
	{
		fadeOutTexture = fadeOutTextures[ (int)texture ] ;
		count = 0 ;
		fadeDir = -1;
	}
	
	public void SetPulseRate( float rate )
	{
		pulseRate = rate ; 
	}
	
	public float GetAlpha()
	{
		return alpha;
	}
	
	public void SetAlpha( float val )
	{
		alpha = val;
	}

	public void DisableFlash ()
	{
		alpha = 0.0f;
		fadeDir = -1;
		count = -1;
	}
}
