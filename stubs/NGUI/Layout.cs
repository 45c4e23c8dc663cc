// A small working replacement for NGUI's layout: UIGrid and UITable place their children, UIScrollView and UICenterOnChild move content in a UIPanel.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition ();
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;

	protected bool mReposition = false;
	protected bool mInitDone = false;
	protected UIPanel mPanel;

	// Asks for a Reposition on the next frame.
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Init ()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start ()
	{
		if (!mInitDone) Init();
		Reposition();
		enabled = false;
	}

	protected virtual void Update ()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	public List<Transform> GetChildList ()
	{
		return UITable.ChildList(transform, hideInactive, (UITable.Sorting)sorting);
	}

	// Lays the children out in cells, left to right and top to bottom (maxPerLine to a line when set).
	public virtual void Reposition ()
	{
		if (!mInitDone && NGUITools.GetActive(gameObject)) Init();
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (keepWithinPanel && mPanel != null) mPanel.ConstrainTargetToBounds(transform, true);
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition ();
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	protected UIPanel mPanel;
	protected bool mInitDone = false;
	protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Init ()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start ()
	{
		Init();
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate ()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	public List<Transform> GetChildList ()
	{
		return ChildList(transform, hideInactive, sorting);
	}

	// Children in transform order (active ones only when hideInactive), then sorted as asked.
	internal static List<Transform> ChildList (Transform myTrans, bool hideInactive, Sorting sorting)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || NGUITools.GetActive(t.gameObject)) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	// Each child's widget bounds set its cell; columns share the widest width, rows the tallest height.
	protected void RepositionVariableSize (List<Transform> children)
	{
		int cols = columns > 0 ? columns : children.Count;
		int rows = columns > 0 ? (children.Count + columns - 1) / columns : 1;
		Bounds[] cell = new Bounds[children.Count];
		float[] colWidth = new float[cols], rowHeight = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			b = new Bounds(Vector3.Scale(b.center, t.localScale), Vector3.Scale(b.size, t.localScale));
			cell[i] = b;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
		}
		float yOffset = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float xOffset = 0f;
			for (int c = 0; c < cols && r * cols + c < children.Count; ++c)
			{
				Transform t = children[r * cols + c];
				Bounds b = cell[r * cols + c];
				Vector3 pos = t.localPosition;
				pos.x = xOffset + padding.x + b.extents.x - b.center.x;
				pos.y = direction == Direction.Down
					? -(yOffset + padding.y + b.extents.y) - b.center.y
					: yOffset + padding.y + b.extents.y - b.center.y;
				t.localPosition = pos;
				xOffset += colWidth[c] + padding.x * 2f;
			}
			yOffset += rowHeight[r] + padding.y * 2f;
		}
	}

	public virtual void Reposition ()
	{
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this)) Init();
		mReposition = false;
		List<Transform> children = GetChildList();
		if (children.Count > 0) RepositionVariableSize(children);
		if (keepWithinPanel && mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(transform, true);
			UIScrollView sv = mPanel.GetComponent<UIScrollView>();
			if (sv != null) sv.UpdateScrollbars(true);
		}
		if (onReposition != null) onReposition();
	}
}

// There is no touch dragging in the stand-in: content moves only through MoveRelative, Scroll, ResetPosition and UICenterOnChild.
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification ();
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public float scrollWheelFactor = 0.25f;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	protected UIPanel mPanel;
	protected Vector3 mMomentum = Vector3.zero;
	Vector3 mStartPos;
	bool mMoving;

	public UIPanel panel { get { return mPanel; } }

	// The content's widget bounds in the scroll view's own space.
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	protected virtual void Awake ()
	{
		mPanel = GetComponent<UIPanel>();
		mStartPos = transform.localPosition;
	}

	// Moves the content; the scroll ends, and onStoppedMoving is raised, when the frame ends.
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		mMoving = true;
	}

	// A mouse wheel or a swipe over the view: the content moves delta x scrollWheelFactor of the panel's size along
	// its axis (a negative delta goes on towards the end).
	public void Scroll (float delta)
	{
		Vector4 r = mPanel != null ? mPanel.finalClipRegion : default(Vector4);
		MoveRelative(movement == Movement.Horizontal ? new Vector3(delta * scrollWheelFactor * r.z, 0f, 0f) : new Vector3(0f, -delta * scrollWheelFactor * r.w, 0f));
	}

	protected virtual void LateUpdate ()
	{
		if (!mMoving) return;
		mMoving = false;
		if (onStoppedMoving != null) onStoppedMoving();
	}

	// Back to the position the content started at, at rest.
	public void ResetPosition ()
	{
		mMomentum = Vector3.zero;
		transform.localPosition = mStartPos;
	}

	// The stand-in's scroll views have no scroll bars to update.
	public void UpdateScrollbars (bool recalculateBounds) { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected virtual void Start () { Recenter(); }

	Transform Space { get { return mScrollView != null && mScrollView.panel != null ? mScrollView.panel.transform : transform; } }

	Vector3 Center
	{
		get
		{
			UIPanel p = mScrollView != null ? mScrollView.panel : null;
			if (p == null) return Vector3.zero;
			Vector4 r = p.finalClipRegion;
			return new Vector3(r.x, r.y, 0f);
		}
	}

	// Centres on the active child nearest to the centre of the view.
	public void Recenter ()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = NGUIMath.Relative(t, Vector3.zero, Space) - Center;
			d.z = 0f;
			if (d.sqrMagnitude < min) { min = d.sqrMagnitude; closest = t; }
		}
		if (closest != null) CenterOn(closest);
	}

	// Moves the scroll view (when there is one) so the target sits at the centre, then reports it.
	public void CenterOn (Transform target)
	{
		if (target == null) return;
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScrollView != null && mScrollView.panel != null)
		{
			Vector3 offset = NGUIMath.Relative(target, Vector3.zero, Space) - Center;
			if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			else if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
			offset.z = 0f;
			mScrollView.MoveRelative(-offset);
		}
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
