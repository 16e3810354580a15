using System;
using System.Collections;
using System.Windows.Forms;
using Jalnora.Common.Properties;
using Vallevan.AddIns.Definition;
using Vallevan.AddIns.Helper;

namespace Vallevan.AddIns.Dialogs
{
	/// <summary>
	/// Edits an object's add-in properties with the add-ins' own designers: one tab per add-in,
	/// holding the control its CustomDesigner names, initialized with the definition, the property
	/// bag it edits and the environment; OK saves each designer, and stays open while one refuses.
	/// </summary>
	public class CustomEditDialog : Form
	{
		private IPropertyBag bag;
		private ArrayList categories = new ArrayList();
		private ArrayList designers = new ArrayList();
		private TabControl tabs = new TabControl();

		public CustomEditDialog(IPropertyBag bag)
		{
			this.bag = bag;
			Text = "Designer";
			Width = 500;
			Height = 400;
			tabs.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 35;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(tabs);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The add-in definitions whose designers are shown.
		/// </summary>
		public ArrayList Categories
		{
			get { return categories; }
			set { categories = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (AddInDefinition definition in categories)
			{
				Type designerType = Type.GetType(definition.Configuration.CustomDesigner);
				if (designerType == null)
					continue;
				Control designer = (Control)Activator.CreateInstance(designerType);
				((ICustomAddinEditor)designer).Initialize(definition, bag, Vallevan.ToolWindows.Vallevan_ToolWindows.MyPackage.DTE);
				designers.Add(designer);
				designer.Dock = DockStyle.Fill;
				TabPage page = new TabPage(definition.Configuration.Name);
				page.Controls.Add(designer);
				tabs.TabPages.Add(page);
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			foreach (ICustomAddinEditor designer in designers)
			{
				if (DialogResult == DialogResult.OK && !designer.Save())
					e.Cancel = true;
			}
		}
	}
}
