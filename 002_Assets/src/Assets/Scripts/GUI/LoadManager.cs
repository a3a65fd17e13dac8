/*
 * Boot scene controller. Awake sets touch, orientation, resolution and frame rate, and finds the
 * loading UI. Start checks the device. A device that fails shows the error text with its numeric
 * code and quits after 15 seconds. A device that passes shows the loading animation and runs a
 * chain of steps: it clears the saved Facebook keys, waits for the sound effects to preload, then
 * waits for the music, then loads the initial scene additively, adds the tutorial scene when it is
 * needed, and finally destroys its own root object.
 */
using UnityEngine;
using System.Collections;

//
// This script should be the first script executed in any given app session.
//
public class LoadManager : MonoBehaviour {
	
	public string initialScene = "Scene01";
	
	SfxManager sfxManager;
	Music music;
	AsyncOperation loadProgress;
	
	UILabel _errorLabel;
	CharSpriteAnimation _loadingAnim;
	UISprite _loadingText;
	
	/// <summary>
	/// The integer value is shown to the player as "EC:" in the error message.
	/// </summary>
	public enum ERROR_CODE
	{
		CODE_OK = 1,
		CODE_INSUFFICIENT_PROCESSOR_CORES = 500,
		CODE_INSUFFICIENT_SHADER_LEVEL = 505,
	}
	
	public void Awake()
	{
		Input.multiTouchEnabled = true;
		TouchScreenKeyboard.autorotateToPortrait = false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
		TouchScreenKeyboard.autorotateToLandscapeRight = false;
		TouchScreenKeyboard.autorotateToLandscapeLeft = false;
		
		Screen.SetResolution(800, 480, true);
		Application.targetFrameRate = 30;
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		
		_loadingAnim = transform.FindChild("Anchor_BottomRight/Loading Puffer/Loading Puffer").GetComponent<CharSpriteAnimation>();
		_loadingText = transform.FindChild("Anchor_BottomRight/Loading Text").GetComponent<UISprite>();
		_errorLabel = transform.FindChild("Anchor_Center/Label_Error").GetComponent<UILabel>();
	}
	
	// Start App-level service stuff.
	public void Start()
	{
		ERROR_CODE err = VerifyDevice();
		
		if (err == ERROR_CODE.CODE_OK)
		{
			_loadingAnim.Play();
			_loadingText.enabled = true;
			StartCoroutine(StartHelper());
		}
		else
		{
			_errorLabel.text = "Minimum qualifications to run this game are:\n\n      Dual-core CPU (2x 1Ghz+)\n      Open GLES 2.0+ GPU\n      800 x 480 screen resolution\n\nPlease try again on a qualified device.\nThe app will now exit.\n\nEC: " + (int)err;
			// Invoke calls Shutdown by name after 15 seconds of scaled time.
			Invoke("Shutdown", 15f);
		}
	}
	
	public IEnumerator StartHelper()
	{
		sfxManager = SfxManager.instance;
		music = Music.instance;
		
		// Each yield moves the work to the end of a later frame, so the prefs writes and the
		// loading do not run inside Start.
		yield return new WaitForEndOfFrame();
		
		// Clear any persistent leftover values from previous FB interactions.
		PlayerPrefs.SetString("FacebookLogin", string.Empty);
		PlayerPrefs.SetString("GetFacebookStatus", "getfacebookstatus");
		
		yield return new WaitForEndOfFrame();
		
		StartCoroutine(LoadLevel());
	}

	public void Update ()
	{
		// Only the two landscape readings change the screen orientation. Portrait, face-up and
		// unknown readings leave it as it is.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	public void PreloadAudio()
	{
		sfxManager.PreloadAwakeSfx();
	}
	public void PreloadMusic()
	{
		StartCoroutine(music.AwakeMusic());
	}
	public IEnumerator LoadLevel()
	{
		PreloadAudio();
		// Steps run strictly in order: music preload starts only after the sound effects report
		// ready. Each wait polls once per frame.
		while (!sfxManager.IsSfxReady()) {
			yield return 0;
		}
		PreloadMusic();
		while (!music.IsMusicReady()) {
			yield return 0;
		}
		loadProgress = Application.LoadLevelAdditiveAsync(initialScene);
		while (!loadProgress.isDone) {
			yield return 0;
		}
		// The tutorial scene is added only when it isn't already loaded and the saved data shows
		// the tutorials unfinished.
		if (!TipsLoadScreen.IS_TUTORIAL_LOADED && !SaveLoadManager.instance.gameData.tutorialsComplete) {
			loadProgress = Application.LoadLevelAdditiveAsync(SceneLoadManager.instance.tutorialSceneString);
			while (!loadProgress.isDone) {
				yield return 0;
			}
		}
		
		OnFinishedLoad();
	}

	public void OnFinishedLoad()
	{
		// The scenes were loaded additively, so they stay loaded after this loader's hierarchy is
		// removed.
		Destroy(transform.root.gameObject);
	}
	
	private ERROR_CODE VerifyDevice()
	{
		ERROR_CODE retVal = ERROR_CODE.CODE_OK;
		// The core count is checked first, so a device that fails both checks reports 500. A
		// shader level of 20 means shader model 2.0.
		if (SystemInfo.processorCount < 2)
		{
			retVal = ERROR_CODE.CODE_INSUFFICIENT_PROCESSOR_CORES;
		}
		else if (SystemInfo.graphicsShaderLevel < 20)
		{
			retVal = ERROR_CODE.CODE_INSUFFICIENT_SHADER_LEVEL;
		}
		return retVal;
	}
	
	private void Shutdown()
	{
		Application.Quit();
	}
}
