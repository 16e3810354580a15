/*
 * Holds the settings of one attribute as separate fields behind plain get/set properties. The name
 * is fixed at construction, and the item type is always Attribute. No setter checks a value or
 * relates one value to another.
 */
using System;

namespace Vallevan.AbstractRepresentation.BC
{
    /// <summary>
    /// An attribute of a business component level or of a table, as the layout editor and the
    /// diagrams show it.
    /// </summary>
    public class AttributeItem : IBusinessComponentItem
    {
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so an attribute cannot be
        /// renamed in place; a null name is stored as given.
        /// </summary>
        private string name;
        /// <summary>
        /// The string fields start as empty strings rather than null, but their setters accept
        /// null, so readers should not assume a non-null value.
        /// </summary>
        private string description = "";
        private GxDataType dataType = GxDataType.GxVarChar;
        /// <summary>
        /// Length and decimals start at zero and their setters take any int, including negatives or
        /// a decimals count larger than the length.
        /// </summary>
        private int length;
        private int decimals;
        /// <summary>
        /// The boolean flags are independent of each other; nothing rules out combinations such as
        /// Key together with Formula or Autonumber.
        /// </summary>
        private bool key;
        private AttributeKind kind = AttributeKind.None;
        private OrderKind orderKind = OrderKind.None;
        private bool isSubtype;
        private bool formula;
        private bool isPassword;
        private bool isEnumeration;
        private string mimeType = "";
        private bool autonumber;
        private bool autogenerate;
        private string supertype = "";

        public AttributeItem(string name)
        {
            this.name = name;
        }

        public String Name
        {
            get { return name; }
        }

        /// <summary>
        /// Constant for every instance, whatever the other fields hold, so it never reflects Kind
        /// or any flag.
        /// </summary>
        public BusinessComponentItemType Type
        {
            get { return BusinessComponentItemType.Attribute; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public GxDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public int Decimals
        {
            get { return decimals; }
            set { decimals = value; }
        }

        public bool Key
        {
            get { return key; }
            set { key = value; }
        }

        public AttributeKind Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        public OrderKind OrderKind
        {
            get { return orderKind; }
            set { orderKind = value; }
        }

        public bool IsSubtype
        {
            get { return isSubtype; }
            set { isSubtype = value; }
        }

        public bool Formula
        {
            get { return formula; }
            set { formula = value; }
        }

        public bool IsPassword
        {
            get { return isPassword; }
            set { isPassword = value; }
        }

        public bool IsEnumeration
        {
            get { return isEnumeration; }
            set { isEnumeration = value; }
        }

        public string MimeType
        {
            get { return mimeType; }
            set { mimeType = value; }
        }

        public bool Autonumber
        {
            get { return autonumber; }
            set { autonumber = value; }
        }

        public bool Autogenerate
        {
            get { return autogenerate; }
            set { autogenerate = value; }
        }

        /// <summary>
        /// A plain string with no link to IsSubtype; setting one leaves the other unchanged.
        /// </summary>
        public string Supertype
        {
            get { return supertype; }
            set { supertype = value; }
        }
    }
}
