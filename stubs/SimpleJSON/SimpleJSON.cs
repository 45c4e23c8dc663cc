// A small working replacement for the SimpleJSON parser and writer: values are kept as strings
// (numbers, true/false and null included) and written back as quoted strings; a missing key gives
// a node that equals null and whose Value is "".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode : IEnumerable<JSONNode>
	{
		public virtual JSONNode this [int aIndex] { get { return null; } set { } }

		public virtual JSONNode this [string aKey] { get { return null; } set { } }

		public virtual string Value { get { return ""; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add (string aKey, JSONNode aItem) { }

		public virtual void Add (JSONNode aItem) { Add ("", aItem); }

		public virtual JSONNode Remove (string aKey) { return null; }

		public virtual JSONNode Remove (int aIndex) { return null; }

		public virtual JSONNode Remove (JSONNode aNode) { return aNode; }

		public virtual IEnumerable<JSONNode> Children { get { yield break; } }

		public virtual IEnumerable<KeyValuePair<string, JSONNode>> KeyValuePairs { get { yield break; } }

		public IEnumerator<JSONNode> GetEnumerator () { return Children.GetEnumerator (); }

		IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }

		public virtual int AsInt {
			// Text that int.TryParse rejects falls back to AsDouble and is truncated, so "2.7"
			// gives 2 here, where SimpleJSON's AsInt returns 0 for any text that is not a plain
			// integer.
			get { int v; return int.TryParse (Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble; }
		}

		public virtual float AsFloat {
			get { return (float)AsDouble; }
		}

		public virtual double AsDouble {
			get { double v; return double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}

		public virtual bool AsBool {
			get { bool v; return bool.TryParse (Value, out v) ? v : !string.IsNullOrEmpty (Value); }
		}

		public virtual JSONArray AsArray { get { return this as JSONArray; } }

		public virtual JSONClass AsObject { get { return this as JSONClass; } }

		public override string ToString () { return "\"" + Escape (Value) + "\""; }

		public static implicit operator JSONNode (string s) { return s == null ? null : new JSONData (s); }

		public static implicit operator string (JSONNode d) { return d == null ? null : d.Value; }

		public static bool operator == (JSONNode a, object b)
		{
			if ((b == null && (a is JSONLazyCreator)) || ((object)a == null && (b is JSONLazyCreator)))
				return true;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (JSONNode a, object b) { return !(a == b); }

		public override bool Equals (object obj) { return this == obj; }

		public override int GetHashCode () { return base.GetHashCode (); }

		internal static string Escape (string s)
		{
			var sb = new StringBuilder ();
			foreach (char c in s ?? "") {
				switch (c) {
				case '\\': sb.Append ("\\\\"); break;
				case '"': sb.Append ("\\\""); break;
				case '\n': sb.Append ("\\n"); break;
				case '\r': sb.Append ("\\r"); break;
				case '\t': sb.Append ("\\t"); break;
				case '\b': sb.Append ("\\b"); break;
				case '\f': sb.Append ("\\f"); break;
				default:
					if (c < 0x20)
						sb.Append ("\\u").Append (((int)c).ToString ("x4"));
					else
						sb.Append (c);
					break;
				}
			}
			return sb.ToString ();
		}

		public static JSONNode Parse (string aJSON)
		{
			if (aJSON == null)
				return null;
			int i = 0;
			SkipSpace (aJSON, ref i);
			if (i >= aJSON.Length)
				return null;
			JSONNode node = ParseValue (aJSON, ref i);
			SkipSpace (aJSON, ref i);
			if (i < aJSON.Length)
				throw new Exception ("JSON Parse: unexpected text at " + i);
			return node;
		}

		static void SkipSpace (string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace (s [i]))
				i++;
		}

		static JSONNode ParseValue (string s, ref int i)
		{
			SkipSpace (s, ref i);
			if (i >= s.Length)
				throw new Exception ("JSON Parse: unexpected end");
			char c = s [i];
			if (c == '{') {
				var obj = new JSONClass ();
				i++;
				SkipSpace (s, ref i);
				if (i < s.Length && s [i] == '}') {
					i++;
					return obj;
				}
				while (true) {
					SkipSpace (s, ref i);
					if (i >= s.Length || s [i] != '"')
						throw new Exception ("JSON Parse: key expected at " + i);
					string key = ParseString (s, ref i);
					SkipSpace (s, ref i);
					if (i >= s.Length || s [i] != ':')
						throw new Exception ("JSON Parse: ':' expected at " + i);
					i++;
					obj.Add (key, ParseValue (s, ref i));
					SkipSpace (s, ref i);
					if (i < s.Length && s [i] == ',') {
						i++;
						continue;
					}
					if (i < s.Length && s [i] == '}') {
						i++;
						return obj;
					}
					throw new Exception ("JSON Parse: ',' or '}' expected at " + i);
				}
			}
			if (c == '[') {
				var arr = new JSONArray ();
				i++;
				SkipSpace (s, ref i);
				if (i < s.Length && s [i] == ']') {
					i++;
					return arr;
				}
				while (true) {
					arr.Add (ParseValue (s, ref i));
					SkipSpace (s, ref i);
					if (i < s.Length && s [i] == ',') {
						i++;
						continue;
					}
					if (i < s.Length && s [i] == ']') {
						i++;
						return arr;
					}
					throw new Exception ("JSON Parse: ',' or ']' expected at " + i);
				}
			}
			if (c == '"')
				return new JSONData (ParseString (s, ref i));
			int start = i;
			while (i < s.Length && ",}] \t\r\n".IndexOf (s [i]) < 0)
				i++;
			if (i == start)
				throw new Exception ("JSON Parse: value expected at " + i);
			return new JSONData (s.Substring (start, i - start));
		}

		static string ParseString (string s, ref int i)
		{
			var sb = new StringBuilder ();
			i++;
			while (i < s.Length && s [i] != '"') {
				char c = s [i++];
				if (c == '\\' && i < s.Length) {
					char e = s [i++];
					switch (e) {
					case 'n': sb.Append ('\n'); break;
					case 'r': sb.Append ('\r'); break;
					case 't': sb.Append ('\t'); break;
					case 'b': sb.Append ('\b'); break;
					case 'f': sb.Append ('\f'); break;
					case 'u':
						sb.Append ((char)int.Parse (s.Substring (i, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					default: sb.Append (e); break;
					}
				} else {
					sb.Append (c);
				}
			}
			if (i >= s.Length)
				throw new Exception ("JSON Parse: unterminated string");
			i++;
			return sb.ToString ();
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> mList = new List<JSONNode> ();

		public override JSONNode this [int aIndex] {
			get { return (aIndex < 0 || aIndex >= mList.Count) ? new JSONLazyCreator (this) : mList [aIndex]; }
			set {
				if (aIndex < 0 || aIndex >= mList.Count)
					mList.Add (value);
				else
					mList [aIndex] = value;
			}
		}

		public override JSONNode this [string aKey] {
			get { return new JSONLazyCreator (this); }
			set { mList.Add (value); }
		}

		public override int Count { get { return mList.Count; } }

		public override void Add (string aKey, JSONNode aItem) { mList.Add (aItem); }

		public override JSONNode Remove (int aIndex)
		{
			if (aIndex < 0 || aIndex >= mList.Count)
				return null;
			JSONNode tmp = mList [aIndex];
			mList.RemoveAt (aIndex);
			return tmp;
		}

		public override JSONNode Remove (JSONNode aNode)
		{
			mList.Remove (aNode);
			return aNode;
		}

		public override IEnumerable<JSONNode> Children { get { return mList.ToArray (); } }

		public override string ToString ()
		{
			var parts = new List<string> ();
			foreach (JSONNode n in mList)
				parts.Add (n == null ? "null" : n.ToString ());
			return "[" + string.Join (",", parts) + "]";
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> mItems = new List<KeyValuePair<string, JSONNode>> ();

		int IndexOf (string aKey)
		{
			return mItems.FindIndex (kv => kv.Key == aKey);
		}

		public override JSONNode this [string aKey] {
			get {
				int i = IndexOf (aKey);
				return i < 0 ? new JSONLazyCreator (this, aKey) : mItems [i].Value;
			}
			set { Add (aKey, value); }
		}

		public override JSONNode this [int aIndex] {
			get { return (aIndex < 0 || aIndex >= mItems.Count) ? null : mItems [aIndex].Value; }
			set {
				if (aIndex >= 0 && aIndex < mItems.Count)
					mItems [aIndex] = new KeyValuePair<string, JSONNode> (mItems [aIndex].Key, value);
			}
		}

		public override int Count { get { return mItems.Count; } }

		public override void Add (string aKey, JSONNode aItem)
		{
			if (string.IsNullOrEmpty (aKey)) {
				mItems.Add (new KeyValuePair<string, JSONNode> (Guid.NewGuid ().ToString (), aItem));
				return;
			}
			int i = IndexOf (aKey);
			if (i < 0)
				mItems.Add (new KeyValuePair<string, JSONNode> (aKey, aItem));
			else
				mItems [i] = new KeyValuePair<string, JSONNode> (aKey, aItem);
		}

		public override JSONNode Remove (string aKey)
		{
			int i = IndexOf (aKey);
			if (i < 0)
				return null;
			JSONNode tmp = mItems [i].Value;
			mItems.RemoveAt (i);
			return tmp;
		}

		public override JSONNode Remove (int aIndex)
		{
			if (aIndex < 0 || aIndex >= mItems.Count)
				return null;
			JSONNode tmp = mItems [aIndex].Value;
			mItems.RemoveAt (aIndex);
			return tmp;
		}

		public override JSONNode Remove (JSONNode aNode)
		{
			int i = mItems.FindIndex (kv => ReferenceEquals (kv.Value, aNode));
			if (i >= 0)
				mItems.RemoveAt (i);
			return aNode;
		}

		public override IEnumerable<JSONNode> Children {
			get {
				foreach (var kv in mItems.ToArray ())
					yield return kv.Value;
			}
		}

		public override IEnumerable<KeyValuePair<string, JSONNode>> KeyValuePairs { get { return mItems.ToArray (); } }

		public override string ToString ()
		{
			var parts = new List<string> ();
			foreach (var kv in mItems)
				parts.Add ("\"" + Escape (kv.Key) + "\":" + (kv.Value == null ? "null" : kv.Value.ToString ()));
			return "{" + string.Join (",", parts) + "}";
		}
	}

	public class JSONData : JSONNode
	{
		string mData;

		public JSONData (string aData) { mData = aData; }

		public override string Value { get { return mData; } set { mData = value; } }
	}

	// What a missing key or index yields: equal to null, Value "", and filled into its parent once
	// something is added to it or its value is set.
	internal class JSONLazyCreator : JSONNode
	{
		JSONNode mNode;
		readonly string mKey;

		public JSONLazyCreator (JSONNode aNode, string aKey = null)
		{
			mNode = aNode;
			mKey = aKey;
		}

		void Set (JSONNode aVal)
		{
			if (mNode == null)
				return;
			if (mKey == null)
				mNode.Add (aVal);
			else
				mNode.Add (mKey, aVal);
			mNode = null;
		}

		/// <summary>
		/// Reading an index from a missing node gives a creator with no parent, so a write two
		/// levels below a missing node is dropped here: with "a" missing, node["a"][0][1] = x
		/// changes nothing. SimpleJSON's creator keeps this node as its parent and builds the whole
		/// chain.
		/// </summary>
		public override JSONNode this [int aIndex] {
			get { return new JSONLazyCreator (null); }
			set {
				var tmp = new JSONArray ();
				tmp.Add (value);
				Set (tmp);
			}
		}

		/// <summary>
		/// The same holds for keys: with "a" missing, node["a"]["b"].Value = x or
		/// node["a"]["b"]["c"] = x is lost here, while SimpleJSON adds "a" as an object holding
		/// "b".
		/// </summary>
		public override JSONNode this [string aKey] {
			get { return new JSONLazyCreator (null, aKey); }
			set {
				var tmp = new JSONClass ();
				tmp.Add (aKey, value);
				Set (tmp);
			}
		}

		public override string Value { get { return ""; } set { Set (new JSONData (value)); } }

		public override void Add (string aKey, JSONNode aItem)
		{
			var tmp = new JSONClass ();
			tmp.Add (aKey, aItem);
			Set (tmp);
		}

		public override void Add (JSONNode aItem)
		{
			var tmp = new JSONArray ();
			tmp.Add (aItem);
			Set (tmp);
		}

		public override JSONArray AsArray {
			get {
				var tmp = new JSONArray ();
				Set (tmp);
				return tmp;
			}
		}

		public override JSONClass AsObject {
			get {
				var tmp = new JSONClass ();
				Set (tmp);
				return tmp;
			}
		}

		public override string ToString () { return ""; }
	}

	public static class JSON
	{
		public static JSONNode Parse (string aJSON) { return JSONNode.Parse (aJSON); }
	}
}
