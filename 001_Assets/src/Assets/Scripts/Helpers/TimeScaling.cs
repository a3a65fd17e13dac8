/*
 * A lazily created singleton that persists across scenes and controls Unity's time scale. A scale
 * can be held for a limited real-time span, after which a resume scale takes over, and pausing
 * sets the scale to zero. The static methods go through instance, so the first call creates the
 * object. The physics step is scaled along with timeScale, starting from the step captured in
 * Awake.
 */
using UnityEngine;

public class TimeScaling : MonoBehaviour {
	private static TimeScaling _instance = null;
	/// <summary>
	/// First access always builds a new GameObject; it does not look for a TimeScaling already in
	/// the scene.
	/// </summary>
	public static TimeScaling instance 
	{
		get 
		{
			if(_instance == null)
			{
				GameObject go = new GameObject("TimeScaling");
				_instance = go.AddComponent<TimeScaling>();
				DontDestroyOnLoad(go);
				
			}
			
			return _instance;
		}
	}
	
	private float _initialTimestep;
	
	private float _endHoldTime = 0.0f;
	private float _holdDuration = -1.0f;
	
	private float _resumeScale = 1.0f;
	
	private bool _isPaused = false;
	private float _pauseResumeScale = 1.0f;
	private float _pauseStartTime = 0.0f;
	
	public static void ResetScaling()
	{
		instance.Reset();
	}
	
	public static void PauseTime(bool isPaused)
	{
		instance.Pause(isPaused);
	}
	
	public static void SetTimeScale(float scale)
	{
		SetTimeScale(scale, -1.0f);
		
	}
	
	public static void SetTimeScale(float scale, float duration)
	{
		SetTimeScale(scale, duration, 1.0f);
	}
	
	public static void SetTimeScale(float scale, float duration, float resumeScale)
	{
		instance.SetScale(scale, duration, resumeScale);
	}
	
	public void Awake()
	{
		_initialTimestep = Time.fixedDeltaTime;
	}
	
	public void Reset()
	{
		_endHoldTime = 0.0f;
		_holdDuration = -1.0f;
		_resumeScale = 1.0f;
		_pauseResumeScale = 1.0f;
		_isPaused = false;
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = _initialTimestep;
	}
	
	public void Update()
	{
		// A duration of zero or less means no hold, so the scale stays until something changes it.
		if(_holdDuration <= 0.0f || this._isPaused)
		{
			return;
		}
		
		// The hold is measured in real time, so it does not depend on the scale. For example,
		// scale 0.2 for 1 second resumes after one real second, not five scaled seconds.
		if(Time.realtimeSinceStartup > _endHoldTime)
		{
			_holdDuration = -1.0f;
			Time.timeScale = _resumeScale;
			Time.fixedDeltaTime = _initialTimestep * _resumeScale;
		}
	}
	
	public void SetScale(float scale, float duration, float resumeScale)
	{
		_holdDuration = duration;
		_endHoldTime = Time.realtimeSinceStartup + _holdDuration;
		_resumeScale = resumeScale;
		// While paused, the new scale is saved for resume instead of applied, so time stays
		// stopped; fixedDeltaTime still changes at once.
		if(this._isPaused)
		{
			this._pauseResumeScale = scale;
		}
		else
		{
			Time.timeScale = scale;
		}
		Time.fixedDeltaTime = _initialTimestep * scale;
	}
	
	public void Pause(bool isPaused)
	{
		if(this._isPaused == isPaused)
		{
			//If the pause state hasn't changed then get out of here
			return;
		}
		
		this._isPaused = isPaused;
		if(this._isPaused)
		{
			this._pauseResumeScale = Time.timeScale;
			this._pauseStartTime = Time.realtimeSinceStartup;
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = this._pauseResumeScale;
			// Moves the hold's end later by the length of the pause, so time spent paused does not
			// use up the hold.
			_endHoldTime += Time.realtimeSinceStartup - this._pauseStartTime;
		}
	}
}
