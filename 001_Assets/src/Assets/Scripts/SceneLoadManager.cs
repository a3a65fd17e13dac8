using UnityEngine;

// Scene changes: setting requestedScene leaves the current scene for the Loading scene, whose tips screen loads
// the requested one (and the tutorial overlay while tutorials are not complete), then tells the menu which
// panel to open (targetPanel).
public class SceneLoadManager : MonoBehaviour
{
	public enum SCENE
	{
		LOADER,
		MAIN_MENU,
		LOADING,
		TUTORIAL,
		WAVES
	}

	/// <summary>
	/// Indexed by SCENE, so the names must stay in the same order as the enum.
	/// </summary>
	private static readonly string[] sceneNames = { "Loader", "Scene01", "Loading", "Tutorial", "Waves" };

	private static SceneLoadManager _instance = null;
	public static SceneLoadManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("SceneLoadManager").AddComponent<SceneLoadManager>();
			}
			return _instance;
		}
	}

	private SCENE _requestedScene = SCENE.MAIN_MENU;
	private string _targetPanel = string.Empty;

	public void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		DontDestroyOnLoad(this);
	}

	public SCENE requestedScene
	{
		get { return _requestedScene; }
		// Always loads the Loading scene, even when the value is unchanged. That scene then loads
		// the one requested.
		set
		{
			_requestedScene = value;
			Application.LoadLevel(sceneNames[(int)SCENE.LOADING]);
		}
	}

	public string requestedSceneString
	{
		get { return sceneNames[(int)_requestedScene]; }
	}

	public string tutorialSceneString
	{
		get { return sceneNames[(int)SCENE.TUTORIAL]; }
	}

	public string targetPanel
	{
		get { return _targetPanel; }
		set { _targetPanel = value; }
	}
}
