/*
 * Hosts a tree editor that lists an add-in definition's output projects, with an Id column and a
 * Type column edited through a drop-down. LoadProjects wraps each stored output project in a
 * UIAdapters.Project and adds it as a root SimpleOutputProjectNode. Flush later walks the root
 * nodes and writes their inner projects back onto the same definition, so LoadProjects must run
 * first. Visual Studio commands reach the editor through IOleCommandTarget: QueryStatus reports
 * which commands are enabled, and Exec deletes nodes or adds a new project. The Dirty setter
 * pushes changes out to the owning EditProjectsDialog's designer and pane.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Jalnora.Common.Controls.Editors;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors.Repository;
using Microsoft.VisualStudio;
using Vallevan.AddIns.Helper;
using Vsip.CalviZo.StructEditor;

namespace Vsip.CalviZo
{
	public class ListProjectsEditor :  Jalnora.Common.Controls.Editors.StructEditor, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
	{
		public ListProjectsEditor()
		{
			InitializeComponent();

			// State icons set on nodes are drawn from imageList1, which InitializeComponent fills
			// from the embedded resources.
			TreeList.StateImageList=this.imageList1;

			this.NodeAdded += delegate(object sender, StructNodeEventArgs e) { ListProjectsEditor_NodeAdded(e.Node); };
			this.NodeDeleted += delegate(object sender, StructNodeEventArgs e) { ListProjectsEditor_NodeDeleted(e.Node); };


			this.AddColumn("Id", 300);
			this.AddColumn("Type", 300);

			// The Type column uses a combo whose text box is hidden, so a value can only be picked
			// from the list, never typed. The values come from the ProjectType enum, and
			// SimpleOutputProjectNode.AfterTextChange parses the chosen text back with Enum.Parse,
			// so entries must stay valid ProjectType names.
			RepositoryItemComboBox cb=new RepositoryItemComboBox();
			TreeList.RepositoryItems.Add(cb);
			cb.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

			LoadTypeCombo(cb, typeof(ProjectType));
			// Editor focus is allowed only while the list is open: QueryPopUp switches
			// AllowFocusEditor on and CloseUp switches it off again.
			cb.CloseUp +=new DevExpress.XtraEditors.Controls.CloseUpEventHandler(datatypeCombo_CloseUp);
			cb.QueryPopUp +=new CancelEventHandler(datatypeCombo_QueryPopUp);
			cb.ValidateOnEnterKey = false;
			SetColumnEditor("Type", cb);
		}

		/// <summary>
		/// Returning false for the Type column keeps automatic editing on for the combo; every
		/// other column follows the base rule.
		/// </summary>
		public override bool CancelAutomaticEdit(DevExpress.XtraTreeList.Columns.TreeListColumn column)
		{
			if (column.Name == "Type") 
				return false;
			return base.CancelAutomaticEdit (column);
		}

		[ComVisible(false)]
		public enum CodeClass 
		{
 			Code, Other 
		}

		/// <summary>
		/// Image indices handed to CmdSetIcon and CollectionDefinition; OutputProjectNode uses
		/// VallevanIcon, BCIcon, DataProviderIcon, AllIcon and EnumIcon for its template
		/// collections.
		/// </summary>
		public const int TemplateIcon=0;
		public const int ReferenceIcon=1;
		public const int ReferencesIcon=2;
		public const int BCIcon=3;
		public const int DataProviderIcon=4;
		public const int VallevanIcon=5;
		public const int EnumIcon = 7;
		public const int AllIcon = 8;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Definition last passed to LoadProjects; Flush writes into it and does nothing while it
		/// is null.
		/// </summary>
		private Vallevan.AddIns.Definition.AddInDefinition definition;
		private bool dirty;
		private System.Windows.Forms.ImageList imageList1;

		#region Flush

		/// <summary>
		/// Rebuilds definition.OutputProjects from the root nodes in tree order, keeping only nodes
		/// tagged with a SimpleOutputProjectNode (OutputProjectNode counts, being a subclass). With
		/// no root nodes, the array is set to null rather than to an empty array. The return value
		/// is always true.
		/// </summary>
		public bool Flush()
		{
			if (definition!=null)
			{
				ArrayList outputProjects=new ArrayList();

				if (TreeList != null && TreeList.Nodes.Count > 0)
				{
					SimpleOutputProjectNode outputProjectNode;
						
					foreach(DevExpress.XtraTreeList.Nodes.TreeListNode outputProjectTreeNode in TreeList.Nodes)
					{
						outputProjectNode =	outputProjectTreeNode.Tag as SimpleOutputProjectNode;
						if (outputProjectNode!=null)
							outputProjects.Add(outputProjectNode.Project.InnerProject);
					}
					
					definition.OutputProjects = (Vallevan.AddIns.Definition.OutputProject[])outputProjects.ToArray(typeof(Vallevan.AddIns.Definition.OutputProject));
				}
				else
				{
					definition.OutputProjects=null;
				}
			}

			return true;

		}

		#endregion

		#region Load

		/// <summary>
		/// Each output project is wrapped in a UIAdapters.Project whose BasePath is the
		/// definition's CurrentPath, and it is appended as a root node. A null definition or null
		/// OutputProjects only stores the reference and adds nothing.
		/// </summary>
		public void LoadProjects(Vallevan.AddIns.Definition.AddInDefinition definition)
		{
			this.definition = definition;

			if (this.definition!=null && this.definition.OutputProjects != null)
			{
				UIAdapters.Project p;
				SimpleOutputProjectNode n;

				foreach (Vallevan.AddIns.Definition.OutputProject outputProject  in definition.OutputProjects)
				{
					p = new Vsip.CalviZo.UIAdapters.Project(outputProject);
					p.BasePath = definition.CurrentPath;
					n = new SimpleOutputProjectNode(this, p);

					StructPosition pos = new StructPosition(RefTypeEnum.ROOT, null);
					base.AddNode(pos, n);
				}

			}

			// Cleared after loading so the freshly built tree starts clean; setting false also
			// resets the pane's ReloadCategories flag.
			Dirty = false;
		}

		#endregion

		/// <summary>
		/// Setting true marks the dialog's designer dirty and asks the pane to reload categories.
		/// Setting false only clears ReloadCategories and leaves the designer flag as it is.
		/// Outside an EditProjectsDialog, only the local flag changes.
		/// </summary>
		public override bool Dirty 
		{
			get 
			{
				return dirty;
			}

			set 
			{
				if (value) 
				{
					EditProjectsDialog dialog = Parent as EditProjectsDialog;
					if (dialog != null) 
					{
						dialog.MyPane.ReloadCategories = true;
						dialog.Designer.Dirty = true;
					}
				} 
				else 
				{
					EditProjectsDialog dialog = Parent as EditProjectsDialog;
					if (dialog != null) 
					{
						dialog.MyPane.ReloadCategories = false;
					}
				}
				// Set dirty flag last with (potentially) altered reloadcategories flag:
				dirty = value;
			}
		}

		#region Abstract overrides

		/// <summary>
		/// The node type is not inspected: every new node wraps a fresh, empty OutputProject, which
		/// IsEmpty reports as empty until an Id is entered.
		/// </summary>
		public override Jalnora.Common.Controls.Editors.StructNode CreateNode(object nodetype)
		{
			return new SimpleOutputProjectNode(this, new Vsip.CalviZo.UIAdapters.Project(new Vallevan.AddIns.Definition.OutputProject()));
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.OutputProjectNodeType;
		}

		#endregion

		#region Disposable

		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListProjectsEditor));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList1.Images.SetKeyName(0, "templateproject.ico");
			// 
			// ListProjectsEditor
			// 
			this.Name = "ListProjectsEditor";
			this.ResumeLayout(false);

		}
		#endregion

		private void outputProject_LanguageIdChanged(object sender, System.EventArgs e)
		{
		}

		private void datatypeCombo_Click(object sender, EventArgs e)
		{

		}

		private void datatypeCombo_QueryPopUp(object sender, CancelEventArgs e)
		{
			AllowFocusEditor = true;
		}

		private void datatypeCombo_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{	
			AllowFocusEditor = false;
		}

		#region IOleCommandTarget Members

		/// <summary>
		/// Standard Copy, Cut and Paste are accepted and return S_OK without doing anything, while
		/// Delete removes the current node. In the CalviZo set, cmdAddOutputProject runs an
		/// add-and-edit command at the insert position for the default type, but only when a node
		/// is selected and it accepts children; otherwise it still returns S_OK. Unlisted commands
		/// give OLECMDERR_E_NOTSUPPORTED, and other groups give OLECMDERR_E_UNKNOWNGROUP.
		/// </summary>
		public Int32 Exec(ref Guid guidCmdGroup, System.UInt32 nCmdID, System.UInt32 nCmdexecopt, System.IntPtr pvaIn, System.IntPtr pvaOut)
		{
			if (guidCmdGroup == Microsoft.VisualStudio.VSConstants.GUID_VSStandardCommandSet97)
			{

				switch (nCmdID)
				{
					case ((uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Copy):
					case ((uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Cut):
					case ((uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Paste):
						break;
					case ((uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Delete):
						DeleteNode(this.GetCurrentNode());
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else if (guidCmdGroup == GuidList.guidCalviZoCmdSet)
			{
				switch(nCmdID) 
				{
					case PkgCmdIDList.cmdAddOutputProject:
					{
						if (this.GetCurrentNode() != null && this.GetCurrentNode().CanInsertChildren())
							ExecuteCommand(new CmdAddAndEdit(GetInsertPosition(), GetDefaultInsertType()));
					}
					break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else
				return ((int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP);

			return(VSConstants.S_OK);
		}

		/// <summary>
		/// Only prgCmds[0] is examined and updated. Every recognised command is reported as
		/// supported. Delete is also enabled when the current node allows deletion, and
		/// cmdAddOutputProject is always enabled.
		/// </summary>
		public Int32 QueryStatus(ref Guid guidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, System.IntPtr pCmdText)
		{

			if (prgCmds == null)
				return(VSConstants.E_INVALIDARG);

			// Filter out commands that are not defined.
			Microsoft.VisualStudio.OLE.Interop.OLECMDF cmdf = Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;		

			if (guidCmdGroup == Microsoft.VisualStudio.VSConstants.GUID_VSStandardCommandSet97)
			{

				switch (prgCmds[0].cmdID)
				{
					case ((uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.Delete):
						if (GetCurrentNode() != null && GetCurrentNode().CanDelete())
							cmdf |= Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else if (guidCmdGroup == GuidList.guidCalviZoCmdSet)
			{
				switch((uint)prgCmds[0].cmdID) 
				{
					case PkgCmdIDList.cmdAddOutputProject:
						cmdf |= Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED;
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else
				return ((int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED);

			prgCmds[0].cmdf = (uint) cmdf;
			return (VSConstants.S_OK);
		}

		#endregion

		public EditorPane MyPane
		{
			get
			{
				return (this.Parent as EditProjectsDialog).MyPane;
			}
		}

		/// <summary>
		/// The mouse position is turned into screen coordinates and narrowed to the 16-bit POINTS
		/// the shell expects. Passing this as the command target routes the menu's commands back to
		/// QueryStatus and Exec.
		/// </summary>
		public override void OnContextMenu(MouseEventArgs e)
		{
			base.OnContextMenu (e);
			Microsoft.VisualStudio.Shell.Interop.IOleComponentUIManager uiMgr = MyPane.GetVsService(typeof(Microsoft.VisualStudio.Shell.Interop.SOleComponentUIManager)) as Microsoft.VisualStudio.Shell.Interop.IOleComponentUIManager;
			if (uiMgr != null)
			{
				Microsoft.VisualStudio.Shell.Interop.POINTS[] pnts = new Microsoft.VisualStudio.Shell.Interop.POINTS[1];
				Point pos = this.PointToScreen(new Point(e.X, e.Y));
				pnts[0].x = (short)pos.X;
				pnts[0].y = (short)pos.Y;

				Guid guidCmdSet = GuidList.guidCalviZoCmdSet;
				int res = uiMgr.ShowContextMenu(0, ref guidCmdSet, PkgCmdIDList.IDMX_EDITOROUTPUTPROJECTS, pnts, this);
			}
		}

		private void ListProjectsEditor_NodeAdded(Jalnora.Common.Controls.Editors.StructNode node)
		{
			
		}

		private void ListProjectsEditor_NodeDeleted(Jalnora.Common.Controls.Editors.StructNode node)
		{
			
		}
	}
}
