// Replaces the SimpleJSON library: a JSON object that keeps its keys in order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONObject : JSONNode
    {
        private List<string> m_Keys = new List<string>();
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                if (m_Dict.TryGetValue(key, out node))
                {
                    return node;
                }
                return new JSONLazyCreator(this, key);
            }
            set
            {
                if (!m_Dict.ContainsKey(key))
                {
                    m_Keys.Add(key);
                }
                m_Dict[key] = value;
            }
        }

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_Keys.Count)
                {
                    // An index out of range gives a JSONLazyCreator in this stub, unlike
                    // SimpleJSON, which returns null.
                    return new JSONLazyCreator(this, null);
                }
                return m_Dict[m_Keys[index]];
            }
            set
            {
                if (index >= 0 && index < m_Keys.Count)
                {
                    m_Dict[m_Keys[index]] = value;
                }
            }
        }

        public override int Count
        {
            get { return m_Keys.Count; }
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                WriteString(sb, m_Keys[i]);
                sb.Append(':');
                m_Dict[m_Keys[i]].Write(sb);
            }
            sb.Append('}');
        }
    }
}
