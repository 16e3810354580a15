/*
 * Pairs a description text with a Channel value. Both are set once in the constructor and exposed
 * only through read-only properties.
 */
namespace Vallevan.AddIns.Remoting.Designers
{
    public class ChannelBind
    {
        private string m_Description;
        private Channel m_Value;

        public ChannelBind(string description, Channel value)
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

        public Channel Value
        {
            get
            {
                return m_Value;
            }
        }
    }
}
