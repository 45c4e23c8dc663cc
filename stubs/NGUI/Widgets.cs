// A small working replacement for NGUI's drawn elements: UIRect, UIWidget, UILabel, sprites, UIAtlas and UIPanel, as components holding their state (nothing is drawn).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// The nearest UIRect above this one.
	public UIRect parent { get { Transform t = transform.parent; return t != null ? NGUITools.FindInParents<UIRect>(t.gameObject) : null; } }
}

// Widgets are centre-pivoted rectangles of width x height around their transform.
public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public Vector3 localCenter { get { return Vector3.zero; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	[SerializeField] string mText = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour { }

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public Flip flip { get { return mFlip; } set { mFlip = value; } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// No view sets a panel to clip, so a panel's height and visible area are the screen's.
	public float height { get { return Screen.height; } }

	// Centre (x, y) and size (z, w) of the visible area.
	public Vector4 finalClipRegion { get { return new Vector4(0f, 0f, Screen.width, Screen.height); } }

	// An unclipped panel shows every widget.
	public bool IsVisible (UIWidget w) { return w != null; }

	// An unclipped panel has no region to keep the target within.
	public bool ConstrainTargetToBounds (Transform target, bool immediate) { return false; }
}
