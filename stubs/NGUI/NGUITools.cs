// A small working replacement for NGUI's helpers: NGUITools (children, activity, destruction, sound), NGUIMath (widget bounds) and Localization.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSound;

	// Instantiates the prefab under the parent with a reset local transform, as NGUI does.
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localEulerAngles = Vector3.zero;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive (GameObject go, bool state) { if (go) go.SetActive(state); }

	public static bool GetActive (Behaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static bool GetActive (GameObject go) { return go && go.activeInHierarchy; }

	public static T FindInParents<T> (GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// A game object is first taken out of its parent, so the parent's child lists no longer see it.
	public static void Destroy (Object obj)
	{
		if (!obj) return;
		if (obj is GameObject go) go.transform.SetParent(null);
		Object.Destroy(obj);
	}

	public static void DestroyImmediate (Object obj)
	{
		if (!obj) return;
		Object.DestroyImmediate(obj);
	}

	public static void DestroyChildren (Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.SetParent(null);
			Object.Destroy(child.gameObject);
		}
	}

	// Plays the clip on one shared source; a missing or blank (zero-length) clip plays nothing.
	public static AudioSource PlaySound (AudioClip clip)
	{
		if (clip == null || clip.length <= 0f) return null;
		if (!mSound)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			mSound = go.AddComponent<AudioSource>();
		}
		mSound.clip = clip;
		mSound.Play();
		return mSound;
	}
}

public static class NGUIMath
{
	// Position and scale of t in the space of its topmost parent (rotation is not modelled).
	static Vector3 ToRoot (Transform t, out Vector3 scale)
	{
		Vector3 pos = Vector3.zero;
		scale = Vector3.one;
		for (; t != null; t = t.parent)
		{
			pos = Vector3.Scale(pos, t.localScale) + t.localPosition;
			scale = Vector3.Scale(scale, t.localScale);
		}
		return pos;
	}

	// Where point p given in 'from' space lies in 'to' space.
	public static Vector3 Relative (Transform from, Vector3 p, Transform to)
	{
		Vector3 fs, ts;
		Vector3 world = ToRoot(from, out fs) + Vector3.Scale(p, fs);
		Vector3 d = world - ToRoot(to, out ts);
		return new Vector3(ts.x != 0f ? d.x / ts.x : 0f, ts.y != 0f ? d.y / ts.y : 0f, ts.z != 0f ? d.z / ts.z : 0f);
	}

	public static Bounds CalculateRelativeWidgetBounds (Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false); }

	public static Bounds CalculateRelativeWidgetBounds (Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }

	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false); }

	// Encloses the rectangles of every (enabled) widget under content, expressed in relativeTo's space.
	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			Vector3 c = w.localCenter;
			Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
			Vector3 a = Relative(w.transform, c - half, relativeTo);
			Vector3 b = Relative(w.transform, c + half, relativeTo);
			Vector3 lo = Vector3.Min(a, b), hi = Vector3.Max(a, b);
			if (!any) { min = lo; max = hi; any = true; }
			else { min = Vector3.Min(min, lo); max = Vector3.Max(max, hi); }
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}
}

// The text table is Resources/Localization, NGUI's CSV: a "KEY,<language>" header, then a "key,text" line for each
// key. It is read once; a key it has no text for is its own text, as NGUI answers.
public static class Localization
{
	static System.Collections.Generic.Dictionary<string, string> mDictionary;

	public static string Get (string key)
	{
		if (mDictionary == null)
		{
			mDictionary = new System.Collections.Generic.Dictionary<string, string>();
			TextAsset table = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
			string[] lines = table != null ? table.text.Split('\n') : new string[0];
			for (int i = 1; i < lines.Length; ++i)
			{
				string[] cells = lines[i].TrimEnd('\r').Split(',');
				if (cells.Length > 1) mDictionary[cells[0]] = cells[1];
			}
		}
		string text;
		return key != null && mDictionary.TryGetValue(key, out text) ? text : key;
	}
}
