using System.Collections;
using System.Collections.Generic;

using System;
	
//Helper class to allow us to yield for other coroutines
//i.e. yield return StartCoroutine(Routine());
public class Coroutine<T> {
	
	private T returnVal;
	public UnityEngine.Coroutine coroutine;
	
	//we need to make sure errors aren't silently ignored
	private Exception e;
	
	public T Value {
		get {
			if(e != null) throw e;
			return returnVal;
		}
	}

	/// <summary>
	/// Stops at the first yielded value whose exact runtime type is T and stores it; subclasses of
	/// T are passed through to Unity instead.
	/// </summary>
	public IEnumerator InternalRoutine(IEnumerator coroutine) {
		while(true) {
			try {
				if(!coroutine.MoveNext()) break;
			} catch(Exception e) {
				// Keeps the exception so reading Value rethrows it rather than returning a
				// default.
				this.e = e;
				break;
			}

			object yielded = coroutine.Current;
			if(yielded != null && yielded.GetType() == typeof(T)) {
				returnVal = (T)yielded;
				yield break;
			}
			else {
				yield return coroutine.Current;
			}
		}
	}
}
