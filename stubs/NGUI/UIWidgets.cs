// Stand-in of NGUI 2.x widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture, UIAtlas, UIPanel):
// they keep the colour, depth, sprite name and text the scripts set; nothing is drawn. Each change of a
// label's text is printed as "PATH: text", the screen output of the host.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }

	// Snaps the widget to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
	}
}

// The atlas of blank placeholder sprites: every sprite name has the same 32 x 32 rectangle.
public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0f, 0f, 32f, 32f);
	}

	public Sprite GetSprite(string name)
	{
		return new Sprite { name = name };
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	public UIAtlas atlas;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public UIAtlas.Sprite sprite
	{
		get { return atlas != null ? atlas.GetSprite(mSpriteName) : new UIAtlas.Sprite { name = mSpriteName }; }
	}

	// Pixel-perfect: the scale of the sprite's own rectangle.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Rect r = sprite.outer;
		transform.localScale = new Vector3(r.width, r.height, 1f);
	}
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	[SerializeField] internal string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			value = value ?? "";
			if (value == mText) return;
			mText = value;
			Headless.Player.Print(Headless.Player.PathOf(transform) + ": " + value.Replace("\n", "\\n"));
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
