// A small working replacement for the SmartFox client API: SFSObject, SFSDataWrapper (Sfs2X.Entities.Data) and ByteArray (Sfs2X.Util).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Holds only the value; SmartFox's SFSDataWrapper also carries a Type code for the value's
    /// data type, which this stub does not have.
    /// </summary>
    public class SFSDataWrapper
    {
        public object Data { get; private set; }

        public SFSDataWrapper(object data) { Data = data; }
    }

    public interface ISFSObject
    {
        bool ContainsKey(string key);
        SFSDataWrapper GetData(string key);
        void PutUtfString(string key, string val);
        string ToJson();
    }

    // On the wire an SFSObject is a plain JSON object: strings, numbers (int when they fit, else
    // long or double), booleans and nested objects.
    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public bool ContainsKey(string key) { return data.ContainsKey(key); }

        public SFSDataWrapper GetData(string key)
        {
            object v;
            return data.TryGetValue(key, out v) ? new SFSDataWrapper(v) : null;
        }

        public void PutUtfString(string key, string val) { data[key] = val; }

        public string ToJson() { return ToJsonNode().ToJsonString(); }

        internal JsonObject ToJsonNode()
        {
            JsonObject o = new JsonObject();
            foreach (KeyValuePair<string, object> kv in data) {
                SFSObject child = kv.Value as SFSObject;
                if (child != null) o[kv.Key] = child.ToJsonNode();
                else if (kv.Value is string) o[kv.Key] = (string)kv.Value;
                else if (kv.Value is int) o[kv.Key] = (int)kv.Value;
                else if (kv.Value is long) o[kv.Key] = (long)kv.Value;
                else if (kv.Value is double) o[kv.Key] = (double)kv.Value;
                else if (kv.Value is bool) o[kv.Key] = (bool)kv.Value;
            }
            return o;
        }

        internal static SFSObject FromJson(JsonObject o)
        {
            SFSObject s = new SFSObject();
            if (o == null) return s;
            foreach (KeyValuePair<string, JsonNode> kv in o) {
                if (kv.Value is JsonObject) { s.data[kv.Key] = FromJson((JsonObject)kv.Value); continue; }
                JsonValue v = kv.Value as JsonValue;
                if (v == null) continue;
                switch (v.GetValueKind()) {
                    case System.Text.Json.JsonValueKind.String: s.data[kv.Key] = v.GetValue<string>(); break;
                    case System.Text.Json.JsonValueKind.True: s.data[kv.Key] = true; break;
                    case System.Text.Json.JsonValueKind.False: s.data[kv.Key] = false; break;
                    case System.Text.Json.JsonValueKind.Number:
                        int i; long l;
                        if (v.TryGetValue(out i)) s.data[kv.Key] = i;
                        else if (v.TryGetValue(out l)) s.data[kv.Key] = l;
                        else s.data[kv.Key] = v.GetValue<double>();
                        break;
                }
            }
            return s;
        }
    }
}

namespace Sfs2X.Util
{
    /// <summary>
    /// Only keeps the array it is given; SmartFox's ByteArray also reads and writes typed values at
    /// a moving position, which this stub cannot do.
    /// </summary>
    public class ByteArray
    {
        public byte[] Bytes { get; private set; }

        public ByteArray(byte[] buf) { Bytes = buf; }
    }
}
