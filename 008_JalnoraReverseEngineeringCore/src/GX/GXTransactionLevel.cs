using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.GX
{	
	/// <summary>
	/// One level of a transaction: its base table, its attributes and its nested sublevels, which
	/// make the transaction a tree.
	/// </summary>
	public class GXTransactionLevel
	{
		#region Internal variables
		// Transaction Level's base table in GX KB
		private GXTable                           baseTable;

		// List of attributes in the level
		private GXAttributeCollection             attributes;

		// List of sublevels in the level
		private GXTransactionLevelCollection      levels;
		#endregion

		#region Constructor
		public GXTransactionLevel()
		{
			// Stays null until a caller assigns it.
			baseTable = null;

			attributes = new GXAttributeCollection();
			levels = new GXTransactionLevelCollection();
		}		
		#endregion

		#region Properties
		
		/// <summary>
		/// Base table of the level
		/// </summary>
		public GXTable BaseTable
		{
			get { return baseTable; }
			set { baseTable = value; }
		}
    
		/// <summary>
		/// Collection of attributes in the transaction level
		/// </summary>
		public GXAttributeCollection Attributes
		{
			get { return attributes; }
			set { attributes = value; }
		}
    
		/// <summary>
		/// Transaction Level's collection of sublevels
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

	}//end of class
}//end of namespace
