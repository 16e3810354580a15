/*
 * Pairs a description text with a Formatter value. Both are set once in the constructor and
 * exposed only through read-only properties.
 */
namespace Vallevan.AddIns.Remoting.Designers
{
    public class FormatterBind
    {
        private string m_Description;
        private Formatter m_Value;

        public FormatterBind(string description, Formatter value)
        {
            m_Description = description;
            m_Value = value;
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        public Formatter Value
        {
            get
            {
                return m_Value;
            }
        }
    }
}
