// The game's start: what the Unity editor's scenes and prefabs hold, made in C#. Helpers to create objects with
// their components, children, layers and inspector values; the scene classes beside this file use them.
using System;
using UnityEngine;

public static class Build
{
	/// <summary>
	/// Unity's built-in UI layer.
	/// </summary>
	public const int UILayer = 5;

	// The child at the slash-separated path under parent, creating what is missing (a root when parent is null).
	public static GameObject Node(Transform parent, string path)
	{
		GameObject go = null;
		foreach (string part in path.Split('/'))
		{
			// Each segment is looked up before it is made, so repeating a path returns the same
			// object. With a null parent the first segment is always a new root, even if one of
			// that name exists.
			Transform existing = parent != null ? parent.Find(part) : null;
			if (existing != null)
			{
				go = existing.gameObject;
			}
			else
			{
				go = new GameObject(part);
				if (parent != null)
				{
					// New children take the parent's layer and a reset local transform, so a layer
					// set on a root passes down to later children.
					go.layer = parent.gameObject.layer;
					go.transform.parent = parent;
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localScale = Vector3.one;
				}
			}
			parent = go.transform;
		}
		return go;
	}

	public static GameObject Root(string path)
	{
		// The cast picks the Transform overload instead of the GameObject one.
		return Node((Transform)null, path);
	}

