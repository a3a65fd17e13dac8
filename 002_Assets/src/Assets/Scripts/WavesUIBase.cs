/*
 * Shared base for fading NGUI widgets. Show and Hide set the fade direction, and subclasses move
 * sprite alpha each frame using real time, clamped between 0 and the alpha read from the first
 * sprite.
 */
using UnityEngine;

public abstract class WavesUIBase : MonoBehaviour
{
	[SerializeField] protected bool debug = false;

	protected GameDataVO gameData = null;
	protected float localDeltaTime = 0;
	protected float targetFade = 0;
	protected float fadeSpeed = 2.0f;
	protected float initialAlpha = 0;
	/// <summary>
	/// Either +1 or -1. Subclasses also use it as their loop step, walking sprites forward when
	/// shown and backward when hidden.
	/// </summary>
	protected int fadeFactor = 1;
	protected bool isActive = false;
	protected bool isVisible = false;
	protected bool inFadeLoop = false;
	protected bool enableUI = true;
	protected float lastRealTime = 0;

	protected UISprite[] sprites;

	//
	//	Public Methods
	//
	public bool IsVisible { get { return isVisible; } set { isVisible = value; } }
	public bool IsActive { get { return isActive; } set { isActive = value; } }

	public virtual void Awake()
	{
		gameData = SaveLoadManager.instance.gameData;
	}

	public abstract void Start();
	public abstract void Update();
	public abstract void Enable(bool val);

	/// <summary>
	/// Marks the widget as active, so subclass Update methods start advancing the fade.
	/// </summary>
	public virtual void Reset()
	{
		isActive = true;
	}

	public virtual void Show(bool val)
	{
		// Enable runs before the direction changes, so a hidden widget also stops accepting input.
		Enable(val);

		isVisible = val;

		localDeltaTime = 0f;

		if(val)
		{
			fadeFactor = 1;
			targetFade = initialAlpha;
		}
		else
		{
			fadeFactor = -1;
			targetFade = 0;
		}
	}

	public virtual void Show()
	{
		Show(true);
	}

	public virtual void Hide()
	{
		Show(false);
	}

	//
	//	Private Methods
	//
	protected abstract void Fade();
	protected abstract void FadeHelper(int index, float localFadeSpeed);
}
