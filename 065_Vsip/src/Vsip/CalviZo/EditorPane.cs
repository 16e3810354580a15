/*
 * Hosts the add-in definition editor inside the shell. Loading deserializes the .dktp file into an
 * AddInDefinition and rebuilds the designer's three categories on it. Saving first flushes every
 * category's edits into the definition, then serializes it back to the same path. Selecting a
 * category records it as current, and shell commands are routed to the first command target found
 * in that category's control.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Vallevan.AddIns.Definition;

namespace Vsip.CalviZo
{
	/// <summary>
	/// The add-in definition (.dktp) editor: the definition's general settings, output projects
	/// and metadata as categories of a CompositeDesigner. It is both the document's view and its
	/// data; commands go to the control of the selected category.
	/// </summary>
	public class EditorPane : WindowPane, IVsPersistDocData, IOleCommandTarget
	{
		private CalviZo package;
		/// <summary>
		/// Created once with the pane and reused across reloads. LoadCategories clears it rather
		/// than replacing it, so the event subscription made in the constructor stays valid.
		/// </summary>
		private CompositeDesigner designer = new CompositeDesigner();
		/// <summary>
		/// Replaced on every load. The categories are built on parts of this object, so LoadDocData
		/// rebuilds them after replacing it.
		/// </summary>
		private AddInDefinition definition;
		/// <summary>
		/// Used for loading, saving and resolving relative template paths. The rename and
		/// untitled-path calls update it.
		/// </summary>
		private string fileName;
		/// <summary>
		/// Null until the first category is selected, and until then every command is reported as
		/// unsupported.
		/// </summary>
		private Category currentCategory;
		private ProjectsCategory projectsCategory;
		private bool reloadCategories;

		/// <summary>
		/// No service provider is passed to the base class, so GetService relies on the site the
		/// shell gives the pane later.
		/// </summary>
		public EditorPane(CalviZo package) : base(null)
		{
			this.package = package;
			designer.CategorySelected += new CompositeDesigner.SelectCategoryEventHandler(designer_CategorySelected);
		}

		public override IWin32Window Window
		{
			// The designer control is the window the shell shows for this pane.
			get { return designer; }
		}

		public CompositeDesigner Designer
		{
			get { return designer; }
		}

		/// <summary>
		/// Set when the output projects changed, so that their categories are built again before
		/// another category is shown.
		/// </summary>
		public bool ReloadCategories
		{
			get { return reloadCategories; }
			set { reloadCategories = value; }
		}

		public object GetVsService(Type serviceType)
		{
			return GetService(serviceType);
		}

		/// <summary>
		/// Shows the objects in the Properties window.
		/// </summary>
		public void OnSelectionChange(ArrayList objects)
		{
			// Without a selection-tracking service the call does nothing.
			ITrackSelection track = GetService(typeof(STrackSelection)) as ITrackSelection;
			if (track == null)
				return;
			SelectionContainer container = new SelectionContainer();
			// The same list is used as both the selectable and the selected objects, so the
			// Properties window shows exactly these objects.
			container.SelectableObjects = objects;
			container.SelectedObjects = objects;
			track.OnSelectChange(container);
		}

		/// <summary>
		/// Opens a template, relative paths from the definition's folder.
		/// </summary>
		public void OpenTemplate(string path)
		{
			// Rooted paths are used as given, and a relative path stays relative while the
			// definition has no file name. For example, T\a.tt next to C:\D\x.dktp becomes
			// C:\D\T\a.tt.
			if (!Path.IsPathRooted(path) && fileName != null)
				path = Path.Combine(Path.GetDirectoryName(fileName), path);
			IVsUIShellOpenDocument shell = (IVsUIShellOpenDocument)GetService(typeof(SVsUIShellOpenDocument));
			Guid view = Guid.Empty;
			Microsoft.VisualStudio.OLE.Interop.IServiceProvider provider;
			IVsUIHierarchy hierarchy;
			uint itemId;
			IVsWindowFrame frame;
			// A failing HRESULT from the shell is thrown as an exception here, so the caller sees
			// open failures.
			ErrorHandler.ThrowOnFailure(shell.OpenDocumentViaProject(path, ref view, out provider, out hierarchy, out itemId, out frame));
			// The frame is shown only when the shell returned one.
			if (frame != null)
				frame.Show();
		}

		private void LoadCategories()
		{
			// Existing categories are removed first so that a reload does not add duplicates.
			designer.Clear();
			// Each named field must exist on the configuration object, or the FieldsBag
			// constructor throws.
			designer.Categories.Add(new Category("General", null, new FieldsBag(definition.Configuration, "Name", "Description", "Category", "DefaultLanguage", "CustomDesigner"), null));
			EditProjectsDialog projects = new EditProjectsDialog();
			projects.MyPane = this;
			// The definition's folder becomes the dialog's base path.
			projects.BasePath = Path.GetDirectoryName(fileName);
			// Kept in a field so that designer_CategorySelected can refresh this category alone.
			projectsCategory = new ProjectsCategory(this, definition, projects, projects);
			designer.Categories.Add(projectsCategory);
			EditAddinDialog metadata = new EditAddinDialog();
			metadata.MyPane = this;
			// The metadata category is built on definition.Metadata, with the same dialog passed
			// as both its control and its fourth argument.
			designer.Categories.Add(new Category("Metadata", metadata, definition.Metadata, metadata));
			designer.LoadCategories(null);
		}

		/// <summary>
		/// Shows the named public fields of an object (the Configuration has fields only) as
		/// properties in a property grid, and writes edits into them.
		/// </summary>
		private class FieldsBag : Jalnora.Helper.PropertyBag
		{
			private object target;

			public FieldsBag(object target, params string[] names)
			{
				// Each property's type is the declared type of its field. A name that matches no
				// public field makes GetField return null, and the constructor then throws
				// NullReferenceException.
				this.target = target;
				foreach (string name in names)
					Properties.Add(new Jalnora.Helper.PropertySpec(name, target.GetType().GetField(name).FieldType, null, null));
			}

			protected override object GetValue(Jalnora.Helper.PropertySpec spec)
			{
				// Values are read by reflection on every request, so the grid shows the field's
				// current value.
				return target.GetType().GetField(spec.Name).GetValue(target);
			}

			protected override void SetValue(Jalnora.Helper.PropertySpec spec, object value)
			{
				// The grid's value is written straight into the field. A value of the wrong type
				// makes FieldInfo.SetValue throw ArgumentException.
				target.GetType().GetField(spec.Name).SetValue(target, value);
			}
		}

		private void designer_CategorySelected(Category category)
		{
			// Recorded before any refresh, so command routing follows the newly selected category.
			currentCategory = category;
			// Selecting the projects category itself leaves the flag set, so the refresh waits
			// until another category is chosen.
			if (reloadCategories && category != projectsCategory)
			{
				// Cleared before the refresh so that one change leads to one rebuild.
				reloadCategories = false;
				// Flushed first so that edits still held in controls reach the definition before
				// the projects category is refreshed from it.
				designer.Flush();
				designer.RefreshCategory(projectsCategory);
			}
		}

		#region IVsPersistDocData

		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			fileName = pszMkDocument;
			XmlSerializer serializer = new XmlSerializer(typeof(AddInDefinition));
			using (XmlTextReader reader = new XmlTextReader(fileName))
			{
				// With no resolver, external resources such as a DTD are not fetched while
				// reading.
				reader.XmlResolver = null;
				// A malformed file makes Deserialize throw, and the exception leaves this method
				// instead of an error code being returned.
				definition = (AddInDefinition)serializer.Deserialize(reader);
			}
			// The path comes from where the file was opened, not from the file's contents.
			definition.CurrentPath = fileName;
			LoadCategories();
			// The document is marked clean last, after the categories are built, so a freshly
			// loaded document is not reported as modified.
			designer.Dirty = false;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Each category writes its control's changes into the definition, which is then saved.
		/// </summary>
		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			// Without this flush, edits still held in controls would be missing from the saved
			// file.
			designer.Flush();
			XmlSerializer serializer = new XmlSerializer(typeof(AddInDefinition));
			// dwSave is not read. The file is always written to fileName, and that same name is
			// returned as the document's name.
			using (XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
			{
				writer.Formatting = Formatting.Indented;
				serializer.Serialize(writer, definition);
			}
			// Dirty is cleared only after the write completes, so an exception while serializing
			// leaves it set.
			designer.Dirty = false;
			pbstrMkDocumentNew = fileName;
			pfSaveCanceled = 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
		{
			// The designer's flag is the only source of the document's modified state.
			pfDirty = designer.Dirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
		{
			pClassID = GuidList.guidEditorFactory;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
		{
			// Only the path is stored, and nothing is loaded.
			fileName = pszDocDataPath;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.Close()
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			// Later saves and reloads use the new path.
			fileName = pszMkDocumentNew;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
		{
			// Reloading is always allowed, and ReloadDocData reads from fileName again.
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.ReloadDocData(uint grfFlags)
		{
			// Reloading goes through LoadDocData, which replaces the definition and rebuilds every
			// category, so unsaved edits are dropped.
			return ((IVsPersistDocData)this).LoadDocData(fileName);
		}

		#endregion

		#region IOleCommandTarget

		private IOleCommandTarget CommandTarget
		{
			// Resolved again on every command, so it follows the current selection.
			get { return currentCategory == null ? null : FindTarget(currentCategory.Control); }
		}

		private static IOleCommandTarget FindTarget(Control control)
		{
			// A category with no control yields no target.
			if (control == null)
				return null;
			if (control is IOleCommandTarget)
				return (IOleCommandTarget)control;
			// The search is depth-first in child order and the first match wins. A control that is
			// itself a target is preferred over its children.
			foreach (Control child in control.Controls)
			{
				IOleCommandTarget target = FindTarget(child);
				if (target != null)
					return target;
			}
			return null;
		}

		public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			IOleCommandTarget target = CommandTarget;
			// Answering unsupported lets the shell keep routing the command elsewhere.
			if (target == null)
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
			return target.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
		}

		public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			IOleCommandTarget target = CommandTarget;
			// Exec uses the same lookup as QueryStatus, so status and execution reach the same
			// control while the selection stays unchanged.
			if (target == null)
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
			return target.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}

		#endregion
	}
}
