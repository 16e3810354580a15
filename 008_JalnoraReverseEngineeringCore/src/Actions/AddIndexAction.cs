/*
 * Carries one index found by the analysis and, in phase 2, turns it into a GXIndex on the table
 * and the data view named ObjectName. Attributes are gathered through AddAttribute before Execute,
 * which copies them one by one into the new index and then adds that single index to each object
 * found.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// Adds an index to the table and data view ObjectName; its attributes carry the analysis
	/// names.
	/// </summary>
	public class AddIndexAction : Action
	{
		private string externalObjectName = "";
		private string objectName = "";
		private string indexName = "";
		private string externalName = "";
		private string recordFormat = "";
		private string uniqueDuplicate = "Duplicate";
		private bool isPKIndex = false;
		private bool isFKIndex = false;
		private ArrayList attributes = new ArrayList();

		public AddIndexAction() : base(INDEX)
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

		public string IndexName
		{
			get { return indexName; }
			set { indexName = value; }
		}

		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		public string RecordFormat
		{
			get { return recordFormat; }
			set { recordFormat = value; }
		}

		public string UniqueDuplicate
		{
			get { return uniqueDuplicate; }
			set { uniqueDuplicate = value; }
		}

		public bool IsPKIndex
		{
			get { return isPKIndex; }
			set { isPKIndex = value; }
		}

		public bool IsFKIndex
		{
			get { return isFKIndex; }
			set { isFKIndex = value; }
		}

		/// <summary>
		/// There is no setter, but the returned list can be changed directly. Its items must be
		/// AttributeOrder, or the typed foreach in Execute throws on the cast.
		/// </summary>
		public ArrayList Attributes
		{
			get { return attributes; }
		}
		#endregion

		public void AddAttribute(AttributeOrder attribute)
		{
			attributes.Add(attribute);
		}

		public override int Phase
		{
			// Needs the phase 1 CREATE step for the same ObjectName to have run. Otherwise both
			// lookups return null and the index is attached to nothing.
			get { return 2; }
		}

		public override void Execute()
		{
			GXIndex index = new GXIndex();
			index.Name = indexName;
			index.ExternalName = externalName;
			index.RecordFormat = recordFormat;
			index.UniqueDuplicate = uniqueDuplicate;
			index.IsPKIndex = isPKIndex;
			index.IsFKIndex = isFKIndex;
			foreach (AttributeOrder att in attributes)
				index.AddAttribute(att);

			// A view has only a data view, so there the index goes to that one object.
			GXTable table = DVGSystemClass.Instance.GetGXObject("TBL", objectName) as GXTable;
			if (table != null)
				table.Indexes.Add(index);
			GXDataView dataview = DVGSystemClass.Instance.GetGXObject("DV", objectName) as GXDataView;
			if (dataview != null)
				dataview.Indexes.Add(index);
		}
	}
}
