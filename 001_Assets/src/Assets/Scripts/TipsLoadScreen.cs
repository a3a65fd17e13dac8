using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen. It shows one random tip, frees unused assets, and loads the requested scene
/// additively, plus the tutorial if it is not yet complete. It then notifies the UI and removes
/// itself after a minimum display time.
/// </summary>
public class TipsLoadScreen : MonoBehaviour
{
	private AsyncOperation _loadProgress;
	private SceneLoadManager _sceneLoadManager;

	private Camera mainCamera;
	
	private GameObject common;
	private GameObject[] tips;

	private float loadStartTime;
	private float minDisplayTime = 2;
	
	public static bool IS_TUTORIAL_LOADED = false;
	
	public void Awake ()
	{
		_sceneLoadManager = SceneLoadManager.instance;
		
		Transform trans 	= transform;
		common 				= trans.FindChild ("Common").gameObject;
		tips 					= new GameObject[3];
		tips[0] 			= trans.FindChild ("Tips_Carolina").gameObject;
		tips[1] 			= trans.FindChild ("Tips_Johnny").gameObject;
		tips[2] 			= trans.FindChild ("Tips_Mines").gameObject;
	}
	
	public void Start ()
	{
		StartCoroutine(LoadLevel());
	}
	
	public IEnumerator LoadLevel ()
	{
		// Pick a tip!
		common.SetActiveRecursively(true);
		
		for(int i = 0; i < tips.Length; ++i)
		{
			tips[i].SetActiveRecursively(false);
		}
		// Integer Random.Range excludes the upper bound, so each of the three tips can be picked.
		tips[Random.Range(0, tips.Length)].SetActiveRecursively(true);
		
		AsyncOperation unloadAssets = Resources.UnloadUnusedAssets();
		
		while(!unloadAssets.isDone)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		// Start a timer to count how long this takes to load.
		loadStartTime = Time.realtimeSinceStartup;
		
		// Go ahead and load the main level
		_loadProgress = Application.LoadLevelAdditiveAsync(SceneLoadManager.instance.requestedSceneString);
		
		while(!_loadProgress.isDone)
		{
			yield return null;
		}
		
		// The tutorial scene is added only if this static flag is unset and the save data says the
		// tutorials are incomplete.
		if(!IS_TUTORIAL_LOADED)
		{
			if(!SaveLoadManager.instance.gameData.tutorialsComplete)
			{
				_loadProgress = Application.LoadLevelAdditiveAsync(SceneLoadManager.instance.tutorialSceneString);
				
				while(!_loadProgress.isDone)
				{
					yield return null;
				}
			}
		}
		
		StartCoroutine(OnFinishedLoad());
	}
	
	private IEnumerator OnFinishedLoad()
	{
		// Once loading is complete, send a message to the target panel notifying that the scene has been loaded.
		var objs = GameObject.FindGameObjectsWithTag("UI");
		foreach(var obj in objs)
		{
			// DontRequireReceiver keeps UI objects without an OnSceneLoaded handler from raising
			// errors.
			obj.SendMessage("OnSceneLoaded", _sceneLoadManager.targetPanel, SendMessageOptions.DontRequireReceiver);
		}
		
		// Clear the target panel.
		_sceneLoadManager.targetPanel = string.Empty;
		
		// Keep this panel enabled for a certain amount of time
		while(loadStartTime + minDisplayTime > Time.realtimeSinceStartup)
		{
			TimeScaling.PauseTime(true);
			yield return null;
		}
		
		TimeScaling.PauseTime(false);
		
		// Scaled time, so this second runs only after the pause above is released.
		yield return new WaitForSeconds(1);
		
		// Destroys the whole root hierarchy, not just this component.
		Destroy(transform.root.gameObject);
	}
}
