// Replaces the SimpleJSON library: a JSON array.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_List.Count)
                {
                    return new JSONLazyCreator(this, null);
                }
                return m_List[index];
            }
            set
            {
                // An index outside the array appends, as SimpleJSON does.
                if (index < 0 || index >= m_List.Count)
                {
                    m_List.Add(value);
                }
                else
                {
                    m_List[index] = value;
                }
            }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, null); }
            set { m_List.Add(value); }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public void Add(JSONNode item)
        {
            m_List.Add(item);
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                m_List[i].Write(sb);
            }
            sb.Append(']');
        }
    }
}
