/*
 * Holds one column's analysis result as an attribute definition and turns it into a knowledge base
 * attribute when executed. Execute builds a single GXAttribute from the fields, gives that one
 * instance to the data view and the table named ObjectName where each exists, and adds it to the
 * session's attribute list. The attribute goes to the session list only when no attribute of that
 * name is already registered.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// Adds an attribute to the table and data view ObjectName, and to the knowledge base's
	/// attributes when none of that name is there yet.
	/// </summary>
	public class AddAttributeAction : Action
	{
		private string externalObjectName = "";
		private string objectName = "";
		private string externalName = "";
		private string attributeName = "";
		private string columnHeading = "";
		private string columnText = "";
		private string attributeDescription = "";
		private long attributeLength = 0;
		private int attributeDecimals = 0;
		private string attributeType = "";
		private bool allowNulls = false;
		private bool autonumber = false;
		private bool enumerated = false;
		private ArrayList enumValues = new ArrayList();
		private bool isPrimaryKey = false;
		private bool isForeignKey = false;
		private int attributePosition = 0;

		public AddAttributeAction() : base(ADD_ATTRIBUTE)
		{
		}

		/// <summary>
		/// Lets a derived step reuse these fields and Execute under its own action type code.
		/// </summary>
		protected AddAttributeAction(int actionType) : base(actionType)
		{
		}

		#region Properties
		public string ExternalObjectName
		{
			get { return externalObjectName; }
			set { externalObjectName = value; }
		}

		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		public string AttributeName
		{
			get { return attributeName; }
			set { attributeName = value; }
		}

		public string ColumnHeading
		{
			get { return columnHeading; }
			set { columnHeading = value; }
		}

		public string ColumnText
		{
			get { return columnText; }
			set { columnText = value; }
		}

		public string AttributeDescription
		{
			get { return attributeDescription; }
			set { attributeDescription = value; }
		}

		public long AttributeLength
		{
			get { return attributeLength; }
			set { attributeLength = value; }
		}

		public int AttributeDecimals
		{
			get { return attributeDecimals; }
			set { attributeDecimals = value; }
		}

		public string AttributeType
		{
			get { return attributeType; }
			set { attributeType = value; }
		}

		public bool AllowNulls
		{
			get { return allowNulls; }
			set { allowNulls = value; }
		}

		public bool Autonumber
		{
			get { return autonumber; }
			set { autonumber = value; }
		}

		public bool Enumerated
		{
			get { return enumerated; }
			set { enumerated = value; }
		}

		public ArrayList EnumValues
		{
			get { return enumValues; }
			set { enumValues = value; }
		}

		public bool IsPrimaryKey
		{
			get { return isPrimaryKey; }
			set { isPrimaryKey = value; }
		}

		public bool IsForeignKey
		{
			get { return isForeignKey; }
			set { isForeignKey = value; }
		}

		public int AttributePosition
		{
			get { return attributePosition; }
			set { attributePosition = value; }
		}
		#endregion

		public override int Phase
		{
			// Phase 2 runs after the phase 1 CREATE steps that make the table and data view this
			// attaches to. It also runs before the phase 3 transaction steps, which copy the
			// table's attributes.
			get { return 2; }
		}

		public override void Execute()
		{
			DVGSystemClass system = DVGSystemClass.Instance;
			// The properties ColumnHeading, ColumnText, Enumerated, EnumValues and
			// AttributePosition are not read below. Only the values copied here reach the
			// knowledge base attribute.
			GXAttribute att = new GXAttribute();
			att.Name = attributeName;
			att.ExternalName = externalName;
			// Without a database description, or when they are not to be used, the description
			// is the column name.
			att.Description = (system.Settings.UseDatabaseDescriptions && attributeDescription != null && !attributeDescription.Trim().Equals(""))
				? attributeDescription : externalName;
			// Type, length and decimals pass through as given. No conversion of the database type
			// name happens in this step.
			att.DataType.Type = attributeType;
			att.DataType.Length = attributeLength;
			att.DataType.Decimals = attributeDecimals;
			att.IsPrimaryKey = isPrimaryKey;
			att.IsForeignKey = isForeignKey;
			att.AllowNulls = allowNulls;
			att.Autonumber = autonumber;

			// Either lookup may miss. A database view gets only a data view from its CREATE step,
			// so there the attribute lands on the data view alone. Lookups match the prefix
			// exactly and the name in any letter case.
			GXObjectWAttributes dataview = system.GetGXObject("DV", objectName) as GXObjectWAttributes;
			if (dataview != null)
				dataview.Attributes.Add(att);
			GXObjectWAttributes table = system.GetGXObject("TBL", objectName) as GXObjectWAttributes;
			if (table != null)
				table.Attributes.Add(att);
			// Only the first attribute of a name is registered globally. If two tables both have
			// CUSTID, the second still joins its own table and data view, but the session list
			// keeps the first instance.
			if (system.GXAttributes.Get(attributeName) == null)
				system.GXAttributes.Add(att);
		}
	}
}
