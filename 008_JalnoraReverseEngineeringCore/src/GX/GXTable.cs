using System.Xml.Serialization;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.GX
{
	/// <summary>
	/// Table object of the knowledge base model; it holds its indexes and the foreign keys linking
	/// it to superordinated and subordinated tables.
	/// </summary>
	public class GXTable : GXObjectWAttributes
	{
		#region Internal variables
		/// <summary>
		/// Shared by every instance and starts at 1, so table ids follow creation order across all
		/// tables in the process and are not reset between loads.
		/// </summary>
		private static int lastTableId = 1;

		// "Indices" of the table
		private GXIndexCollection indexes;

		// Foreign keys list for superordinated tables
		private GXForeignKeyCollection superordTables;

		// Foreign keys list for subordinated tables
		private GXForeignKeyCollection subordTables;
		#endregion

		#region Constructor
		public GXTable()
		{
			// Takes the next id before incrementing, so the first table gets 1 and the second gets
			// 2.
			id = lastTableId++;
			indexes = new GXIndexCollection();
			superordTables = new GXForeignKeyCollection();
			subordTables = new GXForeignKeyCollection();
		}
		#endregion

		#region Properties 
		
		/// <summary>
		/// Indices of the table
		/// </summary>
		public GXIndexCollection Indexes
		{
			get { return indexes; }
			set { indexes = value; }
		}

		#endregion

		#region Abstract methods implementation

		/// <summary>
		/// Is it a Transaction?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsTransaction()
		{
			return false;
		}

		/// <summary>
		/// Is it a Data View?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsDataView()
		{
			return false;
		}

		/// <summary>
		/// Is it a Table?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsTable()
		{
			return true;
		}
  
		/// <summary>
		/// Is it a SubType Group?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsSubTypeGroup()
		{
			return false;
		}
    
		/// <summary>
		/// Is it a Report?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsReport()
		{
			return false;
		}

		/// <summary>
		/// Objects preffix
		/// </summary>
		public override string ObjPreffix
		{
			get
			{
				return "TBL";
			}
			// The setter ignores its value, so the prefix stays fixed whatever is assigned.
			set { }
		}

		/// <summary>
		/// Has indexes?
		/// </summary>
		public bool HasIndexes
		{
			get
			{
				// Derived from the collection, so any value given to the setter is discarded.
				return indexes.Count > 0;
			}
			set { }
		}
    
		/// <summary>
		/// Has superordinated tables?
		/// </summary>
		public bool HasSuperords
		{
			get
			{
				return superordTables.Count > 0;
			}
			set { }
		}
    
		/// <summary>
		/// Has subordinated tables?
		/// </summary>
		public bool HasSubords
		{
			get
			{
				return subordTables.Count > 0;
			}
			set { }
		}
    
		/// <summary>
		/// Collection of superordinated outcoming foreign keys
		/// </summary>
		public GXForeignKeyCollection SuperordTables
		{
			get { return superordTables; }
			// Assignments are ignored, so the collection created in the constructor is the one
			// always returned; add to it instead of replacing it.
			set {}
		}
    
		/// <summary>
		/// Collection of subordinated outcoming foreign keys
		/// </summary>
		public GXForeignKeyCollection SubordTables
		{
			get { return subordTables; }
			// Assignments are ignored, the same as for SuperordTables.
			set {}
		}
		#endregion

	}//end of class
}//end of namespace
