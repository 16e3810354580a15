/*
 * Edits an add-in's metadata as a tree of property groups, each holding property nodes. The set of
 * groups shown comes from configuration.xml beside the assembly, read once into the static
 * configuration. LoadMetadata matches the metadata's stored groups against that configuration by
 * their "ApplyIn:ApplyTo" id and shows a group for every configured item, reusing stored groups
 * where the ids match. A configured group with several items gets a holder node with its groups
 * beneath it. Flush walks the tree back into the same metadata object, so it must follow
 * LoadMetadata; Visual Studio commands arrive through QueryStatus and Exec.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Xml.XPath;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Jalnora.Common.Controls.Editors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using Vallevan.AddIns.Definition;
using Microsoft.VisualStudio;
using Vallevan.Utils;
using System.Xml.Serialization;
using Vallevan.Addins.Editor.Configuration;
using Vsip.CalviZo.StructEditor;

namespace Vsip.CalviZo
{
	public class MetadataPropertiesEditor :  Jalnora.Common.Controls.Editors.StructEditor, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget
	{
		private bool dirty = false;
		private Vallevan.AddIns.Definition.AddinMetadata metadata;

		public MetadataPropertiesEditor()
		{
			this.InitializeComponent();

			TreeList.StateImageList=this.imageList1;

			AddColumn("Name", 200);
			AddColumn("Type", 150);
			AddColumn("Description", 200);

			// The configuration is static and shared by all instances, so only the first editor
			// reads the file; if that read throws, the field stays null and the next construction
			// tries again.
			if (configuration == null)
				configuration = LoadConfiguration();
		}

		/// <summary>
		/// Also sets the static assemblyPath, which GetIcon later uses to find icon files.
		/// XmlResolver is null, so no external resources referenced by the file are fetched. A
		/// missing or unreadable file makes this throw, and the exception leaves the constructor.
		/// </summary>
		private static Vallevan.Addins.Editor.Configuration.Configuration LoadConfiguration()
		{

			assemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string file = Path.Combine(assemblyPath, "configuration.xml");
			XmlSerializer ser = new XmlSerializer(typeof(Vallevan.Addins.Editor.Configuration.Configuration));
			using (XmlTextReader reader = new XmlTextReader(file))
			{
				reader.XmlResolver = null;
				return ser.Deserialize(reader) as Vallevan.Addins.Editor.Configuration.Configuration;
			}
		}

		public EditorPane MyPane
		{
			get
			{
				return (this.Parent as EditAddinDialog).MyPane;
			}
		}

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
				int res = uiMgr.ShowContextMenu(0, ref guidCmdSet, PkgCmdIDList.IDMX_EDITORLINE, pnts, this);
			}
		}

		public const int PropertyIcon=0;

		/// <summary>
		/// Key used to match stored groups with configured ones: ApplyIn "A" and ApplyTo "B" give
		/// "A:B", and a group whose ApplyIn was cleared gives ":B".
		/// </summary>
		private string GetId(PropertiesGroup group)
		{
			return group.ApplyIn + ":" + group.ApplyTo;
		}

		/// <summary>
		/// Only prgCmds[0] is checked. Delete is enabled when the current node can be deleted, and
		/// cmdAddProperty is always enabled. Any other command or group returns
		/// OLECMDERR_E_NOTSUPPORTED.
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
					case PkgCmdIDList.cmdAddProperty:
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

		/// <summary>
		/// Same dispatch as ListProjectsEditor.Exec, with cmdAddProperty in place of
		/// cmdAddOutputProject; the insert type from GetDefaultInsertType makes the new node a
		/// property.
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
					case PkgCmdIDList.cmdAddProperty:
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
		/// A definition with no items adds nothing, and with one item the group goes straight to
		/// the root. With more items, a holder node named after the definition is created first and
		/// the groups go beneath it. Each group's ApplyIn is the definition's ApplyTo and its
		/// ApplyTo is the item's, with ApplyIn blanked when both match, so a definition applying to
		/// "X" holding one item applying to "X" yields id ":X". A stored group with the same id
		/// replaces the new empty one, bringing its properties with it.
		/// </summary>
		private void AddPredefinedGroups(Vallevan.Addins.Editor.Configuration.Group groupDefinition, Hashtable existentGroups)
		{

			int cantItem = groupDefinition.Item.Length;
			if (cantItem > 0)
			{
				StructPosition rootPos = new StructPosition(RefTypeEnum.ROOT, null);

				if (cantItem > 1)
				{
					string name = groupDefinition.Name;
					rootPos = ChangeRoot(groupDefinition, name, rootPos);
				}

				for (int i = 0; i < cantItem; i++)
				{
					Item groupItem= groupDefinition.Item[i];
					PropertiesGroup propertyGroup= new PropertiesGroup();
					propertyGroup.ApplyIn = groupDefinition.ApplyTo;
					propertyGroup.ApplyTo = groupItem.ApplyTo;
					if (propertyGroup.ApplyIn == propertyGroup.ApplyTo)
						propertyGroup.ApplyIn = "";

					if (existentGroups.Contains(GetId(propertyGroup)))
					{
						propertyGroup = existentGroups[GetId(propertyGroup)] as PropertiesGroup;
					}
					AddGroup(groupItem.Name, propertyGroup, rootPos, GetIcon(groupItem));
					
				}
			}
		}

		/// <summary>
		/// Adds the holder node at the given position and returns a position meaning "first child
		/// of the holder", which AddPredefinedGroups then uses for each item.
		/// </summary>
		private StructPosition ChangeRoot(Vallevan.Addins.Editor.Configuration.Group groupDefinition, string groupName, StructPosition posRoot)
		{
			GroupsHolderNode groupNode = new GroupsHolderNode(this, groupName, GetIcon(groupDefinition));
			base.AddNode(posRoot, groupNode);
			posRoot = new StructPosition(RefTypeEnum.FIRST_CHILD_OF, groupNode);
			return posRoot;
		}

		/// <summary>
		/// The definition's ApplyTo names the icon when it is set; otherwise its Name does.
		/// </summary>
		private int GetIcon(Vallevan.Addins.Editor.Configuration.Group group)
		{
			if (group.ApplyTo.Length > 0)
				return GetIcon(group.ApplyTo);
			
			return GetIcon(group.Name);
		}

		private int GetIcon(Vallevan.Addins.Editor.Configuration.Item item)
		{
			string ico = item.ApplyTo;

			return GetIcon(ico);
		}

		/// <summary>
		/// Looks the key up in the image list first. A miss falls back to Icons\&lt;key&gt;.ico
		/// under assemblyPath, loaded at 16x16 and added under that key so later lookups find it;
		/// its index is then the last one in the list. Returns -1 when no file exists or anything
		/// throws.
		/// </summary>
		private int GetIcon(string ico)
		{
			try
			{
				int icon = imageList1.Images.IndexOfKey(ico);

				if (icon == -1)
				{
					
					string path = Path.Combine(assemblyPath, @"Icons\" + ico + ".ico");

					if (File.Exists(path))
					{
						imageList1.Images.Add(ico, new Icon(path, 16, 16));
						return imageList1.Images.Count - 1;
					}
				}
				return icon;
			}
			catch
			{
				return -1;
			}
		}

		#region Load

		/// <summary>
		/// Empty until LoadConfiguration runs from the first constructor.
		/// </summary>
		private static string assemblyPath = "";

		/// <summary>
		/// Groups are collected from the metadata into a table keyed by GetId, and two stored
		/// groups with the same id make Hashtable.Add throw. The tree is built between
		/// BeginUnboundLoad and EndUnboundLoad so it refreshes once. Only groups matching a
		/// configured item are shown, so Flush writes back only those.
		/// </summary>
		public void LoadMetadata(Vallevan.AddIns.Definition.AddinMetadata metadata)
		{
			this.TreeList.BeginUnboundLoad();
			Hashtable existentGroups = new Hashtable(5);
			if (metadata.Properties != null)
			{
				for (int i = 0; i < metadata.Properties.Length; i++)
				{
					PropertiesGroup propertyGroup = 	metadata.Properties[i];
					existentGroups.Add(GetId(propertyGroup), propertyGroup);
				}
			}

			AddPredefinedGroups(existentGroups);

			this.metadata=metadata;
			this.TreeList.EndUnboundLoad();
		}

		private void AddPredefinedGroups(Hashtable groups)
		{
			foreach (Vallevan.Addins.Editor.Configuration.Group groupDefinition in configuration.Metadata)
			{
				this.AddPredefinedGroups(groupDefinition, groups);
			}
		}

		#endregion

		/// <summary>
		/// Setting true marks the owning EditAddinDialog's designer dirty; setting false changes
		/// only this flag.
		/// </summary>
		public override bool Dirty 
		{
			get 
			{
				return this.dirty;
			}

			set 
			{
				if (value)
				{
					EditAddinDialog aD = Parent as EditAddinDialog;
					aD.Designer.Dirty = true;
				}

				this.dirty = value;
			}
		}

		/// <summary>
		/// Root nodes are either groups placed at the root or holder nodes whose direct children
		/// are groups, and both cases are searched one level deep. Each group's Properties array is
		/// rebuilt from its children. The groups are written to metadata.Properties in tree order,
		/// which is skipped when no metadata has been loaded.
		/// </summary>
		public void Flush()
		{
			ArrayList groups = new ArrayList();

			foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in TreeList.Nodes)
			{
				GroupNode groupNode = node.Tag as GroupNode;
				if (groupNode != null)
				{
					groups.Add(groupNode.PropertiesGroup);
					FlushGroupProperties(groupNode);
				}
				else
				{
					foreach (DevExpress.XtraTreeList.Nodes.TreeListNode subNode in node.Nodes)
					{
						groupNode = subNode.Tag as GroupNode;
						if (groupNode != null)
						{
							FlushGroupProperties(groupNode);
							groups.Add(groupNode.PropertiesGroup);
						}
					}
				}
			}

			if (metadata != null)
				metadata.Properties = (PropertiesGroup[])groups.ToArray(typeof(PropertiesGroup));
		}

		/// <summary>
		/// Replaces the group's Properties with its PropertyNode children in tree order; a group
		/// with none gets an empty array, not null.
		/// </summary>
		private void FlushGroupProperties(GroupNode groupNode)
		{
			ArrayList properties = new ArrayList();

			PropertyNode propertyNode;

			foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in groupNode.TreeNode.Nodes)
			{
				propertyNode = node.Tag as PropertyNode;
				if (propertyNode != null)
					properties.Add(propertyNode.Property);
			}

			groupNode.PropertiesGroup.Properties = (Vallevan.AddIns.Definition.Property[])properties.ToArray(typeof(Vallevan.AddIns.Definition.Property));
		}

		/// <summary>
		/// Properties are appended as last children so they keep their stored order. When the group
		/// has a Properties array, it is expanded along with its parent holder, if there is one.
		/// </summary>
		public GroupNode AddGroup(string name, PropertiesGroup group, StructPosition pos, int iconIndex)
		{
			GroupNode g=new GroupNode(name, this, group, iconIndex);

			base.AddNode(pos, g);
			pos = new StructPosition(RefTypeEnum.LAST_CHILD_OF, g);

			if (group.Properties!=null)
			{
				for (int i = 0; i < group.Properties.Length; i++)
				{

					Vallevan.AddIns.Definition.Property property = group.Properties[i];

					PropertyNode p = new PropertyNode(this, property);

					AddNode(pos, p);
				}

				g.ExpandAll();
				if (g.TreeNode.ParentNode != null)
					g.TreeNode.ParentNode.Expanded = true;
			}

			return g;

		}

		#region Abstract overrides

		/// <summary>
		/// A group created here has an empty name, no PropertiesGroup and icon 0; any value other
		/// than the two listed returns null.
		/// </summary>
		public override StructNode CreateNode(object nodetype)
		{
			MetadataNodeType type = (MetadataNodeType)nodetype;
			switch(type) 
			{
				case MetadataNodeType.GroupNode:
					return new GroupNode("", this, null, 0);
				case MetadataNodeType.PropertyNode:
					return new PropertyNode(this, new Vallevan.AddIns.Definition.Property());
			}
			return null;
		}

		/// <summary>
		/// Makes cmdAddProperty insert a property node.
		/// </summary>
		public override object GetDefaultInsertType()
		{
			return MetadataNodeType.PropertyNode;
		}

		#endregion

		#region Disposable

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}

				this.metadata = null;
			}
			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent

		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetadataPropertiesEditor));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "PROPERTY");
			this.imageList1.Images.SetKeyName(1, "DP");
			this.imageList1.Images.SetKeyName(2, "BC");
			this.imageList1.Images.SetKeyName(3, "ATT");
			this.imageList1.Images.SetKeyName(4, "DOM");
			this.imageList1.Images.SetKeyName(5, "LEVEL");
			this.imageList1.Images.SetKeyName(6, "PARAM");
			this.imageList1.Images.SetKeyName(7, "ADDIN");
			this.imageList1.Images.SetKeyName(8, "ATTRIBUTECONTROL");
			// 
			// MetadataPropertiesEditor
			// 
			this.Name = "MetadataPropertiesEditor";
			this.ResumeLayout(false);

		}
		#endregion

		private string[] metadataGroups = new string[] {"ADDIN", "BC,ATT,LEVEL", "DP,ATT,LEVEL,PARAM", "ATT","CONTROLS,ATTRIBUTECONTROL,TABCONTROL,GROUPCONTROL"};
		/// <summary>
		/// Shared by all instances and set by the first constructor.
		/// </summary>
		public static Vallevan.Addins.Editor.Configuration.Configuration configuration;
	}
}
