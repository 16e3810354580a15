using System.Xml.Serialization;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.GX
{	
	/// <summary>
	/// Transaction object of the knowledge base model, made of a base table and a tree of levels.
	/// </summary>
	public class GXTransaction : GXObjectWAttributes
	{
		#region Internal variables
		// Transaction's base table in GX KB
		private GXTable baseTable;

		// List of levels in the transaction
		private GXTransactionLevelCollection levels;
		#endregion

		#region Constructor
		public GXTransaction()
		{
			// Stays null until a caller assigns it.
			baseTable = null;
			levels = new GXTransactionLevelCollection();
		}		
		#endregion

		#region Properties 

		/// <summary>
		/// Base table of the transaction
		/// </summary>
		[XmlIgnoreAttribute()]
		public GXTable BaseTable
		{
			get { return baseTable; }
			set { baseTable = value; }
		}

		/// <summary>
		/// Transaction's collection of levels
		/// </summary>
		public GXTransactionLevelCollection Levels
		{
			get { return levels; }
			set { levels = value; }
		}
		
		/// <summary>
		/// Has sub-Levels?
		/// </summary>
		public bool HasSubLevels
		{
			get
			{
				// Throws if Levels was set to null.
				return (levels.Count > 0); 
			}
			set { }
		}
		#endregion

		#region Abstract methods implementation

		/// <summary>
		/// Is it a Transaction?
		/// </summary>
		/// <returns>true or false</returns>
		public override bool IsTransaction()
		{
			return true;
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
			return false;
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
				return "TRN";
			}
			// The setter ignores its value, so the prefix stays fixed whatever is assigned.
			set { }
		}
		#endregion

	}//end of class
}//end of namespace
