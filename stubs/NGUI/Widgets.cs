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
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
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
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UIPanel : UIRect
{
	public enum Clipping { None, SoftClip }

	[SerializeField] float mAlpha = 1f;
	public Clipping clipping = Clipping.None;
	// Clip rectangle: centre (x, y) and size (z, w).
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// The clip region's height, or the screen's for an unclipped panel.
	public float height { get { return clipping != Clipping.None ? baseClipRegion.w : Screen.height; } }

	// Centre (x, y) and size (z, w) of the visible area: the clip region moved by clipOffset, or the screen when unclipped.
	public Vector4 finalClipRegion
	{
		get
		{
			if (clipping == Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
			return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
		}
	}

	Vector3 ClipCenter { get { Vector4 r = finalClipRegion; return new Vector3(r.x, r.y, 0f); } }

	// An unclipped panel shows all; a clipped one shows widgets whose rectangle meets its clip region.
	public bool IsVisible (UIWidget w)
	{
		if (w == null) return false;
		if (clipping == Clipping.None) return true;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, w.transform);
		Vector3 c = ClipCenter;
		float hw = baseClipRegion.z * 0.5f, hh = baseClipRegion.w * 0.5f;
		return b.max.x >= c.x - hw && b.min.x <= c.x + hw && b.max.y >= c.y - hh && b.min.y <= c.y + hh;
	}

	// Moves target so its widgets fit inside the clip region (top-left first when they are larger).
	public bool ConstrainTargetToBounds (Transform target, bool immediate)
	{
		if (target == null || clipping == Clipping.None) return false;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
		Vector3 c = ClipCenter;
		float hw = baseClipRegion.z * 0.5f, hh = baseClipRegion.w * 0.5f;
		Vector3 offset = Vector3.zero;
		if (b.size.x > baseClipRegion.z || b.min.x < c.x - hw) offset.x = c.x - hw - b.min.x;
		else if (b.max.x > c.x + hw) offset.x = c.x + hw - b.max.x;
		if (b.size.y > baseClipRegion.w || b.max.y > c.y + hh) offset.y = c.y + hh - b.max.y;
		else if (b.min.y < c.y - hh) offset.y = c.y - hh - b.min.y;
		if (offset.sqrMagnitude < 0.0001f) return false;
		Transform space = target.parent;
		target.localPosition = target.localPosition + NGUIMath.Relative(transform, offset, space) - NGUIMath.Relative(transform, Vector3.zero, space);
		return true;
	}
}
