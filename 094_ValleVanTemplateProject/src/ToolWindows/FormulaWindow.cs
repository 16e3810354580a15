/*
 * Hosts a Visual Studio code editor inside a Windows Forms tool window so the formula of the
 * attribute selected in the IDE can be edited. On load, AddLines creates a text buffer, listens to
 * its line events and binds a language service to it. CreateCodeWindow then wraps that buffer in a
 * code window whose native window lives in panel1 and is kept at the panel's size. Selection
 * events load the chosen attribute's formula through SetText, and OnChangeLineText writes edits
 * back, with m_bIgnoreChanges keeping the first from triggering the second. The first window-frame
 * notification attaches a FormulaManager as a command filter on the editor view.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using Microsoft.VisualStudio.TextManager.Interop;
using TxtBuf = Microsoft.VisualStudio.TextManager.Interop;
using TxtMan = Microsoft.VisualStudio.TextManager.Interop;
using VSConstants = Microsoft.VisualStudio.VSConstants;


namespace ValleVan.TemplateProject.ToolWindows
{
	/// <summary>
	/// Tool window that edits the formula of the selected attribute.
	/// </summary>
	[
	Guid("e3b3bab3-f271-479e-a703-543d090df5f9"),
	]
	public class FormulaWindow : UserControl, 
							Microsoft.VisualStudio.Shell.Interop.IVsWindowPane, 
							Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents, 
							Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget,
							Microsoft.VisualStudio.TextManager.Interop.IVsTextLinesEvents,
							Microsoft.VisualStudio.Shell.Interop.IVsToolboxUser
	{
		/// <summary>
		/// Win32 call that moves and sizes a native window; ResizeCodeWindow uses it to fit the
		/// embedded editor to panel1.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool SetWindowPos( IntPtr hWnd, IntPtr hWndInsertAfter, int X,
			int Y, int cx, int cy, uint uFlags );
		/// <summary>
		/// Set by the package right after CreateToolWindow; the constructor starts it at null.
		/// </summary>
		IVsWindowFrame m_windowFrame = null;
		/// <summary>
		/// Provider received through IVsWindowPane.SetSite. It is used to site the text buffer and
		/// the code window pane, and GetVsService queries it.
		/// </summary>
		private Microsoft.VisualStudio.OLE.Interop.IServiceProvider vsServiceProvider;
		private LinkLabel linkLabel2;
		private Panel panel1;

		public FormulaWindow()
		{
			InitializeComponent();
			this.Frame = null;
		}

		/// <summary>
		/// Creates the editor's text buffer through the shell's local registry and keeps it in
		/// m_Lines, which SetText, OnChangeLineText and CreateCodeWindow all read. It then
		/// subscribes this window to the buffer's line events, sites the buffer with the stored
		/// provider and binds it to a language service by a fixed GUID.
		/// </summary>
		public void AddLines()
		{
			// Create an instance of a text buffer through the local registry.
			ILocalRegistry localRegistry = (ILocalRegistry)
				TemplateProject.Package.GetUIService(typeof(SLocalRegistry));

			Guid uniqueiD = typeof(IVsTextLines).GUID;
			IntPtr unknown = IntPtr.Zero;

			ErrorHandler.ThrowOnFailure(localRegistry.CreateInstance(
				typeof(VsTextBufferClass).GUID,
				null,
				ref uniqueiD,
				(uint)Microsoft.VisualStudio.OLE.Interop.CLSCTX.CLSCTX_INPROC_SERVER, out unknown));
            
			this.m_Lines = Marshal.GetObjectForIUnknown(unknown) as IVsTextLines;
			uint m_Cookie;
			Microsoft.VisualStudio.OLE.Interop.IConnectionPointContainer container =
				m_Lines as Microsoft.VisualStudio.OLE.Interop.IConnectionPointContainer;
			Guid IID_LinesEvents = typeof(IVsTextLinesEvents).GUID;
			Microsoft.VisualStudio.OLE.Interop.IConnectionPoint point;
			container.FindConnectionPoint(ref IID_LinesEvents,out point);
			// After Advise, the buffer's line edits arrive in OnChangeLineText and
			// OnChangeLineAttributes.
			point.Advise(this,out m_Cookie);

			Microsoft.VisualStudio.OLE.Interop.IObjectWithSite iobjWithSite = m_Lines as Microsoft.VisualStudio.OLE.Interop.IObjectWithSite;
			iobjWithSite.SetSite(vsServiceProvider);

			Guid cs = new Guid("06122DC0-1806-4492-9CBA-7E3FED681EDB"); 
			m_Lines.SetLanguageServiceID(ref cs);
			return;
		}

		/// <summary>
		/// The buffer must exist before CreateCodeWindow calls SetBuffer with m_Lines. The resize
		/// comes last because it needs the handle that CreateCodeWindow stores.
		/// </summary>
		public void AddCodeWindow()
		{

			this.AddLines();
			this.CreateCodeWindow();

			//we resize the core window to the proper size.
			this.ResizeCodeWindow();
		}

		public void ResizeCodeWindow()
		{
			// Window handle 0 is HWND_TOP, and flags 0 apply both position and size. The editor is
			// placed at the panel's corner with the panel's size, which is 336 by 336 in the
			// designer layout.
			SetWindowPos(m_Handle, (IntPtr)0,0, 0, this.panel1.Width, this.panel1.Height, 0);
		}

		/// <summary>
		/// Subscribes to selection events, creates a code window through the local registry and
		/// attaches m_Lines as its buffer. It then sites the window as a pane and creates its
		/// native window as a child of panel1. The resulting handle goes to m_Handle for
		/// ResizeCodeWindow and CoreWindow.
		/// </summary>
		private void CreateCodeWindow()
		{

			this.AdviseGlobalSelection();

			// Create an instance of the VsCodeWindow through the local registry.
			ILocalRegistry localRegistry = (ILocalRegistry)
				TemplateProject.Package.GetUIService(typeof(SLocalRegistry));

			Guid uniqueiD = typeof(IVsCodeWindow).GUID;
			IntPtr unknown = IntPtr.Zero;

			ErrorHandler.ThrowOnFailure(localRegistry.CreateInstance(
					typeof(VsCodeWindowClass).GUID,
					null,
					ref uniqueiD,
					(uint)Microsoft.VisualStudio.OLE.Interop.CLSCTX.CLSCTX_INPROC_SERVER, out unknown));
            
			// Create an view of the file
			Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow codeWindow =
				Marshal.GetObjectForIUnknown(unknown) as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow;

			// Create a new Document using the empty buffer

			if(codeWindow!=null) 
			{
				codeWindow.SetBuffer(m_Lines);
			}

			// Get the core window as per instructions, and display it in the panel.
			this.m_corePane = codeWindow as Microsoft.VisualStudio.Shell.Interop.IVsWindowPane;
			m_corePane.SetSite(vsServiceProvider);
			IntPtr hWnd;
			// The pane is first created at the whole control's width and height; ResizeCodeWindow
			// then sets it to the panel's size.
			m_corePane.CreatePaneWindow(this.panel1.Handle, 0, 0, 
				this.Width, this.Height, out hWnd);

			this.m_Handle = hWnd;
		}

		//Because of a problem with the Tool IDE implementation I had to force this code.
		private void AdviseGlobalSelection() 		
		{ 		
			// cPendingWindowActivates counts live subscriptions. An existing one is dropped first,
			// so repeated calls leave exactly one registered cookie: a second call goes 1 to 0 in
			// Unadvise and back to 1 here.
			if (cPendingWindowActivates > 0) 	
			{ 			
				this.UnadviseGlobalSelection(); 		
			} 		
			cPendingWindowActivates++; 

			Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection
				monitor = (Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection)
				TemplateProject.Package.GetUIService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection));
			// UnadviseGlobalSelection later passes this cookie back to stop the notifications.
			monitor.AdviseSelectionEvents(this, out this.cookie); 
		} 		

		private void UnadviseGlobalSelection() 		
		{ 			
			cPendingWindowActivates--; 
			Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection
				monitor = (Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection)
				TemplateProject.Package.GetUIService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection));
			monitor.UnadviseSelectionEvents(this.cookie); 		
		} 

		#region Own Class Overriden Methods
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in the shown code, so only the base disposal does any
			// work.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion Class Overriden Methods


		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// linkLabel2
			// 
			this.linkLabel2.AutoSize = true;
			this.linkLabel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.linkLabel2.Location = new System.Drawing.Point(261, 0);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(75, 13);
			this.linkLabel2.TabIndex = 1;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "Formula Builder";
			this.linkLabel2.Visible = false;
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Location = new System.Drawing.Point(0, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(336, 336);
			this.panel1.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(261, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Formula for: ";
			// 
			// FormulaWindow
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.linkLabel2);
			this.Name = "MyToolWindow";
			this.Size = new System.Drawing.Size(336, 352);
			this.Resize += new System.EventHandler(this.MyToolWindow_Resize);
			this.Load += new System.EventHandler(this.MyToolWindow_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Designer generated code

		#region Example Code
		private void button1_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(this, "We are inside " + this.ToString() + ".button1_Click()", "My Tool Window");
		}
		#endregion Example Code

		/// <summary>
		/// Queries the pane's service provider by the type's GUID for IUnknown and wraps the
		/// returned pointer in a managed object. A failed HRESULT becomes a COMException that names
		/// the type. SetSite must have run first.
		/// </summary>
		public object GetVsService(Type serviceType)
		{
			Guid service = serviceType.GUID;
			Guid riid = VSConstants.IID_IUnknown;
			IntPtr ppvObject = IntPtr.Zero;
			int hr = this.vsServiceProvider.QueryService(ref service, ref riid, out ppvObject);
			if (ErrorHandler.Failed(hr))
				throw new System.Runtime.InteropServices.COMException(string.Format("Failed to get Service: {0}", serviceType.Name), hr);

			return Marshal.GetObjectForIUnknown(ppvObject);
		}

		#region IVsWindowPane
		// If we implement the IVsWindowPane interface, we are able to embbed this window inside the Tool Window of 
		// Visual Studio. 
		IVsWindowPane m_corePane = null;

		int IVsWindowPane.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
		{
			// AddLines and CreateCodeWindow read this provider when the control loads.
			this.vsServiceProvider = serviceProvider;
			return VSConstants.S_OK;
		}

		int IVsWindowPane.TranslateAccelerator(Microsoft.VisualStudio.OLE.Interop.MSG[] lpmsg)
		{
			// Accelerator keys go to the embedded code window, so the editor sees its keyboard
			// shortcuts first.
			return m_corePane.TranslateAccelerator(lpmsg);
		}

		int IVsWindowPane.SaveViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
		{
			return VSConstants.S_OK;
		}

		int IVsWindowPane.LoadViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
		{
			return VSConstants.S_OK;
		}

		int IVsWindowPane.GetDefaultSize(Microsoft.VisualStudio.OLE.Interop.SIZE[] size)
		{
			// A 150 by 150 default is written only when the caller's array has at least one slot.
			if (size.Length >= 1)
			{
				size[0].cx = 150;
				size[0].cy = 150;
			}
			return VSConstants.S_OK;
		}

		int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
		{
			// Reparents this control under the frame's window and reports this control's own
			// handle as the pane window.
			Microsoft.VisualStudio.Win32Methods.SetParent(this.Handle, hwndParent);
			hwnd = this.Handle;
			// The size is cx minus x by cy minus y; for example, x=0 and cx=400 give a width of
			// 400.
			this.Size = new Size(cx - x, cy - y);
			return VSConstants.S_OK;
		}

		int IVsWindowPane.ClosePane()
		{
			return VSConstants.S_OK;
		}

		#endregion IVsWindowPane

		#region Methods
		private void MyToolWindow_Load(object sender, System.EventArgs e)
		{
			// The editor is built only once the package instance exists. The window then stays
			// disabled until a selection offers a declarable attribute.
			if (TemplateProject.Package!=null)
			{
                this.AddLines();
				this.AddCodeWindow();
				this.Enabled = false;
			}
		}

		private void MyToolWindow_Resize(object sender, System.EventArgs e)
		{
			// panel1 is anchored on all four sides, so it grows with the control and the editor
			// window follows it here.
			this.ResizeCodeWindow();
		}

		#endregion Methods
		
		#region Properties
		public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame Frame
		{
			get{return this.m_windowFrame;}
			set{m_windowFrame = value;}
		}

		#region IVsSelectionEvents
		public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, 
			IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, 
			IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, 
			ISelectionContainer pSCNew)
		{
			// Cleared on every selection change, so the package enables its show-formula command
			// only while an attribute is selected under a knowledge-base hierarchy.
			TemplateProject.FormulaVisible = false;
#pragma warning disable
			Interop.Vallevan.IGxKnowledgeBaseAccesor iKBA = pHierNew as Interop.Vallevan.IGxKnowledgeBaseAccesor;
#pragma warning restore
			if(iKBA != null)
			{
				if(m_Manager != null)
				{
					m_Manager.KB=iKBA;
				}

                object[] pobjs = new object[1];
				// Reads only the first selected object into a one-slot array.
				pSCNew.GetObjects((uint)Microsoft.VisualStudio.Shell.Interop.Constants.GETOBJS_ALL, 1, pobjs);

				// Replaced even when the result is null, which makes CanDeclare false and stops
				// later edits from reaching the previous attribute.
				m_Attribute = pobjs[0] as Interop.Vallevan.IGxComAttribute;
				GC.KeepAlive(m_Attribute);
				if(m_Attribute != null)
				{
					// Set for any attribute, including one that CanDeclare rejects just below.
					TemplateProject.FormulaVisible = true;

					if(this.CanDeclare()) 
					{
						// SetText suppresses the write-back, so loading the formula does not
						// immediately store it again.
						this.SetText(m_Attribute.Formula);
						this.label1.Text = "Formula For:" + m_Attribute.Name;
						this.Enabled=true;
					}
					else
					{
						this.label1.Text = "Formula For:";
						this.Enabled=false; 
						// Dropping the attribute keeps later buffer edits from being written
						// anywhere.
						m_Attribute = null;
					}

				}
			}
			return VSConstants.S_OK;
		}

		public void SetText(string text)
		{
			if(this.m_Lines != null)
			{
				m_bIgnoreChanges=true;
				TxtBuf.IVsTextBuffer buffer = (TxtBuf.IVsTextBuffer) this.m_Lines;
				int iLines;
				buffer.GetLineCount(out iLines);
				int length=0;
				// For example, 3 lines whose last line has 12 characters give the span from 0,0 to
				// 2,12.
				buffer.GetLengthOfLine(iLines-1, out length);
				TxtMan.TextSpan []m_aSpan = null;
				this.m_Lines.ReplaceLines(0,0,iLines-1,length,Marshal.StringToBSTR(text),text.Length,m_aSpan);


				m_bIgnoreChanges=false;
			}
		}

		public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
		{
			return VSConstants.S_OK;
		}

		public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
		{
			// See if this is our window being opened, self-registered command
			if ((elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame) && !m_initialized)
			{
				// m_initialized is static, so only the first window-frame notification across all
				// FormulaWindow instances builds the manager.
				m_initialized=true;
				Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = varValueNew as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
				if (frame != null)
				{
					Guid clsid = VSConstants.GUID_TextEditorFactory;
					frame.SetGuidProperty(-4011, ref clsid);
					Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget iCmd;
					Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow codeWin = this.m_corePane as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow;
					Microsoft.VisualStudio.TextManager.Interop.IVsTextView view;
					codeWin.GetPrimaryView(out view);

					// Uses the code window's primary view, so CreateCodeWindow must already have
					// run.
					this.m_Manager = new ValleVan.TemplateProject.ToolWindows.FormulaManager(view, this.m_Lines);
					// The manager joins the view's command chain, and the previous target returned
					// in iCmd is handed to it as NextCommandTarget.
					view.AddCommandFilter(m_Manager,out iCmd);
					m_Manager.NextCommandTarget = iCmd;
				}
			}

			return 0;
		}

		// Equivalent of ReDispatchCommand(Microsoft::VisualStudio::OLE::Interop::IOleCommandTarget^ target, WINDOWS::Forms::Keys keys)  ... basically to process messages scoped
		// to the editor and not to ourselves
        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			// Commands sent to this window are passed unchanged to the embedded code window, and
			// its result is returned.
			Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget target = m_corePane as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
			return target.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}

		// Equivalent of NextCommandDispatch( Microsoft::VisualStudio::OLE::Interop::IOleCommandTarget ^ ioct, System::Windows::Forms::Keys keys )

        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Status queries are passed to the code window in the same way.
			Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget target = m_corePane as Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
			return target.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
		}

		#endregion IVsSelectionEvents

		private void button1_Click_1(object sender, System.EventArgs e)
		{
		
		}

		public IntPtr CoreWindow
		{
			// The editor's native handle stored by CreateCodeWindow; it is zero until then.
			get{return m_Handle;}
		}

		public bool CanDeclare()
		{
			int nSuper=0;
			// A formula is editable only for a selected, non-key attribute whose SuperTypeID is 0
			// and whose type is not gxtRallyTask. The checks stop at the first failure, so nothing
			// is read from a null attribute.
			return 
				(this.m_Attribute != null) && 
				(!this.m_Attribute.Key)&&
				((nSuper=this.m_Attribute.SuperTypeID)==0) && 
				(this.m_Attribute.Type!=Interop.Vallevan.GxType.gxtRallyTask)
			;
		}

		#endregion Properties

		#region Internal Members
		IntPtr m_Handle;
		IVsTextLines m_Lines;
		
		private System.ComponentModel.Container components=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private uint cookie; 		
		/// <summary>
		/// Count of registered selection subscriptions; it is 1 after each AdviseGlobalSelection
		/// call.
		/// </summary>
		private int cPendingWindowActivates; 
		private Interop.Vallevan.IGxComAttribute m_Attribute;

		
		//IVsTextLinesEvents
		public void OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
		{
			// After a line change, copies the whole buffer into the attribute's Formula, but only
			// for a declarable attribute and not while SetText is running. Any exception from the
			// buffer or the attribute is caught and discarded.
			try
			{
				if(this.CanDeclare()&&!m_bIgnoreChanges)
				{
					TxtBuf.IVsTextBuffer buffer = (TxtBuf.IVsTextBuffer) this.m_Lines;
					int iLines;
					buffer.GetLineCount(out iLines);
					int length=0;
					buffer.GetLengthOfLine(iLines-1, out length);
					string sText;
					this.m_Lines.GetLineText(0,0,iLines-1,length,out sText);
					m_Attribute.Formula = sText;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// True only during SetText; while it is set, OnChangeLineText skips the write-back.
		/// </summary>
		private bool m_bIgnoreChanges=false;
		public void OnChangeLineAttributes(int iFirstLine, int iLastLine)
		{			
		}

		//IVsToolboxUser
		public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
		{
			// Returns 0 (S_OK) without inspecting the data object.
			return 0;
		}

		public int ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
		{
			return 0;
		}

		FormulaManager m_Manager;
		/// <summary>
		/// Shared by every instance and never reset, so it stays set once the first frame
		/// notification has been handled.
		/// </summary>
		private static bool m_initialized=false;

		#endregion Internal Members

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}
	}
}
