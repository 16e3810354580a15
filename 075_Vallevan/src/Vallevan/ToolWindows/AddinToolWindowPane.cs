/*
 * Hosts an AddinToolWindow inside a Visual Studio tool window pane and feeds it the shell's
 * selection changes. Initialize registers the pane with the shell selection monitor and stores the
 * returned cookie. OnSelectionChanged then passes the new hierarchy and selection container to the
 * control. Dispose uses that same cookie to unregister, so Initialize must have run first for the
 * cookie to be meaningful.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = System.IServiceProvider;

namespace Vallevan.ToolWindows
{
  [Guid("60b572d9-5bb5-427d-88b4-6084a38cc191")]
  public class AddinToolWindowPane : ToolWindowPane, IVsSelectionEvents
	{
		private AddinToolWindow control = null;
		/// <summary>
		/// Zero until AdviseSelectionEvents fills it in; Dispose hands it back to unregister.
		/// </summary>
		private uint m_cookieSelection = 0;

		public AddinToolWindowPane() : base((IServiceProvider)null)
		{
			this.Caption = "ValleVan Add-in Metadata";
			this.BitmapResourceID = 300;
			this.BitmapIndex = 1;
			this.control = new AddinToolWindow();
		}

    public AddinToolWindow ToolWindow
    {
      get
      {
        return control;
      }
    }

		protected override void Initialize()
		{
			base.Initialize ();
			SuscribeToSelection();
		}

		protected override void Dispose(bool disposing)
		{
			IVsMonitorSelection selection = GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
			// Unregisters with the cookie saved in SuscribeToSelection, so no more selection
			// callbacks reach this pane.
			selection.UnadviseSelectionEvents(m_cookieSelection);
			base.Dispose (disposing);
		}

    private void SuscribeToSelection()
    {
      IVsMonitorSelection selection = GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
      selection.AdviseSelectionEvents(this, out m_cookieSelection);
            
    }


    /// <summary>
    /// The shell shows whatever this returns as the pane's content, so the control built in the
    /// constructor is what the user sees.
    /// </summary>
    public override IWin32Window Window
    {
      get
      {
        return control;
      }
    }

    #region IVsSelectionEvents Members

    public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
    {
      // Only selection changes are handled, so UI-context changes are reported as not implemented.
      return VSConstants.E_NOTIMPL;
    }

    public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
    {
      return VSConstants.E_NOTIMPL;
    }

    public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
    {
      // Only the new-side arguments are forwarded, and the control's return value becomes this
      // callback's HRESULT.
      return control.OnSelectionChanged(pHierNew, pSCNew);
    }

    #endregion
  }
}
