/*
 * Lazily created, scene-persistent singleton that owns a set of AudioSources on its own GameObject
 * and routes game sounds through them. Shared one-shot effects go on a master channel, while guy
 * voice, mermaid, flood, heart, paddle, ambient and laser-loop sounds each use a dedicated channel
 * that can be paused, muted or queried. Clips come from SfxDataForever, which is fetched in Start,
 * and most play methods return early while sound is disabled, the clips are not ready, or the
 * get-heart sequence is running. A 0–100 effort value rises with effort and swipe sounds, decays
 * in MyUpdate, and picks clips from ordered libraries; it also drives the heavy-breath and calm
 * idle sounds. Every volume is derived from a max volume read from PlayerPrefs, and the
 * flying-heart and get-heart paths temporarily rebalance or mute the other channels until
 * ResetVolumes restores them.
 */
using UnityEngine;
using System.Collections;

public class SfxManager : MonoBehaviour
{
	private Music music;
	private SfxDataForever sfxDataForever;
	
	/// <summary>
	/// When true at Awake, no channel sources are created, and the methods that check it return
	/// early or report 0 or false instead of touching them.
	/// </summary>
	public bool DisableSound;
	
	private AudioSource masterAudio;
	private AudioSource heartAudio;
	private AudioSource guyAudio;
	private AudioSource mermaidAudio;
	private AudioSource ambientAudio;
	private AudioSource floodAudio;
	private AudioSource superLoopAudio; // Only used for continuous looping sfx
	private AudioSource paddleAudio;
	
	/// <summary>
	/// Ceiling for every channel volume, taken from the SfxVolume preference; requested volumes are
	/// scaled by it, so volume 0.5 with maxVol 0.8 plays at 0.4.
	/// </summary>
	private float maxVol;
	/// <summary>
	/// Set when MyUpdate starts heavy idle breathing, so that once effort falls below the breath
	/// point, one calm idle clip plays before the guy goes quiet.
	/// </summary>
	private bool wasBreathingHeavy;
	/// <summary>
	/// True while guyAudio holds an idle breath or calm clip, so IsPlayingGuySfx ignores it; every
	/// other guy play clears it.
	/// </summary>
	private bool isBreathing;
	/// <summary>
	/// While true, guy-channel and paddle sounds are refused so the rock-out clip plays through;
	/// MyUpdate clears it once guyAudio stops.
	/// </summary>
	private bool isRockingOut;
	/// <summary>
	/// These four flags record which channels PauseGameSfx paused, so that ResumeAmbience restarts
	/// only those channels.
	/// </summary>
	private bool heartWasPlaying;
	private bool guyWasPlaying;
	private bool mermaidWasPlaying;
	private bool floodWasPlaying;
	/// <summary>
	/// Raised for the get-heart sequence; it blocks new one-shots and channel plays so the heart
	/// clip is heard alone.
	/// </summary>
	private bool isGettingHeart;
	private bool fadePaddleAudio;
	
	/// <summary>
	/// Effort level from 0 to 100. Effort and swipe sounds raise it, MyUpdate decays it, and death,
	/// shark chomp and pause reset it to zero.
	/// </summary>
	private float guyEffortScale;
	/// <summary>
	/// Effort at or above this starts heavy idle breathing; breath clip selection rescales the
	/// 40–100 span onto 0–100.
	/// </summary>
	private float guyBreathPoint = 40;
	/// <summary>
	/// Share of a library left to chance when picking a scaled clip: with 10 clips, a random offset
	/// of 0–2 is added on top of the 8 positions that follow effort.
	/// </summary>
	private float guyEffortScaleRange = 0.2f;
	/// <summary>
	/// Amounts added to effort for each effort sound and each swipe sound.
	/// </summary>
	private float effortIncrement = 12;
	private float swipeEffortIncrement = 5;
	/// <summary>
	/// At 25, effort falls 25 points per second, so a full 100 drains in four seconds.
	/// </summary>
	private float effortDecrementMultiple = 25; // How much more per second should we decrement than our own increment?

