// Replaces the SimpleJSON library: the node a missing key reads as; it equals null,
// and assigning into it creates the object or array it needs in its parent.
using System.Text;

namespace SimpleJSON
{
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Parent;
        private string m_Key;

        public JSONLazyCreator(JSONNode parent, string key)
        {
            m_Parent = parent;
            m_Key = key;
        }

        private void Set(JSONNode node)
        {
            if (m_Key == null)
            {
                m_Parent[-1] = node;
            }
            else
            {
                m_Parent[m_Key] = node;
            }
        }

        public override JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null); }
            set
            {
                var arr = new JSONArray();
                arr.Add(value);
                Set(arr);
            }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key); }
            set
            {
                var obj = new JSONObject();
                obj[key] = value;
                Set(obj);
            }
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append("null");
        }
    }
}
