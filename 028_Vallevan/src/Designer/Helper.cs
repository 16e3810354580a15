using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Text;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Vallevan.Metadata;
using Vallevan.Designer;
using Vallevan.WinHelper;
using Microsoft.Practices.EnterpriseLibrary.Security;

namespace Vallevan.Designer
{
	public class Helper
	{
		/// <summary>
		/// A single process-wide flag shared by every caller, with no locking.
		/// </summary>
		private static bool m_recording;

		/// <summary>
		/// create the array of paramentes without the first item
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static object[] ObjectsWithOutDataSet(object[] source)
		{
			// The first element, the dataset, is dropped; the source must hold at least one
			// element or the array size goes negative and creation throws.
			object[] realParameters = new Object[source.Length - 1];

			for (int i = 1; i < source.Length; i++)
			{
				realParameters[i - 1] = source[i];
			}
			return realParameters;
		}

		/// <summary>
		/// creates the names array of paramentes without the first item
		/// </summary>
		/// <param name="methodInfo"></param>
		/// <returns></returns>
		public static string[] GetParameterNamesWithOutDataSet(MethodInfo methodInfo)
		{
			ParameterInfo[] parameters = methodInfo.GetParameters();
			// Parameter names line up with ObjectsWithOutDataSet; the method must declare at least
			// one parameter.
			string[] parameterNames = new string[parameters.Length - 1];

			for (int i = 1; i < parameters.Length; i++)
			{
				parameterNames[i - 1] = parameters[i].Name;
			}
			return parameterNames;
		}


		/// <summary>
		/// Gets or sets if client core is recording actions
		/// </summary>
		public static bool Recording
		{
			get
			{
				return Helper.m_recording;
			}
			set
			{
				Helper.m_recording = value;
			}
		}
	}


	public class ShowMessageBox
	{
		/// <summary>
		/// ShowMessageBoxInfo
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="caption"></param>
		public static void ShowMessageBoxInfo(string msg, string caption)
		{
			// Always shows a modal box with only an OK button and the information icon.
			MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
