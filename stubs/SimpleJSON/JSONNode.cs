// Replaces the SimpleJSON library (no registry serves it): the node base class, parsed with System.Text.Json.
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null); }
            set { }
        }

        public virtual string Value
        {
            get { return string.Empty; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public int AsInt
        {
            get
            {
                double v;
                return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? (int)v : 0;
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        internal abstract void Write(StringBuilder sb);

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s, true);
        }

        public static implicit operator string(JSONNode node)
        {
            return (node == null) ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a is JSONLazyCreator;
            bool bNull = b == null || b is JSONLazyCreator;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static JSONNode Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                return FromElement(doc.RootElement);
            }
        }

        static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (var p in e.EnumerateObject())
                    {
                        obj[p.Name] = FromElement(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray())
                    {
                        arr.Add(FromElement(item));
                    }
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString(), true);
                default:
                    return new JSONData(e.GetRawText(), false);
            }
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(JsonSerializer.Serialize(s ?? string.Empty));
        }
    }
}
