/*
 * A singleton that outlives scene loads. Awake builds the looping AudioSource at the saved volume,
 * the AwakeMusic coroutine loads both clips, and MyUpdate, called each frame from outside, starts
 * the menu track and eases the volume. SetVolume and ResetVolume only move the target it eases
 * toward, while SetMaxVolume also jumps the volume there at once.
 */
using UnityEngine;
using System.Collections;

// The music player: the menu/pause track and the gameplay track, at the player's music volume (PlayerPrefs
// "MusicVolume"), ducked while the flying heart sings and faded back.
public class Music : MonoBehaviour
{
	private static Music _instance = null;
	public static Music instance
	{
		get
		{
			if (_instance == null)
			{
				// The new component's Awake already fills _instance, so this assignment stores the
				// same object.
				_instance = new GameObject("Music").AddComponent<Music>();
			}
			return _instance;
		}
	}

	public float fadeSpeed = 2.0f;

	private AudioSource musicAudio;
	private AudioClip introMusic;
	private AudioClip gameplayMusic;
	private bool musicIsReady = false;
	private float maxVolume = 1.0f;
	private float targetVolume = 1.0f;

	public void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		DontDestroyOnLoad(this);

		musicAudio = gameObject.AddComponent<AudioSource>();
		musicAudio.loop = true;
		maxVolume = PlayerPrefs.HasKey("MusicVolume") ? PlayerPrefs.GetFloat("MusicVolume") : 1.0f;
		targetVolume = maxVolume;
		musicAudio.volume = maxVolume;
	}

	public IEnumerator AwakeMusic()
	{
		introMusic = (AudioClip)Resources.Load("Audio/music_intro", typeof(AudioClip));
		// Each yield puts the next load on a later frame, and musicIsReady turns true only after
		// both clips are loaded.
		yield return null;
		gameplayMusic = (AudioClip)Resources.Load("Audio/music_gameplay", typeof(AudioClip));
		yield return null;
		musicIsReady = true;
	}

	public bool IsMusicReady()
	{
		return musicIsReady;
	}

	public void PlayIntro()
	{
		PlayTrack(introMusic);
	}

	public void PlayGameplayMusic()
	{
		PlayTrack(gameplayMusic);
	}

	private void PlayTrack(AudioClip clip)
	{
		// Skips a clip that is not loaded yet, and doesn't restart the clip that is already
		// playing, so repeated calls leave the track running.
		if (clip == null || (musicAudio.clip == clip && musicAudio.isPlaying))
		{
			return;
		}
		musicAudio.clip = clip;
		musicAudio.Play();
	}

	public void SetMaxVolume(float volume)
	{
		maxVolume = volume;
		targetVolume = volume;
		musicAudio.volume = volume;
	}

	public void SetVolume(float volume)
	{
		// Capped at maxVolume, so a duck can lower the music but never raise it above the player's
		// setting.
		targetVolume = Mathf.Min(volume, maxVolume);
	}

	public void ResetVolume()
	{
		targetVolume = maxVolume;
	}

	// Starts the menu track once the music is loaded and fades toward the target volume.
	public void MyUpdate()
	{
		if (musicIsReady && musicAudio.clip == null)
		{
			PlayIntro();
		}
		float step = fadeSpeed * Time.deltaTime;
		// Moves at most fadeSpeed per second: at 2 with a deltaTime of 0.02 the step is 0.04, so a
		// volume of 1.0 heading for 0.3 becomes 0.96, and once it is within 0.04 it snaps to the
		// target.
		musicAudio.volume = Mathf.Abs(musicAudio.volume - targetVolume) <= step ? targetVolume : musicAudio.volume + Mathf.Sign(targetVolume - musicAudio.volume) * step;
	}
}
