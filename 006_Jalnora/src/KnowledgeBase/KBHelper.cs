/*
 * Maps each GXClass value to a readable class name and to a short lowercase prefix. Two switches
 * cover the same set of values, and each throws ApplicationException for any value it does not
 * list. The methods share no state, so they can be called in any order.
 */
using System;
using Jalnora.KnowledgeBase.Transaction;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase
{
	public class KBHelper : IKbHelper
	{
		#region Helper class members

		/// <summary>
		/// Gives the name used for display. Most names spell out the enum member with spaces, for
		/// example StyleWorkPanel becomes "Style Work Panel".
		/// </summary>
		public string GetObjectClassName(GXClass gxClass)
		{
			switch (gxClass)
			{			
				// Transaction is named "Business Component" here, while its prefix below is "trn".
				case GXClass.Transaction:
					return "Business Component";
				case GXClass.Procedure:
					return "Procedure";
				// Report is named "Data Provider", while its prefix below stays "rpt".
				case GXClass.Report:
					return "Data Provider";
				case GXClass.Menu:
					return "Menu";
				case GXClass.WorkPanel:
					return "Work Panel";
				case GXClass.Attribute:
					return "Attribute";
				case GXClass.DataView:
					return "DataView";
				case GXClass.Table:
					return "Table";
				case GXClass.Folder:
					return "Folder";
				case GXClass.Model:
					return "Model";
				// SubtypeGroup is shown as "Group", with prefix "grp".
				case GXClass.SubtypeGroup:
					return "Group";
				case GXClass.Domain:
					return "Domain";				
				case GXClass.Prompt:
					return "Prompt";
				case GXClass.WebPanel:
					return "Web Panel";
				case GXClass.ExternalProgram:
					return "External Program";
				case GXClass.Module:
					return "Module";
				case GXClass.MenuBar:
					return "Menu Bar";
				case GXClass.StyleTransaction:
					return "Style Transaction";
				case GXClass.StyleProcedure:
					return "Style Procedure";
				case GXClass.StyleReport:
					return "Style Report";
				case GXClass.StyleWorkPanel:
					return "Style Work Panel";
				case GXClass.StylePrompt:
					return "Style Prompt";
				case GXClass.StyleWebPanel:
					return "Style Web Panel";
				case GXClass.StyleMenuBar:
					return "Style MenuBar";
				case GXClass.Theme:
					return "Theme";
				case GXClass.SDT:
					return "Structure Data Type";
				default:
					// Any GXClass value not listed above ends here, and the message includes that
					// value.
					throw new System.ApplicationException(String.Format("Unexpected GXClass value: {0}", gxClass));
			}
		}

		/// <summary>
		/// The prefixes are not all unique, so a prefix alone cannot always give back the GXClass
		/// value.
		/// </summary>
		public string GetObjectClassPrefix(GXClass gxClass)
		{
			switch (gxClass)
			{			
				case GXClass.Transaction:
					return "trn";
				case GXClass.Procedure:
					return "prc";
				case GXClass.Report:
					return "rpt";
				case GXClass.Menu:
					return "mnu";
				case GXClass.WorkPanel:
					return "wkp";
				case GXClass.Attribute:
					return "att";
				case GXClass.DataView:
					return "dv";
				case GXClass.Table:
					return "tbl";
				case GXClass.Folder:
					return "fld";
				case GXClass.Model:
					return "mod";
				case GXClass.SubtypeGroup:
					return "grp";
				// Domain gets "att", the same prefix as Attribute.
				case GXClass.Domain:
					return "att";
				case GXClass.Prompt:
					return "pmt";
				case GXClass.WebPanel:
					return "wbp";
				case GXClass.ExternalProgram:
					return "xpg";
				// Module gets "mod", the same prefix as Model.
				case GXClass.Module:
					return "mod";
				case GXClass.MenuBar:
					return "mbr";
				// Each style prefix is "s" plus the prefix of its base class, for example "trn"
				// becomes "strn" and "mbr" becomes "smbr".
				case GXClass.StyleTransaction:
					return "strn";
				case GXClass.StyleProcedure:
					return "sprc";
				case GXClass.StyleReport:
					return "srpt";
				case GXClass.StyleWorkPanel:
					return "swkp";
				case GXClass.StylePrompt:
					return "spmt";
				case GXClass.StyleWebPanel:
					return "swbp";
				case GXClass.StyleMenuBar:
					return "smbr";
				case GXClass.Theme:
					return "thm";
				case GXClass.SDT:
					return "sdt";
				default:
					throw new System.ApplicationException(String.Format("Unexpected GXClass value: {0}", gxClass));
			}
		}

		#endregion
	}

}
