// Stand-in for the Windows Forms layer of the Composite UI Application Block
// (Microsoft.Practices.CompositeUI.WinForms): the application whose shell is a form.
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	/// <summary>
	/// Tool strip items invoke commands and tool strips are UI extension sites; an exception that a
	/// window's event handler lets out goes to OnUnhandledException.
	/// </summary>
	public abstract class WindowsFormsApplication<TWorkItem, TShell> : CabShellApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
	{
		protected override void AddRequiredServices()
		{
			base.AddRequiredServices();
			Application.ThreadException += OnThreadException;
			RootWorkItem.Services.Get<ICommandAdapterMapService>().Register(typeof(ToolStripItem), typeof(EventCommandAdapter<ToolStripItem>));
			RootWorkItem.Services.Get<IUIElementAdapterFactoryCatalog>().RegisterFactory(new ToolStripUIAdapterFactory());
		}

		private void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			OnUnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, false));
		}
	}

	public class FormShellApplication<TWorkItem, TShell> : WindowsFormsApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
		where TShell : Form
	{
		protected override void Start()
		{
			Application.Run(Shell);
		}
	}

	/// <summary>
	/// A tool strip takes items at its end; a drop-down menu item into its drop-down.
	/// </summary>
	public class ToolStripUIAdapterFactory : IUIElementAdapterFactory
	{
		public bool Supports(object uiElement)
		{
			return uiElement is ToolStrip || uiElement is ToolStripDropDownItem;
		}

		public IUIElementAdapter GetAdapter(object uiElement)
		{
			if (uiElement is ToolStrip)
				return new ToolStripItemCollectionUIAdapter(((ToolStrip)uiElement).Items);
			return new ToolStripItemCollectionUIAdapter(((ToolStripDropDownItem)uiElement).DropDownItems);
		}
	}

	public class ToolStripItemCollectionUIAdapter : UIElementAdapter<ToolStripItem>
	{
		private ToolStripItemCollection m_Collection;

		public ToolStripItemCollectionUIAdapter(ToolStripItemCollection collection)
		{
			m_Collection = collection;
		}

		protected override ToolStripItem Add(ToolStripItem uiElement)
		{
			m_Collection.Add(uiElement);
			return uiElement;
		}

		protected override void Remove(ToolStripItem uiElement)
		{
			m_Collection.Remove(uiElement);
		}
	}
}
