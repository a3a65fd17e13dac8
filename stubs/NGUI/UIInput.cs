// Stand-in of NGUI 2.x input: UICamera delivers a tap or click to the widget under it (OnPress(true),
// OnPress(false), OnClick, by SendMessage as NGUI does) when the widget has an enabled collider, its layer is
// in the camera's eventReceiverMask and no collider under a UI camera of greater depth covers it on screen (a touch
// goes to the first collider that the UI cameras hit in order of their depth); UIButtonMessage, UICheckbox and
// UISlider react as NGUI's do.
using System.Collections.Generic;
using Headless;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;

	static readonly List<UICamera> all = new List<UICamera>();

	void Awake()
	{
		all.Add(this);
	}

	// The UI camera that delivers input to `go`: the nearest one above it.
	static UICamera For(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UICamera cam = t.GetComponent<UICamera>();
			if (cam != null) return cam;
		}
		return null;
	}

	// Why `go` can't take a touch now, or null when it can.
	public static string Blocked(GameObject go)
	{
		if (go == null) return "no such object";
		if (!go.activeInHierarchy) return "inactive";
		Collider col = go.GetComponent<Collider>();
		if (col == null || !col.enabled) return "no enabled collider";
		UICamera cam = For(go);
		if (cam == null || !cam.enabled) return "no UI camera";
		if ((cam.eventReceiverMask & (1 << go.layer)) == 0) return "layer not in the camera's event mask";
		string cover = CoveredBy(cam.GetComponent<Camera>(), Centre(col));
		return cover != null ? "covered by " + cover : null;
	}

	static Vector3 Centre(Collider col)
	{
		BoxCollider box = col as BoxCollider;
		return box != null ? box.transform.TransformPoint(box.center) : col.transform.position;
	}

	// The path of an active, enabled box collider under a UI camera of greater depth than `own` that takes the
	// touch at `world` (a point that `own` shows), or null.
	static string CoveredBy(Camera own, Vector3 world)
	{
		Vector3 touch = own.WorldToScreenPoint(world);
		all.RemoveAll(u => u == null);
		foreach (UICamera other in all)
		{
			Camera view = other.GetComponent<Camera>();
			if (!other.enabled || !other.gameObject.activeInHierarchy || view == null || view.depth <= own.depth) continue;
			foreach (BoxCollider box in other.GetComponentsInChildren<BoxCollider>())
			{
				if (!box.enabled || (other.eventReceiverMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 a = view.WorldToScreenPoint(box.transform.TransformPoint(box.center - box.size * 0.5f));
				Vector3 b = view.WorldToScreenPoint(box.transform.TransformPoint(box.center + box.size * 0.5f));
				if (touch.x >= Mathf.Min(a.x, b.x) && touch.x <= Mathf.Max(a.x, b.x) && touch.y >= Mathf.Min(a.y, b.y) && touch.y <= Mathf.Max(a.y, b.y))
				{
					return Player.PathOf(box.transform);
				}
			}
		}
		return null;
	}

	public static bool Press(GameObject go, bool pressed)
	{
		if (Blocked(go) != null) return false;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static bool Click(GameObject go)
	{
		if (!Press(go, true)) return false;
		Press(go, false);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public bool startsChecked = true;
	bool mChecked;

	// Like NGUI's, the checkbox tells its receiver its first state when it starts.
	void Start()
	{
		mChecked = !startsChecked;
		isChecked = startsChecked;
	}

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] internal float rawValue = 1f;

	// Like NGUI's, the slider tells its receiver its first value when it starts.
	void Start()
	{
		Notify();
	}

	void Notify()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, rawValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (rawValue == value) return;
			rawValue = value;
			Notify();
		}
	}
}
