/*
 * Builds or completes knowledge base objects for one database object, choosing what to do by the
 * action type given at construction. CREATE and SUBTYPE_GROUP add new objects in phase 1. The two
 * transaction types run in phase 3, after the phase 2 steps have filled the tables' attributes, so
 * a structure-only transaction can copy them. The same warnings collection is handed to each
 * object the step creates or finds.
 */
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Warnings;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// Creates a table with its data view (or a data view alone for a database view), a
	/// transaction, or a subtype group.
	/// </summary>
	public class CreateAction : Action
	{
		private string objectName = "";
		/// <summary>
		/// Unlike the other fields it starts out null. Execute treats null like "", so either one
		/// yields a data view with no table.
		/// </summary>
		private string assocTableName;
		private string externalName = "";
		private string externalSchema = "";
		private string recordFormat = "";
		private string dbObjectName = "";
		private string groupAssocTable = "";
		private WarningCollection warnings = new WarningCollection();

		public CreateAction(int actionType) : base(actionType)
		{
		}

		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Table the data view stands for: "" for a view, null when not set.
		/// </summary>
		public string AssocTableName
		{
			get { return assocTableName; }
			set { assocTableName = value; }
		}

		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		public string ExternalSchema
		{
			get { return externalSchema; }
			set { externalSchema = value; }
		}

		public string RecordFormat
		{
			get { return recordFormat; }
			set { recordFormat = value; }
		}

		public string DBObjectName
		{
			get { return dbObjectName; }
			set { dbObjectName = value; }
		}

		public string GroupAssocTable
		{
			get { return groupAssocTable; }
			set { groupAssocTable = value; }
		}

		public WarningCollection Warnings
		{
			get { return warnings; }
			set { warnings = value; }
		}

		public override int Phase
		{
			// CREATE gives 1 and CREATE_TRANSACTION gives 3, as does any type code other than
			// CREATE and SUBTYPE_GROUP.
			get { return (Type == CREATE || Type == SUBTYPE_GROUP) ? 1 : 3; }
		}

		public override void Execute()
		{
			DVGSystemClass system = DVGSystemClass.Instance;
			if (Type == CREATE)
			{
				GXDataView dataview = new GXDataView();
				dataview.Name = objectName;
				dataview.AssociatedTableName = assocTableName == null ? "" : assocTableName;
				dataview.ExternalName = externalName;
				dataview.ExternalSchema = externalSchema;
				dataview.Datastore = system.Settings.Datastore;
				dataview.Warnings = warnings;
				system.GXObjects.Add(dataview);
				// A table of the same name is added only when the associated name is non-empty.
				// "ORDERS" yields a data view and a table, while "" or null yields the data view
				// alone.
				if (!dataview.AssociatedTableName.Equals(""))
				{
					GXTable table = new GXTable();
					table.Name = objectName;
					table.Warnings = warnings;
					system.GXObjects.Add(table);
				}
			}
			else if (Type == SUBTYPE_GROUP)
			{
				GXSubTypeGroup group = new GXSubTypeGroup();
				group.Name = objectName;
				group.AssociatedDBTableName = groupAssocTable;
				system.GXObjects.Add(group);
			}
			else if (Type == CREATE_TRANSACTION)
			{
				// The warnings of a table made by a transaction come with this step.
				GXObject table = system.GetGXObject("TBL", objectName);
				if (table != null)
					table.Warnings = warnings;
				GXObject dataview = system.GetGXObject("DV", objectName);
				if (dataview != null)
					dataview.Warnings = warnings;
			}
			else if (Type == CREATE_TRANSACTION_STRUCTURE_ONLY)
			{
				// When no table is found this is null. The transaction is still added, with a
				// level that has no base table and no attributes.
				GXTable table = (GXTable)system.GetGXObject("TBL", objectName);
				GXTransaction trn = new GXTransaction();
				trn.Name = objectName;
				trn.BaseTable = table;
				GXTransactionLevel level = new GXTransactionLevel();
				level.BaseTable = table;
				if (table != null)
				{
					// Both the level and the transaction take the table's attributes, which phase
					// 2 must already have added.
					level.Attributes.AddRange(table.Attributes);
					trn.Attributes.AddRange(table.Attributes);
				}
				trn.Levels.Add(level);
				system.GXObjects.Add(trn);
			}
		}
	}
}
