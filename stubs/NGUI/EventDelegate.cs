// A small working replacement for NGUI's EventDelegate: a target MonoBehaviour and method name (or a plain callback), called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		[NonSerialized] object mValue;
		[NonSerialized] public Type expectedType = typeof(void);

		public Parameter () { }
		public Parameter (UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }
		public Parameter (object val) { mValue = val; }

		// A set value wins; otherwise the named field or property of obj, or obj itself.
		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				string name = this.field;
				if (obj == null || string.IsNullOrEmpty(name)) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = obj.GetType().GetField(name, flags);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = obj.GetType().GetProperty(name, flags);
				return pi != null ? pi.GetValue(obj, null) : null;
			}
			set { mValue = value; }
		}
	}

	public delegate void Callback ();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot = false;

	[NonSerialized] Callback mCachedCallback;
	[NonSerialized] MethodInfo mMethod;

	public EventDelegate () { }
	public EventDelegate (Callback call) { Set(call); }
	public EventDelegate (MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } set { Set(value, mMethodName); } }
	public string methodName { get { return mMethodName; } set { Set(mTarget, value); } }

	// One Parameter per argument of the target method, made on first use as NGUI does.
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo m = GetMethod();
				ParameterInfo[] pis = m != null ? m.GetParameters() : new ParameterInfo[0];
				mParameters = new Parameter[pis.Length];
				for (int i = 0; i < pis.Length; ++i)
					mParameters[i] = new Parameter { expectedType = pis[i].ParameterType };
			}
			return mParameters;
		}
	}

	public bool isValid { get { return mCachedCallback != null || (mTarget && !string.IsNullOrEmpty(mMethodName)); } }

	void Set (Callback call)
	{
		mTarget = null; mMethodName = null; mMethod = null; mParameters = null;
		mCachedCallback = call;
		if (call != null && call.Target is MonoBehaviour mb) { mTarget = mb; mMethodName = call.Method.Name; mMethod = call.Method; }
	}

	void Set (MonoBehaviour target, string methodName)
	{
		mTarget = target; mMethodName = methodName;
		mCachedCallback = null; mMethod = null; mParameters = null;
	}

	MethodInfo GetMethod ()
	{
		if (mMethod == null && !ReferenceEquals(mTarget, null) && !string.IsNullOrEmpty(mMethodName))
		{
			for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == mMethodName) { mMethod = m; break; }
		}
		return mMethod;
	}

	public bool Execute ()
	{
		if (mCachedCallback != null && !(mCachedCallback.Target is MonoBehaviour))
		{
			mCachedCallback();
			return true;
		}
		if (!mTarget) return false;
		MethodInfo m = GetMethod();
		if (m == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		int count = m.GetParameters().Length;
		object[] args = new object[count];
		Parameter[] ps = parameters;
		for (int i = 0; i < count && i < ps.Length; ++i)
			args[i] = ps[i] != null ? ps[i].value : null;
		try { m.Invoke(mTarget, args); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	public override bool Equals (object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb) return cb.Equals(mCachedCallback) || (cb.Target == (object)mTarget && cb.Method.Name == mMethodName);
		if (obj is EventDelegate del) return ReferenceEquals(mTarget, del.mTarget) && string.Equals(mMethodName, del.mMethodName)
			&& (!ReferenceEquals(mTarget, null) || Equals(mCachedCallback, del.mCachedCallback));
		return false;
	}

	public override int GetHashCode () { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	public override string ToString ()
	{
		if (!ReferenceEquals(mTarget, null)) return mTarget.GetType().Name + "/" + mMethodName;
		return mCachedCallback != null ? "[delegate]" : null;
	}

	// Runs every delegate in the list; one-shot delegates are removed once run.
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}

	public static void Add (List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	// An equal delegate already in the list is not added twice.
	public static void Add (List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null) return;
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		EventDelegate copy = new EventDelegate { mTarget = ev.mTarget, mMethodName = ev.mMethodName, mCachedCallback = ev.mCachedCallback, mMethod = ev.mMethod, oneShot = oneShot };
		if (ev.mParameters != null) copy.mParameters = (Parameter[])ev.mParameters.Clone();
		list.Add(copy);
	}

	public static bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		int i = list.FindIndex(d => d != null && d.Equals(callback));
		if (i < 0) return false;
		list.RemoveAt(i);
		return true;
	}

	public static bool Remove (List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		int i = list.FindIndex(d => d != null && d.Equals(ev));
		if (i < 0) return false;
		list.RemoveAt(i);
		return true;
	}
}
