/*
 * Builds the window for a smart part from an ExtendedWindowSmartPartInfo. It takes the given form
 * or a new one, finds or adds a tool strip, fills the rest with the smart part and sizes the
 * client area to the part plus the strip. When definitions are given, the strip is registered as
 * UICommandsSite and the adapter adds their entries. On FormClosed the entries are removed before
 * the site is unregistered.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Vallevan.Practices.CompositeUI.Workspaces
{
	/// <summary>
	/// A window workspace that opens a smart part in the View its ExtendedWindowSmartPartInfo gives,
	/// with the information's commands on the view's tool strip (the site UICommandsSite).
	/// </summary>
	public class ExtendedWindowWorkspace : WindowWorkspace
	{
		public ExtendedWindowWorkspace(IWin32Window owner)
			: base(owner)
		{
		}

		protected override Form CreateForm(Control smartPart, ISmartPartInfo smartPartInfo)
		{
			ExtendedWindowSmartPartInfo info = smartPartInfo as ExtendedWindowSmartPartInfo;
			// Any other information falls back to the plain window workspace.
			if (info == null)
				return base.CreateForm(smartPart, smartPartInfo);
			// Read before docking and adding the part can change its size.
			System.Drawing.Size size = smartPart.Size;
			Form form = info.View ?? new Form();
			form.StartPosition = info.StartPosition;
			form.Text = info.Title;
			ToolStrip strip = null;
			// Keeps the first ToolStrip among the form's controls, such as one the modal view
			// service already added.
			foreach (Control control in form.Controls)
				strip = strip ?? control as ToolStrip;
			if (strip == null && info.UICommandDefinitions != null)
			{
				strip = new ToolStrip();
				strip.Dock = DockStyle.Top;
				form.Controls.Add(strip);
			}
			smartPart.Dock = DockStyle.Fill;
			form.Controls.Add(smartPart);
			// Brought to the front so fill docking lays it out after the top strip and leaves the
			// strip uncovered.
			smartPart.BringToFront();
			// A 300×200 part with a 25-pixel strip gives a 300×225 client area.
			form.ClientSize = new System.Drawing.Size(size.Width, size.Height + (strip == null ? 0 : strip.Height));
			if (info.UICommandDefinitions != null)
			{
				info.WorkItem.UIExtensionSites.RegisterSite(info.UICommandsSite, strip);
				info.UICommandDefinitionAdapterService.AddElements(info.WorkItem, info.UICommandDefinitions, null);
				form.FormClosed += delegate
				{
					info.UICommandDefinitionAdapterService.RemoveElements(info.WorkItem, info.UICommandDefinitions);
					info.WorkItem.UIExtensionSites.UnregisterSite(info.UICommandsSite);
				};
			}
			return form;
		}
	}
}
