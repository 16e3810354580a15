namespace Jalnora.Common.Properties
{
    /// <summary>
    /// Contain the value and state of the <see cref="Jalnora.Common.Properties.PropertySpec">PropertySpec</see>.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// The maded correct value of the corespondent <see cref="Jalnora.Common.Properties.PropertySpec">PropertySpec</see>.
        /// </summary>
        protected object m_value;
        /// <summary>
        /// True if the value is the value of <c>Default Atributtion</c> of the
        /// <see cref="Jalnora.Common.Properties.PropertySpec">PropertySpec</see>.
        /// </summary>
        protected bool m_isDefault;

        /// <summary>
        /// Blank Constructor, the property will take the <c>Default Atributtion</c> value.
        /// </summary>
        public PropertyValue() : this(null, true)
        {}

        /// <summary>
        /// Constructor that will mark the property as <c>non-default</c>
        /// </summary>
        /// <param name="value">the value to be set</param>
        public PropertyValue(object value) : this(value, false)
        {}

        /// <summary>
        /// Basic Constructor
        /// </summary>
        /// <param name="value">the value to be set</param>
        /// <param name="isDefault">true if is <c>Default Atributtion</c>, else false</param>
        public PropertyValue(object value, bool isDefault)
        {
            // All constructors end here. The no-argument form gives (null, default), the
            // one-argument form gives (value, non-default), and the static DefaultValue is built
            // as (null, default).
            this.m_value = value;
            this.m_isDefault = isDefault;
        }

        /// <summary>
        /// The Value Property
        /// </summary>
        public object Value
        {
            set { this.m_value = value; }
            get { return this.m_value; }
        }
        /// <summary>
        /// The Default Property
        /// </summary>
        public bool IsDefault
        {
            // PropertyStore clears this on every plain set and sets it again on reset, in both
            // cases without touching Value.
            set { this.m_isDefault = value; }
            get { return this.m_isDefault; }
        }

        /// <summary>
        /// Static field for the default value of a property.
        /// </summary>
        public static PropertyValue DefaultValue = new PropertyValue (null, true);
    }
}