	// A root of the interface on the UI layer, with its UI camera (returned), which takes the taps on its widgets.
	public static GameObject UIRoot(string name)
	{
		GameObject root = Root(name);
		// The layer is set before the camera node is made, so the camera inherits layer 5.
		root.layer = UILayer;
		GameObject cam = Node(root, "UICamera");
		cam.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 1.0f; });
		cam.Add<UICamera>();
		return cam;
	}

	public static GameObject Node(GameObject parent, string path)
	{
		return Node(parent.transform, path);
	}

	public static GameObject At(this GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static T Add<T>(this GameObject go, Action<T> set) where T : Component
	{
		T c = go.AddComponent<T>();
		set(c);
		return c;
	}

	// An inspector value of a field the script keeps private ([SerializeField]), set as the editor's serializer does.
	public static T Set<T>(this T component, string field, object value) where T : class
	{
		// Private fields of base classes are not visible from the derived type, so each type up
		// the chain is searched on its own. The first match wins, and a misspelt name throws while
		// the scene is being built.
		for (Type t = component.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(component, value);
				return component;
			}
		}
		throw new ArgumentException(component.GetType().Name + " has no field " + field);
	}

	// The camera that looks at the sea from the given place (it faces the scene: turned half round), tagged as
	// the main camera.
	public static GameObject MainCamera(float x, float y, float z)
	{
		GameObject camera = Root("Camera").At(x, y, z);
		camera.tag = "MainCamera";
		camera.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		camera.Add<Camera>(c => c.fieldOfView = 60.0f);
		return camera;
	}

	// A prefab: kept out of the scene, instantiated by the scripts.
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Headless.Player.MakeAsset(go);
		return go;
	}

	public static UISprite Sprite(GameObject go, string spriteName)
	{
		return go.Add<UISprite>(s => s.spriteName = spriteName);
	}

	// A sprite drawn with its own material and texture (read by scripts that pick a shader by texture format).
	public static UISprite TexturedSprite(GameObject go, string spriteName)
	{
		UISprite sprite = Sprite(go, spriteName);
		// The material has no shader and a 256×256 texture named after the sprite.
		sprite.material = new Material((Shader)null) { mainTexture = new Texture2D(256, 256) { name = spriteName } };
		return sprite;
	}

	public static UILabel Label(GameObject go, string text)
	{
		return go.Add<UILabel>(l => l.mText = text);
	}

	public static BoxCollider Box(GameObject go, float width, float height, float depth = 10.0f)
	{
		return go.Add<BoxCollider>(b => b.size = new Vector3(width, height, depth));
	}

	// One UIButtonMessage per function, each sent to target on a click (or on the given trigger).
	public static GameObject Send(this GameObject go, GameObject target, params string[] functions)
	{
		return go.Send(UIButtonMessage.Trigger.OnClick, target, functions);
	}

	public static GameObject Send(this GameObject go, UIButtonMessage.Trigger trigger, GameObject target, params string[] functions)
	{
		foreach (string function in functions)
		{
			// Each function gets its own UIButtonMessage component, so one click sends every
			// function to target.
			go.Add<UIButtonMessage>(m =>
			{
				m.target = target;
				m.functionName = function;
				m.trigger = trigger;
			});
		}
		return go;
	}

	// A faded widget showing one sprite.
	public static GameObject Widget(Transform parent, string path)
	{
		GameObject go = Node(parent, path);
		Sprite(go, go.name);
		go.Add<WavesUISprites>();
		return go;
	}

	// A button: its sprite, its collider and the messages it sends when clicked.
	public static GameObject Button(Transform parent, string path, GameObject target, params string[] functions)
	{
		GameObject go = Node(parent, path);
		Sprite(go, go.name);
		Box(go, 120.0f, 60.0f);
		go.Send(target, functions);
		go.Add<WavesUIButtonBase>();
		return go;
	}

	// A button with a label on it.
	public static GameObject LabelButton(Transform parent, string path, string text, GameObject target, params string[] functions)
	{
		GameObject go = Node(parent, path);
		Sprite(go, go.name);
		Label(Node(go, "Label"), text);
		Box(go, 200.0f, 60.0f);
		go.Send(target, functions);
		go.Add<WavesUIButtonLabel>();
		return go;
	}

	// A faded label.
	public static GameObject TextLabel(Transform parent, string path, string text)
	{
		GameObject go = Node(parent, path);
		Label(go, text);
		go.Add<WavesUILabel>();
		return go;
	}

	// A faded sprite with a label.
	public static GameObject SpriteLabel(Transform parent, string path, string text)
	{
		GameObject go = Node(parent, path);
		Sprite(go, go.name);
		Label(Node(go, "Label"), text);
		go.Add<WavesUISpriteLabel>();
		return go;
	}

	// A sprite animation with its frames; collider-less.
	public static CharSpriteAnimation Anim(GameObject go, int frames, float width, float height, bool loop = false)
	{
		return go.Add<CharSpriteAnimation>(a =>
		{
			a.frames = frames;
			a.width = width;
			a.height = height;
			a.loop = loop;
		});
	}

	public static T Tween<T>(GameObject go, float duration, bool enabled = false) where T : UITweener
	{
		return go.Add<T>(t =>
		{
			t.duration = duration;
			t.enabled = enabled;
		});
	}

	// A clip of the given length, optionally with a linear curve on a transform property ("localScale.x" ...).
	public static AnimationClip Clip(Animation animation, string name, float length, WrapMode wrap)
	{
		var clip = new AnimationClip { length = length, wrapMode = wrap };
		animation.AddClip(clip, name);
		// The first clip added becomes the animation's default clip.
		if (animation.clip == null)
		{
			animation.clip = clip;
		}
		return clip;
	}

	// A mesh strip of `columns` pairs of vertices across `width`, its top row first (the water's shape).
	public static Mesh Strip(int columns, float width)
	{
		var vertices = new Vector3[columns * 2];
		for (int i = 0; i < columns; i++)
		{
			// Columns are spaced evenly from -width/2 to +width/2, so at least 2 are needed. For
			// example, 5 columns across 400 give x = -200, -100, 0, 100, 200.
			float x = -width * 0.5f + width * i / (columns - 1);
			vertices[i] = new Vector3(x, 0.0f, 0.0f);
			// The bottom row sits 200 below, at index i + columns.
			vertices[i + columns] = new Vector3(x, -200.0f, 0.0f);
		}
		return new Mesh { name = "strip", vertices = vertices };
	}
}
