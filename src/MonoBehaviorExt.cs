/*
 * Extension methods for MonoBehaviour, UIButton and EventDelegate. StartCoroutine<T> runs the
 * given enumerator through a Coroutine<T> wrapper so callers can yield on its handle and then read
 * Value. The AttachClickTracker overloads reuse or add a single ClickTracker per button. AttachTo
 * removes equal delegates before adding, so repeated calls leave one copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public static class MonoBehaviorExt
{
	//Coroutines can't return a value normally
	//so we make a helper class to force a return value
	//Usage:
	//Coroutine<int> routine = StartCoroutine<int>(CoroutineCode1(10));
	//yield return routine;
	//int result = routine.Value;
	public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine) {
		Coroutine<T> retVal = new Coroutine<T>();
		// Value rethrows any exception the wrapped routine raised.
		retVal.coroutine = obj.StartCoroutine(retVal.InternalRoutine(coroutine));
		return retVal;
	}

    public static void AttachClickTracker (this UIButton button, int buttonId)
    {
		ClickTracker tracker = button.GetComponent <ClickTracker>();
        if(tracker == null)
		{
			tracker = button.gameObject.AddComponent<ClickTracker>();
        }
        tracker.SetButtonId(buttonId , button);
    }

    public static void AttachClickTracker(this UIButton button, ClickData clickData)
    {
		ClickTracker tracker = button.GetComponent<ClickTracker>();
		if (tracker == null)
		{
			tracker = button.gameObject.AddComponent<ClickTracker>();
		}
		tracker.SetButtonId(clickData, button);
	}

	public static void AttachTo(this EventDelegate delegateItem, List<EventDelegate> list)
	{
		if (list != null)
		{
			if (list != null && list.Count > 0)
				list.RemoveAll(x => x.Equals(delegateItem));

				list.Add (delegateItem);
		}
		else
		{
			JalvabexUtils.Log ("[ERROR] | Attempting to add a callback to a list that's null", 300);
		}
	}
}
