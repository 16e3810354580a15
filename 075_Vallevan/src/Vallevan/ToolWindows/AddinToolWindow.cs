/*
 * Hosts a Visual Studio tool window that shows property grids for whatever the shell currently has
 * selected. OnSelectionChanged is the entry point: when the selected hierarchy is a Vallevan
 * project it keeps that project's knowledge-base accessor in static state, hands the selection
 * container to ProcessSelection, then re-evaluates the Designer link. ProcessSelection loads the
 * add-in XML and a custom-properties definition file, and SelectObject turns each selected object
 * into a MetadataObject for the General grid and, when the object has a metadata owner, another
 * for the owner-related grid. The static KB and Object properties let other code read the last
 * accessor and owner, and the Designer link opens a CustomEditDialog whose OK result saves the
 * object.
 */
namespace Vallevan.ToolWindows
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using EnvDTE;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using System.Diagnostics;
	using Interop.Vallevan;
	using System.IO;
	using System.Xml.XPath;
	using System.Xml.Serialization;
	using Jalnora.FrameworkDE.Controls;
	using System.Runtime.InteropServices;
	using Vallevan.AddIns.Definition;
	using Vallevan.AddIns.Definition.Objects;
	using System.Xml;
	using Vallevan.AddIns.Dialogs;
	using Vallevan.Types;
	using DevExpress.XtraEditors;

	/// <summary>
	/// Herramienta para la edición de las propiedades de los objetos Vallevan.
	/// </summary>
	public class AddinToolWindow : UserControl 
	{
		#region Variables Locales

		/// <summary>
		/// Flag value passed to both CountObjects and GetObjects, so the count and the fetched
		/// array describe the same set of objects.
		/// </summary>
		private const int SELECTION_ALL_OBJECTS = 2;
		/// <summary>
		/// Last ISupportMetadata seen by SelectObject; comparing against it lets a repeated
		/// selection skip rebuilding the grids, and it is cleared when the selection leaves a
		/// Vallevan project.
		/// </summary>
		private ISupportMetadata m_CurrentSelected;
		/// <summary>
		/// Set by ProcessSelection when more than one object is selected; it disables the Designer
		/// link and changes the header label text.
		/// </summary>
		private bool multipleSelection;
		private DevExpress.XtraTab.XtraTabControl tabControl1;
		private DevExpress.XtraTab.XtraTabPage tabPage1;
		private DevExpress.XtraTab.XtraTabPage tabPage2;
		private Jalnora.FrameworkDE.Controls.PropertyGridEx propertyGrid2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList imageList1;
		private Jalnora.FrameworkDE.Controls.PropertyGridEx propertyGrid1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		/// <summary>
		/// Static, so every instance shares the last accessor and owner; the KB and Object
		/// properties expose them.
		/// </summary>
		private static IGxKnowledgeBaseAccesor m_KBAccessor;
		private static ISupportMetadata m_Owner;
		#endregion

		#region Constructor
		public AddinToolWindow()
		{
			PrivateInitialize();
		}

		/// <summary>
		/// Both constructors run this; the link stays disabled until CheckDesigner finds a matching
		/// custom designer.
		/// </summary>
		private void PrivateInitialize()
		{
			InitializeComponent();
			linkLabel1.Enabled = false;
		}

		public AddinToolWindow(Services.IDKLService service)
		{
			PrivateInitialize();
		}
		#endregion

		#region Delegates
		
		private void OnSelectionChange()
		{
		}
		
		#endregion
		
		#region Dispose
		/// <summary>
		/// The components container owns imageList1, so disposing it releases the image list.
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
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer-generated layout: a 16x16 icon and a label above a tab control whose General
		/// page holds propertyGrid1 and whose second page holds propertyGrid2, plus an image list
		/// keyed BC, DP, ATT, ADDIN, FLD and DOM, the keys GetImage looks up.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinToolWindow));
			this.tabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.tabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.propertyGrid1 = new Jalnora.FrameworkDE.Controls.PropertyGridEx();
			this.tabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.propertyGrid2 = new Jalnora.FrameworkDE.Controls.PropertyGridEx();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tabControl1.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tabControl1.Location = new System.Drawing.Point(0, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.PaintStyleName = "PropertyView";
			this.tabControl1.SelectedTabPage = this.tabPage1;
			this.tabControl1.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
			this.tabControl1.Size = new System.Drawing.Size(260, 304);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
																						this.tabPage1,
																						this.tabPage2});
			this.tabControl1.TabStop = false;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.propertyGrid1);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(260, 284);
			this.tabPage1.Text = "General";
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(260, 284);
			this.propertyGrid1.TabIndex = 1;
			this.propertyGrid1.ToolbarVisible = false;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.propertyGrid2);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(280, 284);
			this.tabPage2.Text = "In Structure";
			// 
			// propertyGrid2
			// 
			this.propertyGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid2.HelpVisible = false;
			this.propertyGrid2.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid2.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid2.Name = "propertyGrid2";
			this.propertyGrid2.Size = new System.Drawing.Size(280, 284);
			this.propertyGrid2.TabIndex = 2;
			this.propertyGrid2.ToolbarVisible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "No object selected";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "BC");
			this.imageList1.Images.SetKeyName(1, "DP");
			this.imageList1.Images.SetKeyName(2, "ATT");
			this.imageList1.Images.SetKeyName(3, "ADDIN");
			this.imageList1.Images.SetKeyName(4, "FLD");
			this.imageList1.Images.SetKeyName(5, "DOM");
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.linkLabel1.Location = new System.Drawing.Point(8, 328);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(72, 23);
			this.linkLabel1.TabIndex = 2;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Designer";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// AddinToolWindow
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.linkLabel1);
			this.Name = "AddinToolWindow";
			this.Size = new System.Drawing.Size(260, 344);
			this.DoubleClick += new System.EventHandler(this.AddinToolWindow_DoubleClick);
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods

		/// <summary>
		/// Null until OnSelectionChanged has seen a Vallevan project; afterwards it keeps the most
		/// recent one even when the selection moves elsewhere.
		/// </summary>
		public static IGxKnowledgeBaseAccesor KB
		{
			get{return m_KBAccessor;}
		}

		/// <summary>
		/// A hierarchy counts as a Vallevan project only if it implements IGxKnowledgeBaseAccesor;
		/// the out value is that cast, or null.
		/// </summary>
		private bool IsVallevanProject(IVsHierarchy pHier, out IGxKnowledgeBaseAccesor kbAccessor)
		{
			kbAccessor = pHier as IGxKnowledgeBaseAccesor;
			return kbAccessor != null;
		}

		#region IVsSelectionEvents Members

		/// <summary>
		/// The accessor is stored before ProcessSelection because ConvertCustomProperties reads the
		/// static field, not the argument, and CheckDesigner runs last because it depends on
		/// m_CurrentSelected and multipleSelection set during processing. Outside a Vallevan
		/// project only the current selection is cleared and the grids keep their contents; the
		/// shell always gets S_OK.
		/// </summary>
		public int OnSelectionChanged(IVsHierarchy pHierNew, ISelectionContainer pSCNew)
		{
		    IGxKnowledgeBaseAccesor kbAccessor;
		    if (IsVallevanProject(pHierNew, out kbAccessor))
		    {
                m_KBAccessor = kbAccessor;
                if (pSCNew != null)
                    ProcessSelection(kbAccessor, pSCNew);
                CheckDesigner();
		    }
            else
            {
                m_CurrentSelected = null;
            }
            return VSConstants.S_OK;
		}

		private string ConvertCustomProperties()
		{
			// The definition file lives in the folder of model 1, and an existing CustomProps.dktp
			// is reused as is, so changes to the custom properties are not picked up while that
			// file exists.
			IGxComModel model = m_KBAccessor.GetModelById(1);
			string fileDkt = Path.Combine(model.FullPath,"CustomProps.dktp");
			if (m_KBAccessor != null && !File.Exists(fileDkt))
			{
				// Argument 1 yields the properties that group 0 applies to ATT objects inside BC;
				// argument 0 yields the set applied separately to BC and to DP objects.
				string propsOg = model.GetCustomProperties(1);
				string propsEx = model.GetCustomProperties(0);
				// When both property strings are empty no file is written, yet the path is still
				// returned; ProcessSelection then reads no file and goes on with a null definition.
				if (propsOg.Length > 0 || propsEx.Length > 0)
				{
					Vallevan.AddIns.Definition.AddInDefinition customProps = new Vallevan.AddIns.Definition.AddInDefinition();
					customProps.Configuration = new Vallevan.AddIns.Definition.Configuration();
					customProps.Configuration.Name = "Custom Properties";
					customProps.Configuration.Category = "User Defined Properties";
					customProps.Metadata = new Vallevan.AddIns.Definition.AddinMetadata();

					customProps.Metadata.Properties = new Vallevan.AddIns.Definition.PropertiesGroup[3];

					customProps.Metadata.Properties[0] = GetDKTPGroup(propsOg, "ATT", "BC");
					customProps.Metadata.Properties[1] = GetDKTPGroup(propsEx, "BC", "");
					customProps.Metadata.Properties[2] = GetDKTPGroup(propsEx, "DP" , "");

					XmlSerializer s = new XmlSerializer(typeof(Vallevan.AddIns.Definition.AddInDefinition));
					// The file is written as UTF-16 via Encoding.Unicode, and ProcessSelection
					// later reads it back with the same XmlSerializer type.
					XmlTextWriter r = new XmlTextWriter(fileDkt, System.Text.Encoding.Unicode);
					s.Serialize(r, customProps);
					r.Flush();
					r.Close();						
				}
			}
			return fileDkt;
		}

		/// <summary>
		/// Builds one PropertiesGroup from an XML string of /Properties/Property elements. The
		/// array is sized from the match count and filled in document order, and an empty string
		/// gives an empty array without parsing. For example, one Property with Name X and Type
		/// Numeric becomes a Property named and labelled X, typed System.Int32, with empty
		/// description and default.
		/// </summary>
		private Vallevan.AddIns.Definition.PropertiesGroup GetDKTPGroup(string props, string apply, string applyIn)
		{
			Vallevan.AddIns.Definition.PropertiesGroup group = new Vallevan.AddIns.Definition.PropertiesGroup();
			group.ApplyTo = apply;
			group.ApplyIn = applyIn;
			if (props.Length == 0)
			{
				group.Properties = new Vallevan.AddIns.Definition.Property[0];
				return group;
			}

			StringReader read = new StringReader(props);
			XPathDocument doc = new XPathDocument(read);
			XPathNodeIterator nav = doc.CreateNavigator().Select("/Properties/Property");
			group.Properties = new Vallevan.AddIns.Definition.Property[nav.Count];
			int i = 0;
			while (nav.MoveNext())
			{
				string name, defVal, val, typeS, desc;
				// Any child that is missing or appears more than once comes back as an empty
				// string from GetValueOf instead of failing.
				this.GetValueOf(nav.Current, "Name", out name);
				this.GetValueOf(nav.Current, "Description", out desc);
				this.GetValueOf(nav.Current, "Default", out defVal);
				this.GetValueOf(nav.Current, "Value", out val);
				this.GetValueOf(nav.Current, "Type", out typeS);
				Vallevan.AddIns.Definition.Property prop = new Vallevan.AddIns.Definition.Property();
				prop.Name = name;
				prop.Description = desc;
				prop.DefaultValue = defVal;
				prop.FriendlyName = name;
				prop.Type = GetTypeForCustomPropertyType(typeS);
				group.Properties[i] = prop;
				i++;
			}
			read.Close();
			
			return group;
		}

		/// <summary>
		/// Matching is case-insensitive through ToUpper, so Numeric and NUMERIC both give
		/// System.Int32; any unrecognised name, including an empty one, falls back to
		/// System.String.
		/// </summary>
		private string GetTypeForCustomPropertyType(string customPropType)
		{
			switch (customPropType.ToUpper())
			{
				case "CHARACTER":
					return "System.String";
				case "NUMERIC":
					return "System.Int32";
				case "BOOLEAN":
					return "System.Boolean";
				case "DATAPROVIDER":
					return "Vallevan.Types.DataProvider";
				case "BUSINESSCOMPONENT":
					return "Vallevan.Types.BusinessComponent";
				case "VALLEVANOBJECT":
					return "Vallevan.Types.VallevanObject";
				default:
					return "System.String";
			}
		}

		/// <summary>
		/// Only exactly one match counts: zero or several matches give an empty string and false.
		/// Callers in this class ignore the returned bool and use the string.
		/// </summary>
		private bool GetValueOf(XPathNavigator nav, string query, out string val)
		{
			XPathNodeIterator iter = nav.Clone().Select(query);
			if (iter.Count == 1)
			{
				iter.MoveNext();
				val = iter.Current.Value;
				return true;
			}
			val = "";
			return false;
		}

		/// <summary>
		/// The link is turned off first so that every path leaves it disabled unless a match is
		/// found. It is enabled only for a single selection whose metadata type is exactly ADDIN
		/// and whose name equals, case-insensitively, the Configuration.Name of an add-in that has
		/// a non-empty CustomDesigner. ShowDesigners repeats the same test.
		/// </summary>
		private void CheckDesigner()
		{
			this.linkLabel1.Enabled = false;
			Hashtable addins = PropertiesDefinition.Addins;
			if (m_CurrentSelected != null && !this.multipleSelection)
			{
				string type = "";
				string name = "";
				this.m_CurrentSelected.GetMetadataType(ref type);
				this.m_CurrentSelected.GetMetadataName(ref name);
				foreach (AddInDefinition def in addins.Values)
				{
					if (def.Configuration.CustomDesigner.Length > 0 && type == "ADDIN" && def.Configuration.Name.ToLower() == name.ToLower())
					{
						this.linkLabel1.Enabled = true;
						break;
					}
				}
			}
		}

		private void ProcessSelection(IGxKnowledgeBaseAccesor kbAccessor, ISelectionContainer pSCNew)
		{
			if (kbAccessor == null)
				return;
			string addinsXml = "";
			kbAccessor.GetAddins(ref addinsXml);

			XmlSerializer s = new XmlSerializer(typeof(Vallevan.AddIns.Definition.AddInDefinition));
			AddInDefinition addinDef = null;
			try
			{
				// Any failure while creating or reading the definition file is shown in a message
				// box, and processing goes on with addinDef still null.
				string file = ConvertCustomProperties();
				if (File.Exists(file))
				{
					XmlTextReader reader = new XmlTextReader(file);
					// With no resolver set, the reader does not fetch external DTDs or entities
					// referenced by the file.
					reader.XmlResolver = null;
					addinDef = s.Deserialize(reader) as AddInDefinition;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.GetType() + "\r\n" + e.StackTrace + "\r\n");
			}
			uint selectedObjectsCount;
			pSCNew.CountObjects(SELECTION_ALL_OBJECTS, out selectedObjectsCount);
			if (selectedObjectsCount > 0)
			{
				object[] arrObj = new object[selectedObjectsCount];
				pSCNew.GetObjects(SELECTION_ALL_OBJECTS, selectedObjectsCount, arrObj);
				this.multipleSelection = (selectedObjectsCount > 1);
				ArrayList generalList = new ArrayList();
				ArrayList dependentList = new ArrayList();
				// Passed by ref through every iteration, so the owner's MetadataObject is built
				// once, for the first selected object that has an owner, and then reused for the
				// rest.
				MetadataObject metadataParent = null;
				for (int i = 0; i < selectedObjectsCount; i++)
				{
					object obj = arrObj[i];
					MetadataObject generalObject, dependentObject;
					this.SelectObject(obj, addinsXml, addinDef, out generalObject, out dependentObject, ref metadataParent);
					if (generalObject != null)
						generalList.Add(generalObject);
					if (dependentObject != null)
					{
						// A dependent object with no properties is dropped, so it never reaches
						// the second grid.
						if (dependentObject.GetProperties().Count > 0)
						{
							dependentList.Add(dependentObject);
							// Only the last selected object's dependent entry gets SaveOnSet, and
							// only if it has properties. For example, with three objects selected,
							// only index 2 qualifies.
							if (i == (int)(selectedObjectsCount - 1))
								dependentObject.SaveOnSet = true;
						}
					}
				}
				this.ShowInGrids(generalList, dependentList);
				this.RefreshTabs();
			}
		}

		/// <summary>
		/// Each grid is assigned only when its list is non-empty, so an empty list leaves that grid
		/// with whatever UpdateInterface or an earlier selection left in it.
		/// </summary>
		private void ShowInGrids(ArrayList listGeneral, ArrayList listDependent)
		{
			if (listGeneral.Count > 0)
				this.propertyGrid1.SelectedObjects = listGeneral.ToArray();
			if (listDependent.Count > 0)
				this.propertyGrid2.SelectedObjects = listDependent.ToArray();
		}

		/// <summary>
		/// When propertyGrid2 holds several objects, SelectedObject returns the first one, so any
		/// dependent object keeps the second page visible.
		/// </summary>
		private void RefreshTabs()
		{
			if (propertyGrid2.SelectedObject != null)
			{
				this.tabPage2.PageVisible = true;
				this.tabControl1.SelectedTabPageIndex = 2;
			}
			else
			{
				this.tabPage2.PageVisible = false;
			}
		}


		/// <summary>
		/// Clears both grids before filling the header, so the grids are empty until ShowInGrids
		/// assigns new objects. An icon supplied through ISupportMetadataUI is preferred over the
		/// image-list lookup.
		/// </summary>
		private void UpdateInterface()
		{
			this.ResetProperties();
			if (m_CurrentSelected != null)
			{
				if (multipleSelection)
				{
					this.label1.Text = "Multiple Selection";
				}
				else
				{
					string name = "";
					this.m_CurrentSelected.GetMetadataName(ref name);
					this.label1.Text = name;
				}
				string type = "";
				this.m_CurrentSelected.GetMetadataType(ref type);
				Vallevan.AddIns.Definition.ISupportMetadataUI ui = m_CurrentSelected as Vallevan.AddIns.Definition.ISupportMetadataUI;
				if(ui != null)
					this.pictureBox1.Image = ui.GetIcon();
				else
					this.pictureBox1.Image = GetImage(type);
			}
			else
			{
				this.label1.Text = "No metadata";
				this.pictureBox1.Image = null;
				this.m_CurrentSelected = null;
			}
		}

		/// <summary>
		/// The ImageList key lookup ignores case, so bc finds BC. Long names Attribute and Domain
		/// map to ATT and DOM, and any other unknown type gets no icon.
		/// </summary>
		private Image GetImage(string type)
		{
			if (imageList1.Images.ContainsKey(type.ToUpper()))
				return imageList1.Images[type];
			switch (type.ToUpper())
			{
				case "ATTRIBUTE":
					return imageList1.Images["ATT"];
				case "DOMAIN":
					return imageList1.Images["DOM"];
			}
			return null;
		}

		private void ResetProperties()
		{
			this.propertyGrid1.SelectedObject = null;
			this.propertyGrid2.SelectedObject = null;
		}

		/// <summary>
		/// Establece las propiedades del objeto 
		/// </summary>
		/// <param name="propSet">Propiedades enviadas desde el generador de Vallevan</param>
		/// <param name="parentChanged">Indica que debe guardarse el padre. Ej: modificar la pk del dp.</param>
		private void SetProperties(MetadataObject objMetadata, MetadataObject objMetadataParent, IGxComPropertySet propSet, string prefix, out bool parentChanged)
		{
			parentChanged = false;
			int count = 0;
			propSet.GetCount(ref count);
			for (int i = 0; i < count; i++)
			{
				BscProjComProperty prop = null;
				propSet.GetProperty(i, ref prop);
				if (prop.Name == "IsDescription" && objMetadataParent != null)
				{
					bool flag = Boolean.Parse(prop.Value);
					if (flag)
					{
						AttributeInObject tmp = new AttributeInObject();
						tmp.Name = objMetadata.ObjectMetadata.Object.Name;
						bool specified;
						string desAttName = (string)objMetadataParent.ObjectMetadata.GetPropertyValue(prefix + "DescriptionAttribute", out specified);
						if (desAttName.Length == 0)
						{
							objMetadataParent.ObjectMetadata.SetProperty(prefix + "DescriptionAttribute", tmp, "", false);
							parentChanged = true;
						}
					}
				}
				if (prop.Type == 11u)
				{
					string val = prop.Value;
					bool boolVal = bool.Parse(val);
					objMetadata.SetPropertyValue(prefix + prop.Name, boolVal);
				}
				else
				{
					objMetadata.SetPropertyValue(prefix + prop.Name, (prop.Value));
				}
			}
		}

		//si el type viene en la forma clase:ubicacion devuelve ubicacion en location
		private void GetObjectInformation(string metadataType, out string type, out string location, out ObjectClass? cls)
		{
			string[] args = metadataType.Split(':');
			cls = null;
			type = args[0];
			location = (args.Length > 1) ? args[1] : "";
			
			if (type == "ATT")
				type = "Attribute";
			if (type == "DVP")
				type = "DP";

			try
			{
				cls = (ObjectClass)Enum.Parse(typeof(ObjectClass), type, true);				
			}
			catch{}
			// The out type is reset to the raw first segment, so only cls sees the ATT and DVP
			// translations.
			type = args[0];
		}
		
		/// <summary>
		/// Builds the grid objects for one selected item. The General object uses the item's own
		/// metadata and full type string, while the dependent object describes the item in the
		/// context of its metadata owner, using the owner's related info for this name and class.
		/// </summary>
		private void SelectObject(object obj, string addinsModel, AddInDefinition customProps, out MetadataObject generalObject, out MetadataObject dependentObject, ref MetadataObject metadataParent)
		{
			Trace.TraceInformation("Enter Selection \n");
			generalObject = null;
			dependentObject = null;
			Jalnora.Common.Properties.PropertyAdapter pAD = obj as Jalnora.Common.Properties.PropertyAdapter;
			if (pAD != null)
			{
				// Items wrapped in a PropertyAdapter are replaced by the object that owns the
				// properties before any metadata checks.
				obj  = pAD.GetPropertyOwner(null);
			}
			ISupportMetadata sm = obj as ISupportMetadata;
			if (sm != m_CurrentSelected)
			{
				m_CurrentSelected = sm;
				UpdateInterface();
			}
			else if (propertyGrid1.SelectedObject != null || propertyGrid2.SelectedObject != null)
			{
				// Reselecting the current object while either grid already shows something returns
				// early with both outputs null, so nothing is rebuilt or added to the lists.
				return;
			}

			// Defaults to the selected object itself and is replaced by its metadata owner when
			// GetMetadataOwner returns one.
			m_Owner = m_CurrentSelected;
			if (sm != null)
			{
				string metadata = "", name = "", type = "";
				bool okMetadata = true;
				try
				{
					metadata = sm.GetMetadata();
				}
				catch
				{
					// A failed GetMetadata still lets the dependent object be built, but the
					// General object is then discarded.
					okMetadata = false;
				}
				sm.GetMetadataName(ref name);
				sm.GetMetadataType(ref type);
				Trace.TraceInformation(type);
				
				string typeClass, location;
				ObjectClass? cls;
				GetObjectInformation(type, out typeClass, out location, out cls);

				ISupportMetadata mdOwner = null;
				try
				{
					sm.GetMetadataOwner(ref mdOwner);
					if (mdOwner != null)
						m_Owner = mdOwner;
				}
				catch{}

				if (mdOwner != null)
				{
					string mdOOwner = mdOwner.GetMetadata();
					
					string typeOwner = "", name2 = "";
					mdOwner.GetMetadataName(ref name2);
					mdOwner.GetMetadataType(ref typeOwner);

					tabPage2.Text = "In " + name2;
					Trace.TraceInformation("Parent: " + typeOwner);
					string owner = typeOwner;
					// The owner context is the owner's type, plus the location taken from the
					// item's own type when there is one, for example BC:Main.
					if (location.Length > 0)
						owner = typeOwner + ":" + location;
					MetadataObject objectForGridR2 = GetMetadataObject(name, addinsModel, customProps, "", typeClass, owner);
					if (objectForGridR2 != null)
					{
						objectForGridR2.ObjectMetadata.Object.Name = name;
						objectForGridR2.SelectedObject = sm;
						objectForGridR2.OwnerObject = mdOwner;

						if (metadataParent == null)
							metadataParent = GetMetadataObject(name2, addinsModel, customProps, mdOOwner, typeOwner, "");

						objectForGridR2.Parent = metadataParent.ObjectMetadata;
						Vallevan.AddIns.Definition.Objects.ObjectMetadata relatedInfo = metadataParent.ObjectMetadata.GetRelatedInfo(name, cls);						
						objectForGridR2.InitializeObject(relatedInfo);
						this.ConvertBuiltInProperties(sm, metadataParent, objectForGridR2);
						this.ConvertCustomProperties(sm, objectForGridR2);
						dependentObject = objectForGridR2;
					}
				}
				
				// Any exception while building the General object is swallowed and leaves
				// generalObject null.
				try
				{
					MetadataObject objectForGridR1 = GetMetadataObject(name, addinsModel, customProps, metadata, type, "");
					if (objectForGridR1 != null)
					{
						if (okMetadata)
						{
							objectForGridR1.SelectedObject = sm;
							objectForGridR1.OwnerObject = null;
							objectForGridR1.ObjectMetadata.Object.Name = name;
							this.ConvertBuiltInProperties(sm, null, objectForGridR1);
							this.ConvertCustomProperties(sm, objectForGridR1);
							generalObject = objectForGridR1;
						}
					}
				}
				catch 
				{
				}
			}
			else
			{
				ResetProperties();
			}
		}

		private void ConvertBuiltInProperties(ISupportMetadata obj, MetadataObject metadataParent, MetadataObject metadataObject)
		{
		}

		private void ConvertCustomProperties(ISupportMetadata obj, MetadataObject metadataObject)
		{
		}
		
		
		private bool GetId(string xml, out string name, out string type)
		{
			name = "";
			type = "";
			StringReader read = new StringReader(xml);
			XPathDocument doc = new XPathDocument(read);
			XPathNodeIterator nav = doc.CreateNavigator().Clone().Select("/Metadata/*[local-name()='Object']/Name");
			if (nav.Count != 1)
				return false;
			nav.MoveNext();
			name = nav.Current.Value;

			nav = doc.CreateNavigator().Clone().Select("/Metadata/*[local-name()='Object']/Class");
			if (nav.Count != 1)
				return false;
			nav.MoveNext();
			type =nav.Current.Value;
			return true;
		}

		/// <summary>
		/// Obtiene la clase que debe mostrarse en el PropertyGrid, en función tanto de los addins
		/// que intervienen como de la metadata del objeto.
		/// </summary>
		private MetadataObject GetMetadataObject(string name, string model, AddInDefinition customProps, string currentMetadata, string type, string where)
		{
			// A null metadata string becomes empty before the MetadataObject is constructed.
			if (currentMetadata == null)
				currentMetadata = "";
			return new MetadataObject(name, model, customProps, currentMetadata, type, where);
		}

		#endregion

		/// <summary>
		/// Opens the designer for the object in the grid of the active tab: page 0 uses
		/// propertyGrid1, and every other page uses propertyGrid2.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			MetadataObject obj;
			if (this.tabControl1.SelectedTabPageIndex == 0)
			{
				obj = this.propertyGrid1.SelectedObject as MetadataObject;
				ShowDesigners(obj);
			}
			else
			{
				obj = this.propertyGrid2.SelectedObject as MetadataObject;
				ShowDesigners(obj);
			}  
		}

		/// <summary>
		/// The dialog opens whenever an object and a current selection exist, even if no add-in
		/// designer matched and the category list is empty. On OK both grids are refreshed, then
		/// the object's metadata is updated and saved, in that order.
		/// </summary>
		private void ShowDesigners(MetadataObject obj)
		{
			if (obj != null)
			{
				ArrayList designers = new ArrayList();
				Hashtable addins = PropertiesDefinition.Addins;
				if (m_CurrentSelected != null)
				{
					string type = "";
					string name = "";
					this.m_CurrentSelected.GetMetadataType(ref type);
					this.m_CurrentSelected.GetMetadataName(ref name);
					foreach (AddInDefinition def in addins.Values)
					{
						if (def.Configuration.CustomDesigner.Length > 0 && type == "ADDIN" && def.Configuration.Name.ToLower() == name.ToLower())
						{
							designers.Add(def);
							break;
						}
					}
					CustomEditDialog d = new CustomEditDialog(new ObjectForDesigner(obj));
					d.Categories = designers;
					if (d.ShowDialog() == DialogResult.OK)
					{
						this.propertyGrid1.Refresh();
						this.propertyGrid2.Refresh();
						obj.UpdateObjectMetadata();
						obj.Save();
					}
				}
			}
		}
		

		private void AddinToolWindow_DoubleClick(object sender, EventArgs e)
		{
		}




		#endregion

		#region Public Properties
		
		/// <summary>
		/// The metadata owner of the last item SelectObject processed, or that item itself when it
		/// has no owner.
		/// </summary>
		public static ISupportMetadata Object
		{
			get{return m_Owner;}
		}

		#endregion

		#region IVallevanDesignHost Members

		/// <summary>
		/// Returns a one-element list that may contain null; with several objects in propertyGrid1
		/// it holds only the first.
		/// </summary>
		internal ArrayList GetSelection()
		{
			ArrayList list = new ArrayList();
			list.Add(this.propertyGrid1.SelectedObject);
			return list;
		}

		#endregion
	}
}
