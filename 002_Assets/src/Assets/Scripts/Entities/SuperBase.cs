using UnityEngine;

// A super move (the laser): the rounds the guy carries into a run, capped by the ammo case level, and the tuning
// of the charge (slow motion, zoom) and of the super background's fades.
public class SuperBase : MonoBehaviour
{
	public static Color SUPER_COLOR_CHARACTER = new Color(0.7f, 0.85f, 1.0f, 1.0f);
	public static Color SUPER_COLOR_WATER = new Color(0.3f, 0.6f, 1.0f, 0.5f);
	public static Color SUPER_COLOR_WATER_BACK = new Color(0.1f, 0.25f, 0.6f, 0.8f);
	public static float SUPER_BACKGROUND_SCROLL_SPEED = 0.5f;

	private static int maxAmmo = 1;

	[SerializeField] protected float _timeRampDelay = 0.2f;
	[SerializeField] protected float _timeRampDuration = 0.5f;
	[SerializeField] protected float _timeRampScale = 0.3f;
	[SerializeField] protected float _chargeZoom = 200.0f;
	[SerializeField] protected float _superFadeInSpeed = 2.0f;
	[SerializeField] protected float _superFadeOutSpeed = 2.0f;

	protected GameDataVO _gameData;
	protected bool _superActive;
	protected int _ammoCount;
	protected int _ammoUsed;
	protected float _superDuration;

	public int ammoCount { get { return _ammoCount; } }
	public int ammoUsed { get { return _ammoUsed; } }
	public float superDuration { get { return _superDuration; } }

	// The ammo case level (1 to 7) is the number of rounds a run can carry.
	public static void SetMaxAmmo(int ammoLevel)
	{
		maxAmmo = ammoLevel;
	}

	public virtual void Awake()
	{
		_gameData = SaveLoadManager.instance.gameData;
	}

	// A new run: the owned rounds up to the case's size (a full case with infinite ammo).
	public virtual void Reset()
	{
		bool infiniteAmmo = _gameData.autoReload || SaveLoadManager.unlockAll;
		_ammoCount = infiniteAmmo ? maxAmmo : (int)Mathf.Min(maxAmmo, _gameData.ammoLaser);
		_ammoUsed = 0;
		_superActive = false;
	}

	public virtual void StartSuper()
	{
	}

	public virtual void PlayChargeAnim()
	{
	}

	public virtual void PlaySuperAnim()
	{
	}

	public virtual void EndSuper()
	{
	}
}
