// A small working replacement for the NGUI add-on text wheel picker IPTextPicker: a list of texts and the selected index.
using System.Collections.Generic;
using UnityEngine;

public class IPTextPicker : MonoBehaviour
{
	public List<string> labelsText = new List<string>();

	int mSelectedIndex = 0;

	// The index the wheel rests on; stays within the list (0 when it is empty). A UILabel on the wheel shows its text.
	public int SelectedIndex
	{
		get { return mSelectedIndex; }
		set { mSelectedIndex = Mathf.Clamp(value, 0, Mathf.Max(labelsText.Count - 1, 0)); ShowSelected(); }
	}

	// A new text goes in at the front of the wheel.
	public void InsertElement (string text)
	{
		labelsText.Insert(0, text);
		ShowSelected();
	}

	// What a swipe or a chevron press does: the wheel turns by that many places, in its scroll view (when it has one).
	public void ScrollBy (int steps)
	{
		SelectedIndex = mSelectedIndex + steps;
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view != null) view.Scroll(-steps);
	}

	void ShowSelected ()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && labelsText.Count > 0) label.text = labelsText[mSelectedIndex];
	}

	// The selection stays where it was, kept within the shorter list.
	public void RemoveElementAtIndex (int index, bool resetPicker)
	{
		if (index < 0 || index >= labelsText.Count) return;
		labelsText.RemoveAt(index);
		SelectedIndex = mSelectedIndex;
	}
}
