// Replaces the SimpleJSON library: a string, number, bool or null value.
using System.Text;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;
        private bool m_Quoted;

        public JSONData(string data, bool quoted)
        {
            m_Data = data;
            m_Quoted = quoted;
        }

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; m_Quoted = true; }
        }

        internal override void Write(StringBuilder sb)
        {
            if (m_Quoted)
            {
                WriteString(sb, m_Data);
            }
            else
            {
                sb.Append(m_Data);
            }
        }
    }
}