	private static SfxManager _instance = null;
	/// <summary>
	/// Returns the existing manager or, when there is none, builds a GameObject with an
	/// AudioSource, an AudioListener and this component; AddComponent runs Awake at once, and Awake
	/// then claims the same instance.
	/// </summary>
	public static SfxManager instance
	{
		get
		{
			if (_instance == null)
			{
				// We don't want to force SfxManager to be in every scene, so we make it dynamically.
				GameObject manager = new GameObject("SfxManager");
				
				// Every Manager needs an AudioListener and AudioSource
				manager.AddComponent<AudioSource>();
				manager.AddComponent<AudioListener>();
				
				_instance = manager.AddComponent<SfxManager>();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// A manager placed in a scene claims the singleton only if none exists yet, and
	/// DontDestroyOnLoad keeps it alive across scene loads.
	/// </summary>
	public void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		
		DontDestroyOnLoad(this);
		
		// First time setup of preliminary volume levels
		if(!PlayerPrefs.HasKey("SfxVolume"))
		{
			// Stores full volume on first run, so the read below always finds a value.
			PlayerPrefs.SetFloat("SfxVolume", 1);
		}
		
		// Returning here leaves every channel field unset.
		if(DisableSound)
			return;
	
		// Every channel is a separate AudioSource on the manager's own GameObject, and each one
		// starts at the stored max volume.
		GameObject manager = this.gameObject;
		maxVol = PlayerPrefs.GetFloat("SfxVolume");
	
		// Initialize our master audio manager.
		masterAudio = manager.AddComponent<AudioSource>();
		masterAudio.volume = maxVol;
		
		// Set up our diegetic audio sources
		heartAudio = manager.AddComponent<AudioSource>();
		heartAudio.volume = maxVol;
		
		guyAudio = manager.AddComponent<AudioSource>();
		guyAudio.volume = maxVol;
		
		mermaidAudio = manager.AddComponent<AudioSource>();
		mermaidAudio.volume = maxVol;
		
		ambientAudio = manager.AddComponent<AudioSource>();
		ambientAudio.volume = maxVol;
		
		floodAudio = manager.AddComponent<AudioSource>();
		floodAudio.volume = maxVol;
		
		superLoopAudio = manager.AddComponent<AudioSource>();
		superLoopAudio.volume = maxVol;
		
		paddleAudio = manager.AddComponent<AudioSource>();
		paddleAudio.volume = maxVol;
	}
	
	public void Start ()
	{
		// The play methods dereference these references, so they work only after Start has run.
		sfxDataForever = SfxDataForever.instance;
		music = Music.instance;
	}
	
	public void PreloadAwakeSfx ()
	{
		// The coroutine runs on this manager, so it keeps going when scenes change.
		StartCoroutine(sfxDataForever.AwakeSfx());
	}
	
	public float GetMaxVolume ()
	{
		if(DisableSound)
			return 0;
		
		return maxVol;
	}
	
	/// <summary>
	/// Applies the new ceiling to all eight channels at once; the preference is not written here.
	/// </summary>
	public void SetMaxVolume (float val)
	{
		if (DisableSound)
			return;
		
		maxVol = val;
		
		masterAudio.volume = val;
		heartAudio.volume = val;
		ambientAudio.volume = val;
		guyAudio.volume = val;
		mermaidAudio.volume = val;
		floodAudio.volume = val;
		superLoopAudio.volume = val;
		paddleAudio.volume = val;
	}
	
	/// <summary>
	/// Crossfades the heart loop against everything else so that the two volumes sum to maxVol.
	/// With maxVol 1 and vol 0.3, music and the other channels drop to 0.7 and the heart plays at
	/// 0.3; at vol 0 the heart keeps a floor of 0.05 unless maxVol is lower.
	/// </summary>
	public void SetFlyingHeartVolumes (float vol)
	{
		vol 				= Mathf.Clamp(vol, 0, maxVol);
		float otherVol		= maxVol - vol;
		
		music.SetVolume(otherVol);
		masterAudio.volume	= otherVol;
		ambientAudio.volume	= otherVol;
		guyAudio.volume		= otherVol;
		mermaidAudio.volume	= otherVol;
		floodAudio.volume	= otherVol;
		superLoopAudio.volume = otherVol;
		paddleAudio.volume = otherVol;
		
		heartAudio.volume	= Mathf.Min(maxVol, Mathf.Max(vol, 0.05f));
	}
	
	/// <summary>
	/// Restores music and every channel except heartAudio to maxVol, undoing SetFlyingHeartVolumes
	/// and MuteAllSfx; heartAudio keeps whatever volume it last had.
	/// </summary>
	public void ResetVolumes ()
	{
		if (DisableSound)
			return;
		
		music.ResetVolume();
		
		masterAudio.volume = maxVol;
		ambientAudio.volume	= maxVol;
		guyAudio.volume		= maxVol;
		mermaidAudio.volume = maxVol;
		floodAudio.volume	= maxVol;
		superLoopAudio.volume = maxVol;
		paddleAudio.volume = maxVol;
	}
	
	/// <summary>
	/// Passing true silences the master channel so clips can be played once without being heard;
	/// passing false stops whatever the master channel is playing and returns it to maxVol.
	/// </summary>
	public void PreloadVolume (bool enable)
	{
		float vol = maxVol;
		
		if(enable)
		{
			vol = 0;
		}
		else
		{
			masterAudio.Stop(); // Kill the play call we used to preload all the sfx!
		}
		
		masterAudio.volume = vol;
	}
	
	/// <summary>
	/// These overloads default the size to the whole array and the volume to 1.
	/// </summary>
	public void PlaySfxForever (AudioClip[] sfxLibrary)
	{
		PlaySfxForever(sfxLibrary, sfxLibrary.Length, 1);
	}
	
	public void PlaySfxForever (AudioClip[] sfxLibrary, float volume)
	{
		PlaySfxForever(sfxLibrary, sfxLibrary.Length, volume);
	}
	
	public void PlaySfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		PlaySfxForever(sfxLibrary, sfxLibrarySize, 1);
	}
	
	/// <summary>
	/// Plays a random clip from the first sfxLibrarySize entries as a one-shot on the master
	/// channel, so several effects can overlap; a size smaller than the array leaves out the tail,
	/// as the chime calls do.
	/// </summary>
	public void PlaySfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize, float volume)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || sfxLibrarySize <= 0 || isGettingHeart)
			return;
		
		// The int overload of Random.Range excludes its upper bound, so a size of 3 picks 0, 1 or
		// 2.
		int thePick = sfxLibrarySize > 1 ? Random.Range(0, sfxLibrarySize) : 0;
		
		// The requested volume is capped at 1 and then scaled, so 1.5 with maxVol 0.6 plays at
		// 0.6.
		masterAudio.PlayOneShot(sfxLibrary[thePick], Mathf.Min(volume, 1f) * maxVol);
	}
	
	public void PlaySfxForever (AudioClip theClip)
	{
		PlaySfxForever(theClip, 1);
	}
	
	public void PlaySfxForever (AudioClip theClip, float volume)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || isGettingHeart)
			return;
		
		masterAudio.PlayOneShot(theClip, Mathf.Min(volume, 1f) * maxVol);
	}
	
	/// <summary>
	/// Uses Play on the paddle channel rather than PlayOneShot, so a new stroke cuts off the
	/// previous one; the volume is reset to maxVol on every stroke.
	/// </summary>
	public void PlayPaddleSfxForever (AudioClip[] sfxLibrary)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || isRockingOut || sfxLibrary.Length <= 0 || isGettingHeart)
			return;
		
		int thePick = sfxLibrary.Length > 1 ? Random.Range(0, sfxLibrary.Length) : 0;
		paddleAudio.volume = maxVol;
		paddleAudio.clip = sfxLibrary[thePick];
		paddleAudio.Play();
	}
	
	public void PlayGuySnoreSfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize, float volume)
	{
		// Half the time the last of the first sfxLibrarySize clips is left out, which makes it
		// rarer: with size 4, clip 3 is picked about one time in eight before repeat avoidance.
		PlayGuySfxForever(sfxLibrary, Random.value > 0.5f ? sfxLibrarySize : sfxLibrarySize - 1, volume);
	}
	
	public void PlayGuySfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		// Default full volume
		PlayGuySfxForever(sfxLibrary, sfxLibrarySize, 1);
	}
	
	/// <summary>
	/// Replaces whatever clip is on the guy channel, and is refused while rocking out so the
	/// rock-out clip can finish.
	/// </summary>
	public void PlayGuySfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize, float volume)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || isRockingOut || sfxLibrarySize <= 0 || isGettingHeart)
			return;
	 
		int thePick = Random.Range(0, sfxLibrarySize);
		
		// if we have multiple clips, make sure the new clip is not the same as the last one
		if (sfxLibrarySize > 1 && guyAudio.clip == sfxLibrary[thePick])
		{
			// Repeat avoidance steps to the next clip and wraps to 0 past the end, so with size 3
			// a repeated pick of 2 becomes 0.
			thePick = ++thePick >= sfxLibrarySize ? 0 : thePick;
		}
		
		guyAudio.volume = Mathf.Min(volume, 1f) * maxVol;
		guyAudio.clip = sfxLibrary[thePick];
		guyAudio.Play();
		
		// Marks the new clip as a real voice line rather than idle breathing, for IsPlayingGuySfx.
		isBreathing = false;
	}
	
	/// <summary>
	/// Plays at the guy channel's current volume, which is whatever the last guy play set.
	/// </summary>
	public void PlayGuySfx (AudioClip theClip)
	{
		if (DisableSound || !sfxDataForever.IsSfxReady() || isRockingOut || isGettingHeart)
			return;
		
		guyAudio.clip = theClip;
		guyAudio.Play();
		
		isBreathing = false;
	}
	
	public void PlayMermaidSfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || sfxLibrarySize <= 0 || isGettingHeart)
			return;
	 
		int thePick = Random.Range(0, sfxLibrarySize);
		
		// if we have multiple clips, make sure the new clip is not the same as the last one
		if (sfxLibrarySize > 1 && mermaidAudio.clip == sfxLibrary[thePick])
		{
			// Same wrap-around step as the guy channel, so the same clip does not play twice in a
			// row unless the library holds duplicates.
			thePick = ++thePick >= sfxLibrarySize ? 0 : thePick;
		}
		
		mermaidAudio.clip = sfxLibrary[thePick];
		mermaidAudio.Play();
	}
	
	public void PlayMermaidSfxForever (AudioClip theClip)
	{
		if (DisableSound || !sfxDataForever.IsSfxReady() || isGettingHeart)
			return;
		
		mermaidAudio.clip = theClip;
		mermaidAudio.Play();
	}
	
	/// <summary>
	/// The pitch stays set on the ambient source and also affects any one-shots still sounding
	/// there.
	/// </summary>
	public void PlayAmbientSfx (AudioClip[] sfxLibrary, float volume, float pitch)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || sfxLibrary.Length <= 0 || isGettingHeart)
			return;
		
		int thePick = sfxLibrary.Length > 1 ? Random.Range(0, sfxLibrary.Length) : 0;
		
		ambientAudio.pitch = pitch;
		ambientAudio.PlayOneShot(sfxLibrary[thePick], Mathf.Min(volume, 1f) * maxVol);
	}
	
	public void PlayFloodSfxForever (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || sfxLibrarySize <= 0 || isGettingHeart)
			return;
	 
		int thePick = Random.Range(0, sfxLibrarySize);
		
		// if we have multiple clips, make sure the new clip is not the same as the last one
		if (sfxLibrarySize > 1 && floodAudio.clip == sfxLibrary[thePick])
		{
			// Same wrap-around repeat avoidance, applied to the flood channel.
			thePick = ++thePick >= sfxLibrarySize ? 0 : thePick;
		}
		
		floodAudio.clip = sfxLibrary[thePick];
		floodAudio.Play();
	}
	
	public void PlayGuySfxScaled (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || isRockingOut || sfxLibrarySize <= 0 || isGettingHeart)
			return;
	 
		// Effort selects a position in an ordered library: (size − 20% of size) × effort/100, plus
		// up to 20% of size at random, clamped and rounded. With 10 clips and effort 50 that is 8
		// × 0.5 = 4 plus 0–2, giving index 4 to 6; at effort 100 the sum can reach 10 and is
		// clamped to 9.
		int thePick = Mathf.RoundToInt(Mathf.Clamp((sfxLibrarySize - (sfxLibrarySize * guyEffortScaleRange)) * guyEffortScale * 0.01f + (sfxLibrarySize * guyEffortScaleRange) * Random.value, 0, sfxLibrarySize - 1));
		
		// if we have multiple clips, make sure the new clip is not the same as the last one
		if (sfxLibrarySize > 1 && guyAudio.clip == sfxLibrary[thePick])
		{
			// Past the end this steps back to the second-to-last clip rather than wrapping: with
			// size 5, a repeated pick of 4 becomes 3.
			thePick = ++thePick >= sfxLibrarySize ? Mathf.Max(thePick - 2, 0) : thePick;
		}
		
		guyAudio.clip = sfxLibrary[thePick];
		guyAudio.Play();
		
		isBreathing = false;
	}
	
	public void PlayGuySfxScaledBreath (AudioClip[] sfxLibrary, int sfxLibrarySize)
	{
		// if there is no sound, we return immediately
		if (DisableSound || !sfxDataForever.IsSfxReady() || isRockingOut || sfxLibrarySize <= 0 || isGettingHeart)
			return;
			
		// Rescales effort so the breath point maps to 0: effort 70 gives (30/60) × 100 = 50, and
		// anything below 40 clamps to 0.
		float adjustedGuyEffortScale = Mathf.Clamp((guyEffortScale - guyBreathPoint) / (100 - guyBreathPoint) * 100, 0, 100);
	 
		int thePick = Mathf.RoundToInt(Mathf.Clamp((sfxLibrarySize - (sfxLibrarySize * guyEffortScaleRange)) * adjustedGuyEffortScale * 0.01f + (sfxLibrarySize * guyEffortScaleRange) * Random.value, 0, sfxLibrarySize - 1));
		
		// if we have multiple clips, make sure the new clip is not the same as the last one
		if (sfxLibrarySize > 1 && guyAudio.clip == sfxLibrary[thePick])
		{
			thePick = ++thePick >= sfxLibrarySize ? Mathf.Max(thePick - 2, 0) : thePick;
		}
		
		guyAudio.clip = sfxLibrary[thePick];
		guyAudio.Play();
		
		isBreathing = false;
	}
	
	public bool IsPlayingGuySfx ()
	{
		// Idle breath and calm clips do not count as the guy speaking.
		return DisableSound ? false : guyAudio.isPlaying && !isBreathing;
	}
	
	public bool IsPlayingMermaidSfx ()
	{
		if (DisableSound)
			return false;
			
		return mermaidAudio.isPlaying;
	}
	
	public bool IsRockingOut ()
	{
		return isRockingOut;
	}
	
	/// <summary>
	/// Cuts the rock-out clip short and lifts the block on guy and paddle sounds at once, instead
	/// of waiting for MyUpdate.
	/// </summary>
	public void InterruptRockOut ()
	{
		if(isRockingOut)
		{
			guyAudio.Stop();
			isRockingOut = false;
		}
	}
	
	public void PlaySfxAttackHitPiranha ()
	{
		PlaySfxAttackHitPuffer();
	}
	
	public void PlaySfxAttackHitPuffer ()
	{
		PlaySfxForever(sfxDataForever.GetSfxAttackHitPuffer(), sfxDataForever.GetSfxAttackHitPufferSize());
	}
	
	public void PlaySfxAttackHitSeagull ()
	{
		// Picks the seagull library with a chance proportional to its share of both hit libraries:
		// with 4 puffer and 2 seagull clips, a draw of 0–6 at or below 2 chooses seagull about one
		// time in three.
		if (Random.value * (sfxDataForever.GetSfxAttackHitPufferSize() + sfxDataForever.GetSfxAttackHitSeagullSize() ) <= sfxDataForever.GetSfxAttackHitSeagullSize())
		{
			PlaySfxForever(sfxDataForever.GetSfxAttackHitSeagull(), sfxDataForever.GetSfxAttackHitSeagullSize());
		}
		else
		{
			PlaySfxAttackHitPuffer();
		}
	}
	
	public void PlaySfxCarolinaHit ()
	{
		PlayMermaidSfxForever(sfxDataForever.GetSfxCarolinaHit(), sfxDataForever.GetSfxCarolinaHitSize());
	}
	
	public void PlaySfxCarolinaKiss ()
	{
		PlayMermaidSfxForever(sfxDataForever.GetSfxCarolinaKiss(), sfxDataForever.GetSfxCarolinaKissSize());
	}
	
	public void PlaySfxCarolinaLeave ()
	{		
		PlayMermaidSfxForever(sfxDataForever.GetSfxCarolinaLeave(), sfxDataForever.GetSfxCarolinaLeaveSize());
	}
	
	public void PlaySfxCarolinaOffer ()
	{		
		PlayMermaidSfxForever(sfxDataForever.GetSfxCarolinaOffer(), sfxDataForever.GetSfxCarolinaOfferSize());
	}
	
	public void PlaySfxChime ()
	{
		PlaySfxForever(sfxDataForever.GetSfxChime(), sfxDataForever.GetSfxChimeSize() - 1); // Excluding the last one, which is for pausing
	}
	
	public void PlaySfxDoot ()
	{
		PlaySfxForever(sfxDataForever.GetSfxChime(), sfxDataForever.GetSfxChimeSize() - 1); // Excluding the last one, which is for pausing
	}
	
	public void PlaySfxGuyCelebrate ()
	{		
		PlayGuySfxForever(sfxDataForever.GetSfxGuyCelebrate(), sfxDataForever.GetSfxGuyCelebrateSize());
	}
	
	public void PlaySfxGuyDeath ()
	{
		// Plays as a master one-shot, so rock-out does not block it; effort is then zeroed, so
		// neither heavy breathing nor the calm follow-up plays.
		PlaySfxForever(sfxDataForever.GetSfxGuyDeath(), sfxDataForever.GetSfxGuyDeathSize());
		guyEffortScale = 0;
		guyEffortScale = 0;
	}
	
	public void PlaySfxGuyDisgust ()
	{	
		PlayGuySfxForever(sfxDataForever.GetSfxGuyDisgust(), sfxDataForever.GetSfxGuyDisgustSize());
	}
	
	public void PlaySfxGuyEffort ()
	{
		// The clip is chosen from the effort level before this call's increment is added.
		PlayGuySfxScaled(sfxDataForever.GetSfxGuyEffort(), sfxDataForever.GetSfxGuyEffortSize());
		IncrementGuyEffortLevel(effortIncrement);
	}
	
	public void PlaySfxGuyHurt ()
	{
		PlayGuySfxForever(sfxDataForever.GetSfxGuyHurt(), sfxDataForever.GetSfxGuyHurtSize());
	}
	
	public void PlaySfxGuyIdleBreath ()
	{		
		PlayGuySfxScaledBreath(sfxDataForever.GetSfxGuyIdleBreath(), sfxDataForever.GetSfxGuyIdleBreathSize());
		// Set after the play, because the play clears the flag; it is set even if the play was
		// refused.
		isBreathing = true;
	}
	
	public void PlaySfxGuyIdleCalm ()
	{
		PlayGuySfxForever(sfxDataForever.GetSfxGuyIdleCalm(), sfxDataForever.GetSfxGuyIdleCalmSize());
		isBreathing = true;
	}
	
	public void PlaySfxGuyRockOut ()
	{
		PlayGuySfxForever(sfxDataForever.GetSfxGuyRockOut(), sfxDataForever.GetSfxGuyRockOutSize());
		// Raised after the play so the rock-out clip itself is not refused; guy and paddle sounds
		// then stay blocked until the clip ends or InterruptRockOut runs.
		isRockingOut = true;
	}
	
	public void PlaySfxGuySnore (float volume)
	{
		PlayGuySnoreSfxForever(sfxDataForever.GetSfxGuySnore(), sfxDataForever.GetSfxGuySnoreSize(), volume);
	}
	
	public void PlaySfxGuySwipe ()
	{		
		PlayGuySfxScaled(sfxDataForever.GetSfxGuySwipe(), sfxDataForever.GetSfxGuySwipeSize());
		IncrementGuyEffortLevel(swipeEffortIncrement);
	}
	
	public void PlaySfxGuyWakeup ()
	{		
		PlayGuySfxForever(sfxDataForever.GetSfxGuyWakeup(), sfxDataForever.GetSfxGuyWakeupSize());
	}
	
	public void PlaySfxGuyZap ()
	{
		PlayGuySfxForever(sfxDataForever.GetSfxGuyZap(), sfxDataForever.GetSfxGuyZapSize());
	}
	
	public void PlaySfxHeartbeat ()
	{
		PlaySfxForever(sfxDataForever.GetSfxHeartbeat(), sfxDataForever.GetSfxHeartbeatSize());
	}
	
	public void PlaySfxPufferDeflate ()
	{
	}
	
	public void PlaySfxPufferInflate ()
	{
		PlaySfxForever(sfxDataForever.GetSfxPufferInflate(), sfxDataForever.GetSfxPufferInflateSize());
	}
	
	public void PlaySfxSeagullPoopMiss ()
	{
		PlaySfxForever(sfxDataForever.GetSfxSeagullPoopMiss(), sfxDataForever.GetSfxSeagullPoopMissSize());
	}
	
	public void PlaySfxSharkChomp ()
	{
		PlaySfxForever(sfxDataForever.GetSfxSharkChomp(), sfxDataForever.GetSfxSharkChompSize());
		// Zeroing effort here stops heavy breathing from following the chomp.
		guyEffortScale = 0;
	}
	
	public void PlaySfxSpeedPaddle ()
	{
		PlaySfxForever(sfxDataForever.GetSfxSpeedPaddle(), sfxDataForever.GetSfxSpeedPaddleSize());
	}
	
	public void PlayCelebrationMusic ()
	{		
		PlaySfxForever(sfxDataForever.GetSfxCelebrationMusic(), sfxDataForever.GetSfxCelebrationMusicSize());
	}
	
	public void PlayAttackHitNoGuy ()
	{		
		PlaySfxForever(sfxDataForever.GetAttackHit());
	}
	
	public void PlayAttackHitGuyIndependent ()
	{
		PlaySfxForever(sfxDataForever.GetAttackHit());
		
		// The swipe plays as a master one-shot, without the guy channel or an effort increase, so
		// it can overlap the guy's current voice.
		PlaySfxForever(sfxDataForever.GetSfxGuySwipe(), sfxDataForever.GetSfxGuySwipeSize());
	}
	
	public void PlayAttackHit ()
	{		
		PlaySfxForever(sfxDataForever.GetAttackHit());
		
		// Unlike the independent variant, this swipe uses the guy channel and raises effort by the
		// swipe increment.
		PlaySfxGuySwipe();
	}
	
	public void PlayAttackHitChest ()
	{
		PlaySfxForever(sfxDataForever.GetAttackHitChest());
		
		PlaySfxGuySwipe();
	}
	
	public void PlayAttackHitJellyfish ()
	{
		PlaySfxForever(sfxDataForever.GetAttackHitJellyfish());
		PlaySfxGuyEffort();
	}
	
	public void PlayAttackHitMine ()
	{		
		PlaySfxForever(sfxDataForever.GetAttackHitMine());
	}
	
	public void PlayAttackHitPiranha ()
	{		
		PlaySfxForever(sfxDataForever.GetAttackHitPiranha());
		
		PlaySfxGuySwipe();
	}
	
	public void PlayAttackSwing ()
	{
		PlaySfxForever(sfxDataForever.GetAttackSwing());
	}
	
	public void PlayChestCracking ()
	{		
		PlaySfxForever(sfxDataForever.GetChestCracking());
	}
	
	public void PlayCoinCollect ()
	{		
		PlaySfxForever(sfxDataForever.GetCoinCollect());
	}
	
	public void PlayGameoverEvilLaugh ()
	{
		PlaySfxForever(sfxDataForever.GetGameoverEvilLaugh());
	}
	
	public void PlayGameoverTallyDays ()
	{
		PlaySfxForever(sfxDataForever.GetGameoverTallyDays());
	}
	
	public void PlayJellyfishDeath ()
	{
		PlaySfxForever(sfxDataForever.GetJellyfishDeath());
	}
	
	public void PlayJumpHit ()
	{		
		PlaySfxForever(sfxDataForever.GetJumpHit());
		PlaySfxGuyEffort();
	}
	
	public void PlayLaserCharge ()
	{		
		PlaySfxForever(sfxDataForever.GetLaserCharge());
	}
	
	public void PlayLaserCooldown ()
	{		
		PlaySfxForever(sfxDataForever.GetLaserCooldown());
	}
	
	public void PlayLaserFire ()
	{		
		PlaySfxForever(sfxDataForever.GetLaserFire());
	}
	
	public void PlayMineExplode ()
	{		
		PlaySfxForever(sfxDataForever.GetMineExplode());
	}
	
	public void PlayPiranhaBite ()
	{		
		PlaySfxForever(sfxDataForever.GetPiranhaBite());
	}
	
	public void PlayPiranhaChomp ()
	{
		PlaySfxForever(sfxDataForever.GetPiranhaChomp());
	}
	
	public void PlayPiranhaEnterWater ()
	{
		PlaySfxForever(sfxDataForever.GetPiranhaEnterWater());
	}
	
	public void PlayPiranhaLaunch ()
	{
		PlaySfxForever(sfxDataForever.GetPiranhaLaunch());
	}
	
	public void PlayPiranhaLeaveWater ()
	{		
		PlaySfxForever(sfxDataForever.GetPiranhaLeaveWater());
	}
	
	public void PlayPiranhaLeadup ()
	{
		PlaySfxForever(sfxDataForever.GetPiranhaLeadup());
	}
	
	public void PlaySeagullPoop ()
	{
		PlaySfxForever(sfxDataForever.GetSeagullPoop());
	}
	
	public void PlaySeagullPoopDiscard ()
	{		
		PlaySfxForever(sfxDataForever.GetSeagullPoopDiscard());
	}
	
	public void PlaySeagullPoopHit ()
	{
		PlaySfxForever(sfxDataForever.GetSeagullPoopHit());
	}
	
	public void PlaySeagullPoopWipe ()
	{		
		PlaySfxForever(sfxDataForever.GetSeagullPoopWipe());
	}
	
	public void PlaySharkNomNomNom ()
	{
		PlaySfxForever(sfxDataForever.GetSharkNomNomNom());
	}
	
	public void PlayWaterAmbient (float volume, float pitch)
	{		
		PlayAmbientSfx(sfxDataForever.GetWaterAmbient(), volume, pitch);
	}
	
	public void PlayWaterBoatLand (float fallSpeed)
	{
		// Landings at speed 100 or below are silent, and faster ones play at speed/1000 capped at
		// 1, so 250 plays at 0.25 and 2000 at full volume.
		if(fallSpeed > 100) // 0.001 * 100 = 0.1, 0.001 * 1000 = 1
		{
			PlaySfxForever(sfxDataForever.GetWaterBoatLand(), Mathf.Min( 1f, fallSpeed * 0.001f) );
		}
	}
	
	public void PlayWaterPaddle ()
	{
		// Draws from the water push clips but plays them on the paddle channel.
		PlayPaddleSfxForever(sfxDataForever.GetWaterPush());
	}
	
	public void PlayWaterPush ()
	{
		PlaySfxForever(sfxDataForever.GetWaterPush());
	}
	
	public void PlayWaterSlosh ()
	{
		PlaySfxForever(sfxDataForever.GetWaterSlosh());
	}
	
	public void PlayWaterSlosh (float fallSpeed)
	{
		// Same speed threshold and volume rule as the boat landing.
		if(fallSpeed > 100) // 0.001 * 100 = 0.1, 0.001 * 1000 = 1
		{
			PlaySfxForever(sfxDataForever.GetWaterSlosh(), Mathf.Min( 1f, fallSpeed * 0.001f) );
		}
	}
	
	public void PlayWaterWave ()
	{		
		PlaySfxForever(sfxDataForever.GetWaterWave());
	}
	
	
	// Diegesis looping
	
	public void PlayChestSinking ()
	{
		// Starts a random sinking clip only when the flood channel is idle, so repeated calls do
		// not restart it; this method does not check readiness or the get-heart flag.
		if (DisableSound)
			return;
			
		if (!floodAudio.isPlaying)
		{
			floodAudio.clip = sfxDataForever.GetChestSinking()[Random.Range(0, sfxDataForever.GetChestSinking().Length)];
			floodAudio.Play();
		}
	}
	
	/// <summary>
	/// Keeps one looping clip on the dedicated loop channel. The clip is chosen only when the
	/// channel is idle, while volume and pitch are updated on every call so callers can ramp them
	/// frame by frame.
	/// </summary>
	public void PlayLaserLoop (float volume, float pitch)
	{
		if (DisableSound || isGettingHeart)
			return;
			
		// Loop the charging sound
		if (!superLoopAudio.isPlaying)
		{
			superLoopAudio.loop = true;
			superLoopAudio.clip = sfxDataForever.GetLaserLoop()[Random.Range(0, sfxDataForever.GetLaserLoop().Length)];
			superLoopAudio.Play();
		}
		
		superLoopAudio.volume = Mathf.Min(volume, 1f) * maxVol;
		superLoopAudio.pitch = pitch;
	}
	
	public void StopLaserLoop ()
	{
		if (DisableSound)
			return;
		
		superLoopAudio.Stop();
	}
	
	/// <summary>
	/// Meant for repeated calls: the clip is assigned and started only when needed, so the loop is
	/// never restarted mid-play. Vol is compared with the master channel's volume, which the
	/// rebalance sets to maxVol minus the clamped vol.
	/// </summary>
	public void PlaySfxFlyingHeartLoop (float vol)
	{
		// Sfx disabled? Sfx not ready?
		if (DisableSound || !sfxDataForever.IsSfxReady())
			return;
				
		// Change its sfx clip to the heart loop
		if(heartAudio.clip != sfxDataForever.GetSfxFlyingHeartLoop())
		{
			heartAudio.clip = sfxDataForever.GetSfxFlyingHeartLoop();
		}
		
		// Are we not already playing the heart loop? Play it!
		if (!heartAudio.isPlaying) // Make sure it doesn't reset if we are still playing
		{
			heartAudio.Play();
		}
		
		if(vol != masterAudio.volume)
		{
			SetFlyingHeartVolumes(vol);
		}
	}
	
	public void PlaySfxGetHeart ()
	{
		if (DisableSound)
			return;
		
		StartCoroutine(PlaySfxGetHeartHelper());
	}
	
	/// <summary>
	/// Stops and silences every channel, plays the get-heart clip alone at maxVol, and waits for it
	/// to end or for one second, whichever comes first; isGettingHeart refuses new plays meanwhile.
	/// ResetVolumes then restores the other channels, and heartAudio stays at maxVol.
	/// </summary>
	public IEnumerator PlaySfxGetHeartHelper ()
	{
		isGettingHeart = true;
		StopAllSfx();
		MuteAllSfx();
		heartAudio.volume 	= maxVol;
		heartAudio.clip 	= sfxDataForever.GetSfxGetHeart();
		heartAudio.Play();
		
		float getHeartPlayTime = Time.time;
		
		// Time.time follows the time scale, so with time paused only the end of the clip ends the
		// wait.
		while (heartAudio.isPlaying && Time.time < getHeartPlayTime + 1)
			yield return null;
		
		ResetVolumes();
		isGettingHeart = false;
	}
	
	/// <summary>
	/// Caps effort at 100 but sets no lower bound; the increments used in this class are 12 and 5,
	/// so 95 + 12 becomes 100.
	/// </summary>
	public void IncrementGuyEffortLevel (float increment)
	{
		guyEffortScale += increment;
		
		// Constrain!
		if (guyEffortScale > 100)
			guyEffortScale = 100;
	}
	
	/// <summary>
	/// Pauses only the heart, guy, mermaid and flood channels that are sounding, and flags them for
	/// ResumeAmbience. Effort is zeroed so heavy breathing does not start up after unpausing.
	/// </summary>
	public void PauseGameSfx ()
	{
		if (DisableSound)
			return;
		
		// Pause loops! Also reset their godlike selves to zero the next time we play.
		
		guyEffortScale = 0;
		
		if(heartAudio.isPlaying)
		{
			heartAudio.Pause();
			heartWasPlaying = true;
		}
		
		if(guyAudio.isPlaying)
		{
			guyAudio.Pause();
			guyWasPlaying = true;
		}
		
		if(mermaidAudio.isPlaying)
		{
			mermaidAudio.Pause();
			mermaidWasPlaying = true;
		}
		
		if(floodAudio.isPlaying)
		{
			floodAudio.Pause();
			floodWasPlaying = true;
		}
	}
	
	/// <summary>
	/// Stops six channels; the loop and paddle channels are not touched.
	/// </summary>
	public void StopAllSfx ()
	{
		masterAudio.Stop();
		heartAudio.Stop();
		guyAudio.Stop();
		mermaidAudio.Stop();
		ambientAudio.Stop();
		floodAudio.Stop();
	}
	
	/// <summary>
	/// Sets all eight channels to zero. ResetVolumes skips heartAudio, so the heart needs its own
	/// volume set afterwards, as the get-heart coroutine does.
	/// </summary>
	public void MuteAllSfx ()
	{
		masterAudio.volume = 0;
		heartAudio.volume = 0;
		guyAudio.volume = 0;
		mermaidAudio.volume = 0;
		ambientAudio.volume = 0;
		floodAudio.volume = 0;
		superLoopAudio.volume = 0;
		paddleAudio.volume = 0;
	}
	
	/// <summary>
	/// Restarts each channel that PauseGameSfx flagged, and clears the flag so a later resume does
	/// not replay it.
	/// </summary>
	public void ResumeAmbience ()
	{
		// Resume queed up sfx
		
		if(heartWasPlaying)
		{
			heartAudio.Play();
			heartWasPlaying = false;
		}
		
		if(guyWasPlaying)
		{
			guyAudio.Play();
			guyWasPlaying = false;
		}
		
		if(mermaidWasPlaying)
		{
			mermaidAudio.Play();
			mermaidWasPlaying = false;
		}
		
		if(floodWasPlaying)
		{
			floodAudio.Play();
			floodWasPlaying = false;
		}
	}
	
	public void MyUpdate ()
	{
		if(DisableSound)
			return;
						
		if(isRockingOut)
		{
			// Rock-out ends as soon as guyAudio goes quiet, whether the clip finished or something
			// stopped it.
			isRockingOut = guyAudio.isPlaying;
		}
		
		if(guyEffortScale > 0) // Decrement effort when inactive
		{
			// Clamped at 0, so the else branch runs on the next frame and clears the
			// heavy-breathing memory.
			guyEffortScale = Mathf.Max(guyEffortScale - Time.smoothDeltaTime * effortDecrementMultiple, 0);
		}
		else
		{
			wasBreathingHeavy = false;
		}
		
		
		// Idle sounds fill silence only, and a channel paused by PauseGameSfx still counts as
		// busy. Heavy breathing repeats each time a clip ends while effort stays at or above 40,
		// and the first silence after effort drops plays one calm clip.
		if(!guyAudio.isPlaying && !guyWasPlaying)
		{
			// Idle Calm/Heavy
			if(guyEffortScale >= guyBreathPoint)
			{
				wasBreathingHeavy = true;
				PlaySfxGuyIdleBreath();
			}
			else if(wasBreathingHeavy)
			{
				wasBreathingHeavy = false;
				PlaySfxGuyIdleCalm();
			}
		}
		
		if(fadePaddleAudio)
		{
			if(paddleAudio.isPlaying)
			{
				paddleAudio.volume -= Time.smoothDeltaTime;
				
				if(paddleAudio.volume <= 0)
				{
					paddleAudio.Stop();
				}
			}
		}
	}
	
	public bool IsSfxReady ()
	{
		return sfxDataForever.IsSfxReady();
	}
}
