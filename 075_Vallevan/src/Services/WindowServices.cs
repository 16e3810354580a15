using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Vallevan.ToolWindows;

namespace Services
{
	///<summary>
	/// Interface of the export window service
	///</summary>
	[Guid("7591041a-2632-4cc5-bd8f-0bced671bffa")]
	public interface IExportWindowService : IDKLService
	{
	}

	/// <summary>
	/// Shows the add-in metadata tool window, for the shell's selection or for one object.
	/// </summary>
	public class AddinPropertyWindowService : IAddinPropertyWindowService
	{
		private Vallevan_ToolWindows package;
		private object kbAccesor;

		public AddinPropertyWindowService(Vallevan_ToolWindows package)
		{
			this.package = package;
		}

		public object KBAccesor
		{
			get { return kbAccesor; }
			set { kbAccesor = value; }
		}

		private AddinToolWindowPane Show()
		{
			Microsoft.VisualStudio.Shell.ToolWindowPane pane;
			package.ShowToolWindow(this, out pane);
			return (AddinToolWindowPane)pane;
		}

		public void ShowToolWindow()
		{
			Show();
		}

		/// <summary>
		/// Shows the window with the selection of that hierarchy.
		/// </summary>
		public void ShowToolWindow(IVsHierarchy hierarchy, ISelectionContainer container)
		{
			Show().ToolWindow.OnSelectionChanged(hierarchy, container);
		}

		/// <summary>
		/// Shows the object's metadata; the knowledge base accessor is the hierarchy it belongs to.
		/// </summary>
		public void Select(object obj)
		{
			Microsoft.VisualStudio.Shell.SelectionContainer container = new Microsoft.VisualStudio.Shell.SelectionContainer();
			container.SelectedObjects = new object[] { obj };
			container.SelectableObjects = container.SelectedObjects;
			ShowToolWindow(kbAccesor as IVsHierarchy, container);
		}
	}

	/// <summary>
	/// Shows the export tool window.
	/// </summary>
	public class ExportWindowService : IExportWindowService
	{
		private Vallevan_ToolWindows package;
		private object kbAccesor;

		public ExportWindowService(Vallevan_ToolWindows package)
		{
			this.package = package;
		}

		public object KBAccesor
		{
			get { return kbAccesor; }
			set { kbAccesor = value; }
		}

		public void ShowToolWindow()
		{
			Microsoft.VisualStudio.Shell.ToolWindowPane pane = package.FindToolWindow(typeof(ExportToolWindow), 0, true);
			Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(((IVsWindowFrame)pane.Frame).Show());
		}
	}
}
