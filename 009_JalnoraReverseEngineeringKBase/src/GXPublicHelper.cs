/*
 * Works with a knowledge base in two ways. GetConnectionString builds a connection factory by late
 * binding and asks it for the connection string of a given path, and GetProvider pulls the
 * Provider value out of that string. The other methods only build SELECT * query strings, each
 * limited to MdlId=1 and, where a parameter is given, to the matching table, dataview or index id;
 * they run nothing themselves. Errors never escape GetConnectionString: they go to KBErrorHandler
 * and an empty string comes back, which GetProvider treats as no provider.
 */
using System;
using System.Reflection;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;

using Jalnora.Exceptions;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXPublicHelper.
	/// </summary>
	public class GXPublicHelper
	{
		public GXPublicHelper()
		{
		}

		public string GetConnectionString(string kbPath)
		{
			string connString = "";
			try
			{
				// Where COM can't activate the factory (as under Mono), the setting
				// "app.GXPublicFactory" names its class.
				string factoryType = Jalnora.ReverseEngineering.Config.Config.Get("app", "GXPublicFactory");
				// An empty setting resolves the COM ProgID; otherwise Type.GetType is told to
				// throw when the named type cannot be loaded, so a bad setting ends up in the
				// catch below.
				Type pubFactType = factoryType.Equals("") ? Type.GetTypeFromProgID("GXPublicFactory.ConnectionFactory") : Type.GetType(factoryType, true);
				object pubFactObj = Activator.CreateInstance(pubFactType);
				Object[] ctorArgs = new object[2];
				ctorArgs[0] = kbPath;
				ctorArgs[1] = 0;

				// One modifier covers the two arguments; marking index 1 true makes the second
				// argument, the 0, be passed by reference in the late-bound call.
				ParameterModifier[] mods = new ParameterModifier[1];
				mods[0] = new ParameterModifier(2);
				mods[0][1] = true;

				// Calls the factory's ConnectionString method with the path and 0; a value written
				// back into the by-ref slot of ctorArgs is not read here.
				connString = (string)pubFactType.InvokeMember("ConnectionString", BindingFlags.InvokeMethod, null, pubFactObj, ctorArgs, mods, null, null);
			}
			catch (Exception e) 
			{
				Exception ex = e;
				
				// InvokeMember wraps exceptions thrown by the target in a
				// TargetInvocationException, so one level is unwrapped to report the real cause.
				if (e.InnerException != null) 
				{
					ex = e.InnerException;
				}
				Jalnora.ReverseEngineering.KBase.KBErrorHandler.Instance.SendError("Error opening KB", ex);
			}

			return connString;
		}

		public string GetProvider(string kbPath)
		{
			string provider = "";
			string conn = this.GetConnectionString(kbPath);

			if (!conn.Equals(""))
			{
				// The 9 skips the length of "Provider=". For "Provider=P1;Data Source=x",
				// startBase is 9 and endBase is 11, giving "P1"; this holds only when the first
				// ';' ends the Provider entry.
				int startBase = conn.IndexOf("Provider=") + 9;
				int endBase = conn.IndexOf(";");

				provider = conn.Substring(startBase, endBase - startBase);
			}

			return provider;
		}

		public string GetKBPropertiesQueryString()
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM kbprop";
			return queryString;
		}

		public string GetTablesQueryString() 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM Table";
			queryString = queryString + " WHERE MdlId=1";
			return queryString;
		}

		public string GetTableAttributesQueryString(int tblId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM TblAtt";
			// Ids are appended as integers, so GetTableAttributesQueryString(5) yields "SELECT *
			// FROM TblAtt WHERE MdlId=1 AND TblId=5".
			queryString = queryString + " WHERE MdlId=1 AND TblId=" + tblId;
			return queryString;
		}

		public string GetTableIndexesQueryString(int tblId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM Index";
			queryString = queryString + " WHERE MdlId=1 AND ObjCls=7 AND ObjId=" + tblId;
			return queryString;
		}

		/// <summary>
		/// Overload of the table-index query that reads IdxAtt instead of Index, narrowed to one
		/// index of one table.
		/// </summary>
		public string GetTableIndexesQueryString(int tblId, int idxId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM IdxAtt";
			queryString = queryString + " WHERE MdlId=1 AND ObjCls=7 AND ObjId=" + tblId + " AND IdxId=" + idxId;
			return queryString;
		}

		public string GetAttributeInfo(int attId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM Attribute";
			queryString = queryString + " WHERE MdlId=1 AND AttId=" + attId;
			return queryString;
		}

		/// <summary>
		/// Superordinations and subordinations both read TblSubor; this one matches the table on
		/// the TblSubId column, the next one on TblId.
		/// </summary>
		public string GetSuperordinationsQueryString(int tblId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM TblSubor";
			queryString = queryString + " WHERE MdlId=1 AND TblSubId=" + tblId;
			return queryString;
		}

		public string GetSubordinationsQueryString(int tblId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM TblSubor";
			queryString = queryString + " WHERE MdlId=1 AND TblId=" + tblId;
			return queryString;
		}

		public string GetSubordinationDetailQueryString(int tblId, int subOrdPos) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM TblSubBy";
			queryString = queryString + " WHERE MdlId=1 AND TblId=" + tblId + " AND TblSubPos =" + subOrdPos;
			return queryString;
		}

		public string GetDataviewsQueryString() 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM Object";
			queryString = queryString + " WHERE ObjCls=6 AND MdlId=1";
			return queryString;
		}

		public string GetDataviewPlatformQueryString(int dvId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM DVPlat";
			queryString = queryString + " WHERE MdlId=1 AND DVId=" + dvId;
			return queryString;
		}

		public string GetDataviewsAttributesQueryString(int dvId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM DVAtt";
			queryString = queryString + " WHERE MdlId=1 AND DVId=" + dvId;
			return queryString;
		}

		public string GetDataviewIndexesQueryString(int dvId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM Index";
			queryString = queryString + " WHERE MdlId=1 AND ObjCls=6 AND IdxSrc=2 AND ObjId=" + dvId;
			return queryString;
		}

		public string GetDataviewIndexesPlatformQueryString(int dvId, int idxId) 
		{
			string queryString = "SELECT *";
			queryString = queryString + " FROM DVIdxPlat";
			queryString = queryString + " WHERE MdlId=1 AND DVId=" + dvId + " AND IdxId=" + idxId;
			return queryString;
		}

	}
}
