/*
 * Persistent singleton that keeps the current and previous game state. On quit it destroys the
 * other manager singletons and unloads unused assets.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour 
{
	public enum GAME_STATE
	{
		INITIAL_LOAD,
		LOADING,
		INTRO1,
		INTRO2,
		LEADERBOARDS,
		OPTIONS,
		GAME,
		DEATH,
		FADE,
		PAUSE,
		STORE,
		COLLECTIONS,
		SHOP,
		MAIN_MENU,
		SHARK_TUT,
		TOWN
	}
	
	private static GameStateManager _instance = null;
	public static GameStateManager instance
	{
	    get 
		{
	        if( _instance == null ) 
			{
	            _instance = new GameObject("GameStateManager").AddComponent<GameStateManager>();            
	        }
	        return _instance;
	    }
	}
	
	public GAME_STATE currentGameState
	{
		get { return myGameState; }
		set 
		{ 
			// Setting the same state again is ignored, so previousGameState always holds the last
			// different state.
			if(myGameState == value){ return; }
			myLastGameState = myGameState;
			myGameState = value;
		}
	}
	
	public GAME_STATE previousGameState
	{
		get { return myLastGameState; }
	}
	
	private GAME_STATE myGameState;
	private GAME_STATE myLastGameState;
	
	public void Awake()
	{
		// Clearing the field first means the instance that wakes most recently replaces any
		// earlier one.
		_instance = null;
	    if( _instance == null ) 
		{
	        _instance = this;
	    }
		// Keeps this manager alive across scene loads.
		DontDestroyOnLoad( this );
	}
	
	public void OnApplicationQuit()
	{
		//delete every other remaining manager
		Destroy( FacebookFE.instance.gameObject );
		// Each manager is reached through its instance property before its game object is
		// destroyed.
		Destroy( HighScores.instance.gameObject );
		Destroy( Music.instance.gameObject );
		Destroy( SfxDataForever.instance.gameObject );
		Destroy( SfxManager.instance.gameObject );
		Destroy( SfxDataForever.instance.gameObject );
		Destroy( SceneLoadManager.instance.gameObject );
		
		//destroys any assets that were allocated to the game
		Resources.UnloadUnusedAssets();
		
		
		//finally destroy self
		Destroy(gameObject);
	}
}
