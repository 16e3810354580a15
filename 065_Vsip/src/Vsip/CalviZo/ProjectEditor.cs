/*
 * Tree editor for one output project, hosted in an EditProjectDialog. LoadProject builds a root
 * OutputProjectNode whose children include template collections and a references node, and Flush
 * copies the edited tree back into the project model in tree order. The class also implements
 * IOleCommandTarget: the shell calls QueryStatus to decide which context-menu items are visible or
 * enabled, and Exec to run them. Deletes and inserts go through the StructEditor's node methods
 * and command objects.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Jalnora.Common.Controls.Editors;
using Vsip.CalviZo.StructEditor;
using Vallevan.AddIns.Definition;
using Jalnora.Common.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using DevExpress.XtraEditors.Controls;



namespace Vsip.CalviZo
{
	/// <summary>
	/// Summary description for ProjectEditor.
	/// </summary>
	public class ProjectEditor : Jalnora.Common.Controls.Editors.StructEditor, IOleCommandTarget
	{
		public const int TemplateIcon = 0;
		public const int ReferenceIcon = 1;
		public const int ReferencesIcon = 2;
		public const int BCIcon = 3;
		public const int DataProviderIcon = 4;
		public const int VallevanIcon = 5;
		public const int EnumIcon = 7;
		public const int AllIcon = 8;

		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private Vsip.CalviZo.UIAdapters.Project outputProject;
		/// <summary>
		/// Backing field for Dirty; only setting it to true is forwarded to the hosting dialog's
		/// designer.
		/// </summary>
		private bool dirty;
		/// <summary>
		/// The root node built by AddOutputProject; each call to LoadProject replaces it.
		/// </summary>
		private Vsip.CalviZo.StructEditor.OutputProjectNode rootNode;


		public enum CodeClass { Code = 0, Other}; 

		public ProjectEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Icons are applied as state images, so the indices that CmdSetIcon writes to
			// StateImageIndex select images from imageList1.
			this.TreeList.StateImageList = this.imageList1;

			AddColumn("Name", 300);
			AddColumn("Type", 300);

			
			RepositoryItemComboBox cbType = new RepositoryItemComboBox();
			TreeList.RepositoryItems.Add(cbType);

			((RepositoryItemButtonEdit)cbType).TextEditStyle = TextEditStyles.DisableTextEditor;
			cbType.Items.Add(CodeClass.Code);
			cbType.Items.Add(CodeClass.Other);
			// The editor may take focus only while the drop-down is open: QueryPopUp allows it and
			// CloseUp withdraws it.
			cbType.QueryPopUp += new CancelEventHandler(datatypeCombo_QueryPopUp);
			cbType.CloseUp += new CloseUpEventHandler(datatypeCombo_CloseUp);
			((RepositoryItemTextEdit)cbType).ValidateOnEnterKey = false;
			
			SetColumnEditor("Type", cbType);
		}

		public override bool CancelAutomaticEdit(TreeListColumn column)
		{
			// The "Type" column never cancels automatic editing, so its combo opens directly;
			// every other column defers to the base rule.
			if(column.Name == "Type") 
				return false;
			else
				return base.CancelAutomaticEdit (column);
		}

		/// <summary>
		/// Column index 1 gets a new read-only combo on every call, filled from the enum that
		/// matches the node kind: CodeClass for templates, ProjectReference for references,
		/// ProjectType for the output project. Other node kinds get no editor in that column, and
		/// all other columns get a plain text editor.
		/// </summary>
		public override RepositoryItem GetEditor(StructNode node, TreeListColumn column)
		{
			if(column.AbsoluteIndex == 1)
			{
				if(node is StructEditor.TemplateNode)
				{
					RepositoryItemComboBox cb = new RepositoryItemComboBox();
					((RepositoryItemButtonEdit)cb).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
					Jalnora.Common.Controls.Editors.StructEditor.LoadTypeCombo(cb, typeof(CodeClass));
					return cb;
				}
				else if(node is StructEditor.ReferenceNode)
				{
					RepositoryItemComboBox cb1 = new RepositoryItemComboBox();
					((RepositoryItemButtonEdit)cb1).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
					Jalnora.Common.Controls.Editors.StructEditor.LoadTypeCombo(cb1, typeof(ProjectReference));
					return cb1;
				}
				else if(node is StructEditor.OutputProjectNode)
				{
					RepositoryItemComboBox cb1 = new RepositoryItemComboBox();
					((RepositoryItemButtonEdit)cb1).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
					Jalnora.Common.Controls.Editors.StructEditor.LoadTypeCombo(cb1, typeof(Vallevan.AddIns.Helper.ProjectType));
					return cb1;
				}
				else 
					return null;
			} 
			else
			{
				return new RepositoryItemTextEdit();
			}
		}

		/// <summary>
		/// Walks only the children of the first top-level tree node and writes each template
		/// collection and the references node back to the model; other child kinds are skipped. It
		/// returns true in every case, including when the tree is empty.
		/// </summary>
		public bool Flush()
		{
			if(this.TreeList != null && this.TreeList.Nodes.Count > 0)
			{
				foreach(TreeListNode tn in this.TreeList.Nodes[0].Nodes)
				{					
					StructEditor.TemplateCollectionNode cn = tn.Tag as StructEditor.TemplateCollectionNode;
					if(cn != null)
					{
						FlushCollection(cn);
					}
					else if(tn.Tag is StructEditor.ReferencesNode)
					{
						FlushReferences(tn.Tag as StructEditor.ReferencesNode);
					}
				}
			}
			return true;
		}

		private void FlushReferences(StructEditor.ReferencesNode node)
		{
			// References are collected in tree order, so the reordering or deleting done in the
			// editor is reflected in the array assigned to the project.
			ArrayList refs = new ArrayList();
			foreach(TreeListNode tn in node.TreeNode.Nodes)
			{
				StructEditor.ReferenceNode rn = tn.Tag as StructEditor.ReferenceNode;
				refs.Add(rn.Reference);
			}
			
			outputProject.InnerProject.References = (OutputProjectReference[])refs.ToArray(typeof(OutputProjectReference));
		}

		private void FlushCollection(StructEditor.TemplateCollectionNode node)
		{
			// Only each template's inner definition is stored. The Templates setter refills the
			// collection's existing list in place rather than replacing it.
			ArrayList templates = new ArrayList();
			foreach(TreeListNode tn in node.TreeNode.Nodes)
			{
				StructEditor.TemplateNode tnode = tn.Tag as StructEditor.TemplateNode;
				templates.Add(tnode.Template.InnerTemplate);
			}
			node.Templates = templates;
		}



		private void ReloadProject()
		{
			// Nodes are cleared first so the reload does not duplicate the tree. Because
			// outputProject is already set, LoadProject does not subscribe to LanguageIdChanged a
			// second time.
			this.TreeList.ClearNodes();
			
			LoadProject(this.outputProject);
		}

		public void LoadProject(UIAdapters.Project def)
		{

			// A null project is ignored. The first non-null project becomes outputProject and is
			// subscribed to exactly once; later calls still add a root for the given project, but
			// Exec, QueryStatus and Flush keep using the first one.
			if (def != null)
			{
				if (this.outputProject == null)
				{
					this.outputProject = def;
						
					outputProject.LanguageIdChanged += new EventHandler(outputProject_LanguageIdChanged);
				}
				
				this.AddOutputProject(def);
			}
		}

		private void AddOutputProject(UIAdapters.Project project)
		{			
			rootNode = new OutputProjectNode(this, project);

			StructPosition pos = new StructPosition(RefTypeEnum.ROOT, null);
			this.AddNode(pos, rootNode);

			rootNode.Expand();
		}

		int GetIconIndex()
		{
			return 9;
		}
		
		public override bool Dirty
		{
			get { return this.dirty; }
			set 
			{ 
				// Only a change to true is propagated, and this requires the control's Parent to
				// be an EditProjectDialog. Setting false clears just this control's flag.
				if(value)
					(this.Parent as EditProjectDialog).Designer.Dirty = true;
				this.dirty = value; 
			}
		}

		public override StructNode CreateNode(object nodetype)
		{
			// nodetype is unboxed to ProjectNodeType, so any other type throws
			// InvalidCastException. Values with no case return null.
			switch((ProjectNodeType)nodetype)
			{
				case ProjectNodeType.TemplateNodeType:		
					// A new template node wraps a fresh TemplateReference tied to the current
					// output project, so the project must be loaded before inserting.
					return new TemplateNode(this, new Vsip.CalviZo.UIAdapters.Template(new Vallevan.AddIns.Definition.TemplateReference(), this.outputProject));
				case ProjectNodeType.ReferenceProjectNodeType:
					
					return new ReferenceNode(this, new Vallevan.AddIns.Definition.OutputProjectReference());
				default:
					return null;
			}
		}

		public override object GetDefaultInsertType()
		{
			return ProjectNodeType.TemplateNodeType;
		}

		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectEditor));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "ico00005.ico");
			this.imageList1.Images.SetKeyName(2, "REFERENCES.ico");
			this.imageList1.Images.SetKeyName(3, "trn.ico");
			this.imageList1.Images.SetKeyName(4, "dataprovider.ico");
			this.imageList1.Images.SetKeyName(5, "gxicon.ico");
			this.imageList1.Images.SetKeyName(6, "ATT.ico");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "folder.ico");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "Code_CodeFileCS.ico");
			this.imageList1.Images.SetKeyName(11, "Code_CodeFile.ico");
			// 
			// ProjectEditor
			// 
			this.Name = "ProjectEditor";
			this.ResumeLayout(false);

		}
		#endregion

		private void outputProject_LanguageIdChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Requires the control to be hosted in an EditProjectDialog; the pane supplies shell
		/// services and opens templates.
		/// </summary>
		public EditorPane MyPane
		{
			get 
			{ 
				return (Parent as EditProjectDialog).MyPane; 
			}
		}

		public override void OnContextMenu(MouseEventArgs e) 
		{
			base.OnContextMenu(e);

			// If the shell's UI manager service is unavailable, no context menu is shown.
			Microsoft.VisualStudio.Shell.Interop.IOleComponentUIManager mgr = this.MyPane.GetVsService(typeof(Microsoft.VisualStudio.Shell.Interop.SOleComponentUIManager)) as Microsoft.VisualStudio.Shell.Interop.IOleComponentUIManager;
			if(mgr != null)
			{
				Microsoft.VisualStudio.Shell.Interop.POINTS[] pnts = new Microsoft.VisualStudio.Shell.Interop.POINTS[1];

				// Mouse coordinates are client-relative, but the shell expects screen coordinates.
				// The conversion truncates them to short to fit the POINTS structure.
				Point pnt = this.PointToScreen(new Point(e.X, e.Y));

				pnts[0].x = (short)pnt.X;
				pnts[0].y = (short)pnt.Y;
				
				Guid guidCmdSet = GuidList.guidCalviZoCmdSet;
				// Passing this as the command target makes the shell call back into QueryStatus
				// and Exec for the menu's items.
				mgr.ShowContextMenu(0, ref guidCmdSet, PkgCmdIDList.IDMX_EDITOROUTPUTPROJECT, pnts, this);
			}
		}

		private void datatypeCombo_Click(object sender, EventArgs e)
		{
		}

		private void datatypeCombo_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.AllowFocusEditor = true;
		}

		private void datatypeCombo_CloseUp(object sender, CloseUpEventArgs e)
		{
			this.AllowFocusEditor = false;
		}


		public int Exec(ref Guid guidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{

			if (guidCmdGroup == Microsoft.VisualStudio.VSConstants.GUID_VSStandardCommandSet97)
			{
				switch(nCmdID)
				{
					// Cut, Copy and Paste are reported as handled (S_OK) but nothing is done; only
					// Delete acts on the current node.
					case (uint)VSConstants.VSStd97CmdID.Cut:
					case (uint)VSConstants.VSStd97CmdID.Copy:
					case (uint)VSConstants.VSStd97CmdID.Paste:
						break;		
					case (uint)VSConstants.VSStd97CmdID.Delete:				
						this.DeleteNode(this.GetCurrentNode());
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;

				}
			} 
			else if (guidCmdGroup == GuidList.guidCalviZoCmdSet)
			{
				
				switch(nCmdID)
				{
					case PkgCmdIDList.IDMX_EDITOROPENT:
						this.OpenTemplate(this.GetCurrentNode() as StructEditor.TemplateNode);
						break;							
					case PkgCmdIDList.IDMX_EDITORSETCSHARP:
						this.outputProject.Language = Jalnora.Template.Helper.LanguageId.CSharp;						
						break;
					case PkgCmdIDList.IDMX_EDITORSETVB:		
						this.outputProject.Language = Jalnora.Template.Helper.LanguageId.VisualBasic;						
						break;

					// Insert and Add-environment run identical code. QueryStatus shows only one of
					// them, depending on whether the current node's default insert type is a
					// template or a reference.
					case PkgCmdIDList.IDMX_EDITORINSERT:
					if(this.GetCurrentNode() != null && this.GetCurrentNode().CanInsertChildren())
						this.ExecuteCommand(new CmdAddAndEdit(this.GetInsertPosition(), this.GetCurrentNode().GetDefaultInsertType()));
					break;

					case PkgCmdIDList.IDMX_EDITORADDENVIRONMENT:						
						if(this.GetCurrentNode() != null && this.GetCurrentNode().CanInsertChildren())
							this.ExecuteCommand(new CmdAddAndEdit(this.GetInsertPosition(), this.GetCurrentNode().GetDefaultInsertType()));					
						
					break;

					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			} 
			else 
			{
				// Unknown command groups get OLECMDERR_E_UNKNOWNGROUP here, while QueryStatus
				// answers OLECMDERR_E_NOTSUPPORTED for them.
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			}

			return Microsoft.VisualStudio.VSConstants.S_OK;			
		}

		private void OpenTemplate(Vsip.CalviZo.StructEditor.TemplateNode node)	
		{	
			// A missing relative path defaults to the template name plus ".dkt" and is saved on
			// the node. For example, a template named "Orders" gets "Orders.dkt", which becomes
			// "proj\Orders.dkt" when ProjectBasePath is "proj".
			if( node.RelativePath == null || node.RelativePath == "")
				node.RelativePath = node.Template.TemplateName + ".dkt";

			string path =  node.RelativePath;

			if(this.outputProject.ProjectBasePath != null &&  this.outputProject.ProjectBasePath.Length > 0)
				path = this.outputProject.ProjectBasePath + @"\" + node.RelativePath;
									
			this.MyPane.OpenTemplate(path);
		}


		/// <summary>
		/// Only prgCmds[0] is examined and answered. Every handled command is marked supported,
		/// then additionally enabled or invisible.
		/// </summary>
		public int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, System.IntPtr pCmdText)
		{
			if (prgCmds == null)
			{
				return Microsoft.VisualStudio.VSConstants.E_INVALIDARG;
			}
			
			Microsoft.VisualStudio.OLE.Interop.OLECMDF cmdf = OLECMDF.OLECMDF_SUPPORTED;

			if (guidCmdGroup == VSConstants.GUID_VSStandardCommandSet97) 
			{
				switch (prgCmds[0].cmdID)
				{
					case (uint)VSConstants.VSStd97CmdID.Delete:								
						if(this.GetCurrentNode() != null && this.GetCurrentNode().CanDelete())
						{
							cmdf |= OLECMDF.OLECMDF_ENABLED; // Supported + Enabled
						}
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else if(guidCmdGroup == GuidList.guidCalviZoCmdSet)
			{
				switch (prgCmds[0].cmdID)
				{
					case PkgCmdIDList.IDMX_EDITORSETCSHARP:		
						// The language commands toggle: "set C#" is shown only while the language
						// is Visual Basic and "set VB" only while it is C#, so only the switch to
						// the other language is visible.
						if(this.outputProject.Language == Jalnora.Template.Helper.LanguageId.VisualBasic)
							cmdf |= OLECMDF.OLECMDF_ENABLED; 
						else
							cmdf |= OLECMDF.OLECMDF_INVISIBLE; 
						break;
					case PkgCmdIDList.IDMX_EDITORSETVB:
						if(this.outputProject.Language == Jalnora.Template.Helper.LanguageId.CSharp)
							cmdf |= OLECMDF.OLECMDF_ENABLED; 
						else
							cmdf |= OLECMDF.OLECMDF_INVISIBLE; 
						break;

					case PkgCmdIDList.IDMX_EDITORADDENVIRONMENT:
						if(this.GetCurrentNode() != null && ((ProjectNodeType)this.GetCurrentNode().GetDefaultInsertType()) == ProjectNodeType.ReferenceProjectNodeType)
							cmdf |= OLECMDF.OLECMDF_ENABLED; 
						else
							cmdf |= OLECMDF.OLECMDF_INVISIBLE;
						break;

					case PkgCmdIDList.IDMX_EDITOROPENT:
						if(this.GetCurrentNode() is StructEditor.TemplateNode)
							cmdf |= OLECMDF.OLECMDF_ENABLED; 
						else
							cmdf |= OLECMDF.OLECMDF_INVISIBLE;
						break;
					case PkgCmdIDList.IDMX_EDITORINSERT:
						if(this.GetCurrentNode() != null && ((ProjectNodeType)this.GetCurrentNode().GetDefaultInsertType()) == ProjectNodeType.TemplateNodeType)
							cmdf |= OLECMDF.OLECMDF_ENABLED; 
						else
							cmdf |= OLECMDF.OLECMDF_INVISIBLE;
						break;

					default:					
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
			}
			else 
			{
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
			}

			prgCmds[0].cmdf = (uint)cmdf;
			return Microsoft.VisualStudio.VSConstants.S_OK;
		}
	}
}
