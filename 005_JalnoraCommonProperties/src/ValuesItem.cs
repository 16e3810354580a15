/*
 * Pairs a value with its display name; value resolvers return sequences of these, and ResolverBase
 * searches them by name or by value.
 */
namespace Jalnora.Common.Properties
{
    #region [Class: ValuesItem]
    public class ValuesItem
    {
        private string m_name;
        private object m_value;

        /// <summary>
        /// The arguments come value first, then name, the reverse of the field order.
        /// </summary>
        public ValuesItem(object value, string name)
        {
            this.m_name = name;
            this.m_value = value;
        }

        public ValuesItem()
        { }

        public string Name
        {
            set { m_name = value; }
            get { return m_name; }
        }
        
        public object Value
        {
            set { m_value = value; }
            get { return m_value; }
        }
    }
    #endregion
}
