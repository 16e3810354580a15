namespace Jalnora.ReverseEngineering.Core.GX
{
	/// <summary>
	/// Data view: how a knowledge base table, or a view with no table, maps onto a database table.
	/// </summary>
	public class GXDataView : GXObjectWAttributes
	{
		private string associatedTableName = "";
		private string externalName = "";
		private string externalSchema = "";
		private string datastore = "";
		private GXIndexCollection indexes = new GXIndexCollection();

		/// <summary>
		/// Table of the knowledge base the data view stands for; "" for a view.
		/// </summary>
		public string AssociatedTableName
		{
			get { return associatedTableName; }
			set { associatedTableName = value; }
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

		public string Datastore
		{
			get { return datastore; }
			set { datastore = value; }
		}

		public GXIndexCollection Indexes
		{
			get { return indexes; }
			set { indexes = value; }
		}

		public override bool IsTransaction()
		{
			return false;
		}

		public override bool IsDataView()
		{
			return true;
		}

		public override bool IsTable()
		{
			return false;
		}

		public override bool IsSubTypeGroup()
		{
			return false;
		}

		public override bool IsReport()
		{
			return false;
		}

		public override string ObjPreffix
		{
			get { return "DV"; }
			set { }
		}
	}
}
