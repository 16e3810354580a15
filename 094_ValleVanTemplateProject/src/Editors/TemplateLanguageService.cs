using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace ValleVan.TemplateProject.Editors
{
	/// <summary>
	/// The language of template files (.dkt), under the GUID the editor asks the expansion manager
	/// about; it colours nothing of its own.
	/// </summary>
	[Guid("CC2FEB45-BAE1-46B0-A5C1-A051DB7CE6A4")]
	public class TemplateLanguageService : IVsLanguageInfo
	{
		public int GetLanguageName(out string bstrName)
		{
			bstrName = "DKT";
			return VSConstants.S_OK;
		}

		public int GetFileExtensions(out string pbstrExtensions)
		{
			pbstrExtensions = ".dkt";
			return VSConstants.S_OK;
		}

		public int GetColorizer(IVsTextLines pBuffer, out IVsColorizer ppColorizer)
		{
			ppColorizer = null;
			return VSConstants.E_NOTIMPL;
		}

		public int GetCodeWindowManager(IVsCodeWindow pCodeWin, out IVsCodeWindowManager ppCodeWinMgr)
		{
			ppCodeWinMgr = null;
			return VSConstants.E_NOTIMPL;
		}
	}
}
