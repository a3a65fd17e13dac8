using UnityEngine;

/// <summary>
/// Fades one UILabel between zero and its authored alpha, timed with real time.
/// </summary>
public class WavesUILabel : WavesUIBase
{
	// Members.
	protected UILabel label;


	// Constructors.
	public WavesUILabel()
	{
	}


	// Functions.
	///<summary>
	///Preserve CPU only.
	///</summary>
	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		label = GetComponent<UILabel> ();
		// Alpha must be read before Reset zeroes it. It is the ceiling for every fade-in.
		initialAlpha = label.color.a;

		Reset ();
	}

	public override void Reset()
	{
		Enable (false);

		if (label != null) {
			Color color = label.color;
			color.a = 0.0f;
			label.color = color;
		}

		Show (false);

		base.Reset();
	}

	///<summary>
	///Restricted to (De)activated only.
	///</summary>
	public override void Update ()
	{
		if (isActive == false) {
			return;
		}

		// realtimeSinceStartup keeps the fade running while Time.timeScale is zero.
		localDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		Fade ();
	}

	#region Fader.
	protected override void Fade()
	{
		if(label == null) {
			return;
		}

		FadeHelper (0, fadeSpeed);
	}

	protected override void FadeHelper(int index, float localFadeSpeed)
	{
		Color color = label.color;

		// Fades in only while enabled, but fades out regardless. The sign of fadeFactor sets the
		// direction.
		if (((isVisible == true) && (enableUI == true) && (color.a < 1.0f)) || ((isVisible == false) && (color.a > 0.0f))) {
			color.a = Mathf.Clamp (color.a + fadeFactor * localDeltaTime * localFadeSpeed, 0.0f, initialAlpha);
			
			label.color = color;
		}
	}
	#endregion

	public override void Enable(bool val)
	{
		enableUI = val;
	}

	///<summary>
	///Set label text. Pass in forceUpper false to allow lower case.
	///</summary>
	public void SetLabelText(string value)
	{
		SetLabelText (value, true);
	}

	public void SetLabelText(string value, bool forceUpper)
	{
		if (label != null) {
			label.text = (forceUpper == true) ? value.ToUpper() : value;
		}
	}

	public void SetLabelText(int value)
	{
		if (label != null) {
			// "n0" adds group separators and no decimals, following the current culture; for
			// example, 12345 becomes "12,345".
			label.text = value.ToString("n0");
		}
	}

	///<summary>
	///Replace the token in the label with the value specified.
	///</summary>
	public void InjectString(string val, string token)
	{
		if (label != null) {
			// Replaces every occurrence, so later calls with the same token change nothing. An
			// empty token throws.
			label.text = label.text.Replace(token, val);
		}
	}

	///<summary>
	///Return the current text (some menus uses as a flag).
	///</summary>
	public string GetLabelText()
	{
		return (label != null) ? label.text : string.Empty;
	}

	///<summary>
	///Get alpha for labels that animates (i.e. bouncing).
	///</summary>
	public float GetLabelAlpha()
	{
		return (label != null) ? label.color.a : 0.0f;
	}
}
