/*
 * Holds enum codes and column names for the Object, Attribute and TrnStructure tables, and builds
 * the SQL text used to read them. Enum values are explicit integers, and the query methods insert
 * them, or the given ids, directly into the query string.
 */
using System;
namespace Jalnora.ReverseEngineering.Core.GX
{
	public abstract class GXPublicHelper
	{
		#region Enums

		public enum ObjectTypes
		{
			Transaction	= 0,
			DataView	= 6,
			Table		= 7,
			Folder		= 8
		}

		public enum TransactionItemTypes
		{
			Level		= 0,
			Attribute	= 1
		}

		public enum AttributeDataTypes
		{
			Numeric		= 4,
			Character	= 5,
			Date		= 6,
			LongVarChar	= 8,
			DateTime	= 12,
			VarChar		= 13,
		}

		public enum AttributeTypes
		{
			Primary				= 1,
			Secondary			= 2,
			Inferred			= 3,
			VerticalFormula		= 4,
			HorizontalFormula	= 5,
		}

		public enum TransactionTypes
		{
			Measure		= 2,
			Dimension	= 4,
		}
		#endregion

		#region Structs
		
		public struct TableColumnIndex 
		{
			/// <summary>
			/// ObjCls through ObjTblAssc are numbered 1 to 7 in the same order that
			/// SelectObjectsQuery lists its columns, so they are 1-based positions in that result.
			/// </summary>
			public enum Object : int
			{
				ObjCls		= 1,
				ObjId		= 2,
				ObjNam		= 3 ,
				ObjOwner	= 4,
				ObjDsc		= 5,
				ObjTyp		= 6,
				ObjTblAssc	= 7	
			}
	
			public enum Attribute  : int
			{
				AttId	= 1,
				AttNam	= 2,
				AttDsc	= 3,
				AttTyp	= 4,
				AttCls	= 5,
				AttLen	= 6,
				AttDec	= 7,
				AttIdSup= 8
			}

			public enum TrnStructure : int
			{
				TrnId		= 1,
				TrnLvlId	= 2,
				TrnItmTyp	= 3,
				TrnItmId	= 4,
				TrnItmIskey	= 5
			}		
		}

		/// <summary>
		/// Column name constants for the Object table, spelled as they appear in
		/// SelectObjectsQuery.
		/// </summary>
		public struct TableColumnName
		{
			public struct Object
			{
				public const string ObjCls = "ObjCls";
				public const string ObjId = "ObjId";
				public const string ObjNam = "ObjNam";
				public const string ObjOwner = "ObjOwner";
				public const string ObjDsc = "ObjDsc";
				public const string ObjTyp = "ObjTyp";
				public const string ObjTblAssc = "ObjTblAssc";
			}
		}


		#endregion
	
		#region Methods

		/// <summary>
		/// Returns a fixed query. The enum casts produce " WHERE ObjCls=0 OR ObjCls=7 OR ObjCls=6
		/// OR ObjCls=8" for transactions, tables, dataviews and folders.
		/// </summary>
		public static string SelectObjectsQuery()
		{
			string qry = "SELECT ObjCls, ObjId, ObjNam, ObjOwner, ObjDsc, ObjTyp, ObjTblAssc";
			qry += " FROM Object";
			qry += " WHERE ObjCls=" + (int)GXPublicHelper.ObjectTypes.Transaction;
			qry += " OR ObjCls=" + (int)GXPublicHelper.ObjectTypes.Table;
			qry += " OR ObjCls=" + (int)GXPublicHelper.ObjectTypes.DataView;
			qry += " OR ObjCls=" + (int)GXPublicHelper.ObjectTypes.Folder;
			return qry;
		}

		/// <summary>
		/// Appends the id as decimal text; for example, trnId 42 gives "SELECT * FROM TrnStructure
		/// WHERE TrnId=42".
		/// </summary>
		public static string SelectTRNStructureQuery(int trnId)
		{
			string qry = "SELECT * FROM TrnStructure WHERE TrnId=" + trnId;
			return qry;
		}

		public static string SelectAttributeQuery(int attId)
		{
			string qry = "SELECT * FROM Attribute WHERE AttId=" + attId;
			return qry;
		}

		#endregion

	}
}
