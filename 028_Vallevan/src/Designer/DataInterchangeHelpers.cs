#region Using directives

using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;

using Vallevan.Metadata;
using Vallevan.ActionLogger;

#endregion

namespace Vallevan.Designer
{
	/// <summary>
	/// Authorization related handler code.
	/// </summary>
	public class AuthorizationManager
    {
        /// <summary>
        /// Authorizes the current principal for the given permission.
        /// </summary>
        /// <returns>true if authotization is 
        /// ok.</returns>
        public static bool Authorize(string permission)
        {
            Microsoft.Practices.EnterpriseLibrary.Security.IAuthorizationProvider authProv = null;
            if(framework != null && System.IO.File.Exists(config) == true)
            {
                Type type = framework.GetFrameworkObjectType("EnterpriseLibrary");
                if(type != null)
                {
                    // The framework type must expose a static "Instance" field whose object has a
                    // parameterless GetAuthorizationProvider method.
                    System.Reflection.FieldInfo fld = type.GetField("Instance");
                    object obj = fld.GetValue(null);
                    System.Reflection.MethodInfo mi = obj.GetType().GetMethod("GetAuthorizationProvider");
                    authProv = (Microsoft.Practices.EnterpriseLibrary.Security.IAuthorizationProvider) mi.Invoke(obj, null);
                    if(authProv != null)
                        return authProv.Authorize(System.Threading.Thread.CurrentPrincipal, permission);
                }
            }
            // Authorization is granted when there is no framework, the config file is missing, the
            // type is not found or no provider is returned.
            return true;
        }
		/// <summary>
		/// Path to the framework configuration file.
		/// </summary>
		public static string config = "";
		/// <summary>
		/// Business framework that provides the authorization provider.
		/// </summary>
		public static BusinessFramework framework = null;
	}
	/// <summary>
	/// Base functions for data manipulation: update updatables maintaining
	/// row states, insert and clear, setting rows values.
	/// </summary>
	public class DataInterchange
	{
		/// <summary>
		/// Performs an update on a dataset. Exceptions are catched.
		/// </summary>
		public static bool DataUpdate(IDataAdapter da, DataSet ds, string caption)
		{
			// Snapshot taken before Update, because a successful Update accepts the row changes
			// and the logged "before" state would otherwise lose its pending edits.
			DataSet dsBefore = ds.Copy();
			try
			{
				da.Update(ds);
				if(Helper.Recording) Logger.Instance.Log(new UpdateInformation(da.GetType().FullName, dsBefore, ds.Copy()));
				return true;
			}
			catch(Exception e)
			{
				// Failures are shown to the user and reported through the return value, never
				// rethrown.
				ShowMessageBox.ShowMessageBoxInfo(e.Message, caption);
				if(Helper.Recording) Logger.Instance.Log(new UpdateInformation(da.GetType().Name, dsBefore, ds.Copy(), e.GetType().FullName));
				return false;
			}
		}
		/// <summary>
		/// Sets a strongly typed value, retrieved from string argument.
		/// </summary>
		public static void SetRowValue(DataRow dr, string colName, string strValue, VallevanType dataType)
		{
			// Parsing uses the current culture; out-of-range text throws, e.g. "40000" overflows
			// Short. Types not listed store the raw string.
			if(dataType == VallevanType.Short)
				dr[colName] = Int16.Parse(strValue);
			else if(dataType == VallevanType.Double)
				dr[colName] = Double.Parse(strValue);
			else if(dataType == VallevanType.Date || dataType == VallevanType.DateTime)
				dr[colName] = DateTime.Parse(strValue);
			else if(dataType == VallevanType.Int)
				dr[colName] = Int32.Parse(strValue);
			else if(dataType == VallevanType.Decimal)
				dr[colName] = Decimal.Parse(strValue);
			else if(dataType == VallevanType.Long)
				dr[colName] = Int64.Parse(strValue);
			else if(dataType == VallevanType.Boolean)
				dr[colName] = Boolean.Parse(strValue);
			else
				dr[colName] = strValue;
		}
	}
}
