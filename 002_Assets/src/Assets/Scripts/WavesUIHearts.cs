/*
 * Heart display that scales each heart by the Guy's current health and fades all hearts as one
 * group. Each heart sprite's parent carries a TweenScale whose endpoints are rewritten every
 * active frame.
 */
using UnityEngine;

public class WavesUIHearts : WavesUIBase
{
	#region Private Vars
	private TweenScale[] tweenScales = null;
	private Guy _guy;

	private Vector3 heartLargeFrom = new Vector3(1f, 1f, 1f);
	private Vector3 heartLargeTo = new Vector3(0.8f, 0.8f, 1f);
	private Vector3 heartSmallFrom = new Vector3(0.7f, 0.7f, 1f);
	private Vector3 heartSmallTo = new Vector3(0.6f, 0.6f, 1f);
	#endregion Private Vars

	public override void Awake()
	{
		// Guy is looked up before base.Awake; HeartStart and HeartLoop read its health.
		_guy = GameObject.Find("Guy").GetComponent<Guy>();
		base.Awake();
	}

	public override void Start()
	{
		// Passing true includes inactive children, so hearts beyond current health are still
		// gathered.
		sprites = GetComponentsInChildren<UISprite>(true);
			
		if(sprites.Length > 0)
		{
			tweenScales = new TweenScale[sprites.Length];
			initialAlpha = sprites[0].color.a;
			
			for(int i = 0; i < sprites.Length; i++)
			{
				Transform heart = sprites[i].transform.parent;
				// The initial scale is set directly so the first frame matches health before any
				// tween has run.
				HeartStart(heart, i);
				tweenScales[i] = heart.GetComponent<TweenScale>();
			}
		}

		Reset();
	}

	public override void Reset()
	{
		Enable(false);

		if(sprites != null)
		{
			foreach(UISprite sprite in sprites)
			{
				if(sprite != null)
				{
					Color c = sprite.color;
					c.a = 0;
					
					sprite.color = c;
				}
			}
		}

		Show(false);

		base.Reset();
	}

	public override void Update()
	{
		if(isActive)
		{
			localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;

			Fade();
		}
	}
	
	protected override void Fade()
	{
		if(sprites != null)
		{
			int i = isVisible ? 0 : sprites.Length - 1;
			
			for( ; i < sprites.Length && i >= 0; i += fadeFactor)
			{
				// Endpoints are refreshed before each fade step, so a change in health reshapes
				// the hearts while they fade.
				HeartLoop(i);
				FadeHelper(i, fadeSpeed);
			}
		}
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color c = sprites[index].color;
		
		if((isVisible && enableUI && c.a < 1) || (!isVisible && c.a > 0))
		{
			c.a = Mathf.Clamp(c.a + this.fadeFactor * localDeltaTime * localFadeSpeed, 0, initialAlpha);
			sprites[index].color = c;
		}
	}

	public override void Enable(bool val)
	{
		enableUI = val;
	}

	#region Loop Methods
	private void HeartStart(Transform target, int index)
	{
		if(index > _guy.GetCurrentHealth() - 1)
		{
			target.localScale = Vector3.zero;
		}
		else if(index < _guy.GetCurrentHealth() - 1)
		{
			target.localScale = heartSmallFrom;
		}
		else
		{
			target.localScale = heartLargeFrom;
		}
	}

	private void HeartLoop(int index)
	{
		// With health 3 and five hearts, hearts 0 and 1 pulse small between 0.7 and 0.6, heart 2
		// pulses large between 1 and 0.8, and hearts 3 and 4 tween at zero scale.
		if(index > _guy.GetCurrentHealth() - 1)
		{
			tweenScales[index].from = Vector3.zero;
			tweenScales[index].to = Vector3.zero;
		}
		else if(index < _guy.GetCurrentHealth() - 1)
		{
			tweenScales[index].from = heartSmallFrom;
			tweenScales[index].to = heartSmallTo;
		}
		else
		{
			tweenScales[index].from = heartLargeFrom;
			tweenScales[index].to = heartLargeTo;
		}
	}
	#endregion Loop Methods
}
