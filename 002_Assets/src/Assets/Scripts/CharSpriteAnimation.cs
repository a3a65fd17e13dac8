/*
 * Play picks a window of frames (firstFrame to lastFrame) and a start frame. Update adds game time
 * to frameTime and steps one frame per 1/fps seconds inside that window, and SetFrame records each
 * step and calls frameDelegate. Leaving the window either wraps to its opposite end or, without
 * looping, stops play and calls animCompleteDelegate while the sprite stays shown on the last
 * frame.
 */
using UnityEngine;

// Flip-book sprite animation: plays its frames at fps on game time, forward or reverse, looping or stopping on the
// last frame; reports each frame reached and the end of the animation to its delegates.
public class CharSpriteAnimation : MonoBehaviour
{
	public delegate void AnimCompleteDelegate(CharSpriteAnimation anim);
	public delegate void FrameReachedDelegate(CharSpriteAnimation anim, int frame);

	public int frames = 1;
	public int fps = 24;
	public bool loop = false;
	public bool hasAlpha = true;
	public float width = 128.0f;
	public float height = 128.0f;
	public Vector2 offset = Vector2.zero;
	public Color color = Color.white;
	public int depth = 0;
	public bool playReverse = false;

	public AnimCompleteDelegate animCompleteDelegate;
	public FrameReachedDelegate frameDelegate;

	private Material material;
	private bool _isPlaying = false;
	private bool _showSprite = false;
	private bool loopPlay = false;
	private int currentFrame = 0;
	private int firstFrame = 0;
	private int lastFrame = 0;
	private float frameTime = 0.0f;

	public bool isPlaying { get { return _isPlaying; } }
	public bool showSprite { get { return _showSprite; } }
	public float duration { get { return frames / (float)fps; } }
	/// <summary>
	/// Frame 5 of 11 frames gives 0.5; a single-frame animation always gives 0.
	/// </summary>
	public float normalizedTime { get { return frames > 1 ? currentFrame / (float)(frames - 1) : 0.0f; } }

	public string materialShader
	{
		set
		{
			// The render queue carries over to the new material, defaulting to 3030 before any
			// material exists.
			int queue = material != null ? material.renderQueue : 3030;
			material = new Material(Shader.Find(value));
			material.renderQueue = queue;
		}
	}

	public int materialRenderQueue
	{
		set
		{
			if (material == null)
			{
				material = new Material((Shader)null);
			}
			material.renderQueue = value;
		}
	}

	// Shown, on an active object and inside the main camera's view.
	public bool isVisible
	{
		get
		{
			Camera cam = Camera.main;
			if (!_showSprite || cam == null || !gameObject.activeInHierarchy)
			{
				return false;
			}
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0.0f);
			Vector3 half = new Vector3(Mathf.Abs(width * scale.x) * 0.5f, Mathf.Abs(height * scale.y) * 0.5f, 0.0f);
			Vector3 a = cam.WorldToScreenPoint(center - half);
			Vector3 b = cam.WorldToScreenPoint(center + half);
			// When the lower-left corner lies behind the camera (z at or below zero), the sprite
			// counts as not visible.
			if (a.z <= 0.0f)
			{
				return false;
			}
			return Mathf.Max(a.x, b.x) >= 0.0f && Mathf.Min(a.x, b.x) <= cam.pixelWidth && Mathf.Max(a.y, b.y) >= 0.0f && Mathf.Min(a.y, b.y) <= cam.pixelHeight;
		}
	}

	public void Play()
	{
		Play(playReverse ? frames - 1 : 0);
	}

	public void Play(int startFrame)
	{
		Play(startFrame, -1, loop);
	}

	public void Play(int startFrame, bool loopAnim)
	{
		Play(startFrame, -1, loopAnim);
	}

	// Plays numFrames frames from startFrame (-1: to the end in the direction of play).
	public void Play(int startFrame, int numFrames, bool loopAnim)
	{
		startFrame = Mathf.Clamp(startFrame, 0, frames - 1);
		firstFrame = 0;
		lastFrame = frames - 1;
		if (numFrames > 0)
		{
			// With 10 frames, start 8 and 3 frames forward, the window is 8 to 9, cut at the last
			// frame; in reverse from start 1 it is 0 to 1.
			firstFrame = playReverse ? Mathf.Max(0, startFrame - numFrames + 1) : startFrame;
			lastFrame = playReverse ? startFrame : Mathf.Min(frames - 1, startFrame + numFrames - 1);
		}
		loopPlay = loopAnim;
		_isPlaying = true;
		_showSprite = true;
		// The first step comes a full 1/fps after the call, while SetFrame reports the start frame
		// at once.
		frameTime = 0.0f;
		SetFrame(startFrame);
	}

	public void Stop()
	{
		Stop(false, 0);
	}

	// Stops; keepVisible leaves the sprite shown on frame (-1: the current frame).
	public void Stop(bool keepVisible, int frame)
	{
		_isPlaying = false;
		_showSprite = keepVisible;
		if (frame >= 0)
		{
			currentFrame = Mathf.Clamp(frame, 0, frames - 1);
		}
	}

	/// <summary>
	/// Both this method and CheckPlaying act on the animation passed in, not on this one.
	/// </summary>
	public void StopAll(CharSpriteAnimation anim)
	{
		anim.Stop(false, 0);
	}

	public bool CheckPlaying(CharSpriteAnimation anim)
	{
		return anim.isPlaying;
	}

	public void Update()
	{
		// Zero or negative fps leaves the animation frozen on its current frame.
		if (!_isPlaying || fps <= 0)
		{
			return;
		}
		frameTime += Time.deltaTime;
		float step = 1.0f / fps;
		// Several steps can run in one long frame; checking _isPlaying ends the loop if a frame
		// delegate calls Stop.
		while (_isPlaying && frameTime >= step)
		{
			frameTime -= step;
			int next = currentFrame + (playReverse ? -1 : 1);
			if (next > lastFrame || next < firstFrame)
			{
				if (!loopPlay)
				{
					_isPlaying = false;
					if (animCompleteDelegate != null)
					{
						animCompleteDelegate(this);
					}
					return;
				}
				// Looping forward over frames 0 to 3, frame 3 goes back to 0.
				next = playReverse ? lastFrame : firstFrame;
			}
			SetFrame(next);
		}
	}

	private void SetFrame(int frame)
	{
		currentFrame = frame;
		if (frameDelegate != null)
		{
			frameDelegate(this, frame);
		}
	}
}
