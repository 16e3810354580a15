/*
 * Adds a nested level to a transaction. The transaction and the table are looked up by name in
 * DVGSystemClass.Instance, so both must already be registered when Execute runs. The new level is
 * then filled from the table and attached under the transaction's first level.
 */
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// Puts the table BaseTableName as a level under the first level of the transaction
	/// ObjectName.
	/// </summary>
	public class AddSublevelAction : Action
	{
		private string externalObjectName = "";
		private string objectName = "";
		private string baseTableName = "";
		private string objectExternalName = "";

		public AddSublevelAction() : base(SUBLEVEL_CONDITIONALLY)
		{
		}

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

		public string BaseTableName
		{
			get { return baseTableName; }
			set { baseTableName = value; }
		}

		/// <summary>
		/// Database name of the table that becomes the level.
		/// </summary>
		public string ObjectExternalName
		{
			get { return objectExternalName; }
			set { objectExternalName = value; }
		}

		public override int Phase
		{
			get { return 3; }
		}

		public override void Execute()
		{
			GXTransaction trn = DVGSystemClass.Instance.GetGXObject("TRN", objectName) as GXTransaction;
			GXTable table = DVGSystemClass.Instance.GetGXObject("TBL", baseTableName) as GXTable;
			// A name that matches nothing, an object of another class (the as cast gives null) or
			// a transaction without levels ends the step with no change and no error.
			if (trn == null || table == null || trn.Levels.Count == 0)
				return;
			GXTransactionLevel level = new GXTransactionLevel();
			level.BaseTable = table;
			// The new level gets every attribute the table holds at this moment.
			level.Attributes.AddRange(table.Attributes);
			trn.Levels[0].Levels.Add(level);
		}
	}
}
