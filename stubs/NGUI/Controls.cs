// A small working replacement for NGUI's controls: UIButton, UIToggle, UIInput, UIPopupList, UIPlaySound and UISpriteAnimation, holding their state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mIsEnabled = true;

	// A disabled component is never enabled; otherwise the flag set here (NGUI keeps it on the collider).
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

	protected virtual void OnClick ()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

// Turns its target on (or off) when clicked: what a scene's button does to open an in-scene popup.
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	// The first toggle of the group that is on among the enabled ones.
	public static UIToggle GetActiveToggle (int group)
	{
		foreach (UIToggle t in list)
			if (t != null && t.group == group && t.value) return t;
		return null;
	}

	// Before Start the value is only the starting state; a grouped toggle is not turned off through value.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	protected virtual void OnEnable () { list.Add(this); }

	protected virtual void OnDisable () { list.Remove(this); }

	protected virtual void Start ()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	protected virtual void OnClick () { if (enabled) value = !value; }

	// Turning on a grouped toggle turns the others of its group off; onChange runs with current set to this toggle.
	public void Set (bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group) t.Set(false);
		}
		mIsActive = state;
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public enum Validation { None }

	public InputType inputType = InputType.Standard;
	public KeyboardType keyboardType = KeyboardType.Default;
	public Validation validation = Validation.None;
	public bool hideInput = false;

	[SerializeField] protected string mValue = "";

	// An input put on a label (NGUI's Attach > Input on a label) shows what is typed in that label, and its value is
	// what that label shows.
	public string value
	{
		get { UILabel label = GetComponent<UILabel>(); return label != null ? label.text : mValue; }
		set
		{
			mValue = value ?? "";
			UILabel label = GetComponent<UILabel>();
			if (label != null) label.text = mValue;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	[SerializeField] string mSelectedItem;

	public string value { get { return mSelectedItem; } set { mSelectedItem = value; } }

	public void AddItem (string text) { items.Add(text); }

	// With nothing chosen the first item is shown, as NGUI does.
	protected virtual void Start ()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	public void Play () { NGUITools.PlaySound(audioClip); }
}

// Frames come from atlas sprites, which the stand-in does not have, so only the playing state is kept.
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	protected bool mActive = true;

	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }

	public void Play () { mActive = true; }
	public void Pause () { mActive = false; }
	public void ResetToBeginning () { mActive = true; }
}
