// Stand-in for the Windows Forms layer of the Composite UI Application Block
// (Microsoft.Practices.CompositeUI.WinForms): the window and MDI workspaces and how a smart part asks
// for its window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	public class WindowSmartPartInfo : SmartPartInfo
	{
		private bool m_Modal;
		private Icon m_Icon;

		public bool Modal
		{
			get { return m_Modal; }
			set { m_Modal = value; }
		}

		public Icon Icon
		{
			get { return m_Icon; }
			set { m_Icon = value; }
		}
	}

	/// <summary>
	/// Keeps the smart parts shown and the active one; subclasses put them on screen.
	/// </summary>
	public abstract class FormWorkspaceBase : IWorkspace
	{
		protected Dictionary<object, Form> m_Windows = new Dictionary<object, Form>();

		public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		public ReadOnlyCollection<object> SmartParts
		{
			get { return new List<object>(m_Windows.Keys).AsReadOnly(); }
		}

		public void Show(object smartPart)
		{
			Show(smartPart, null);
		}

		/// <summary>
		/// A smart part already shown is only activated.
		/// </summary>
		public void Show(object smartPart, ISmartPartInfo smartPartInfo)
		{
			if (m_Windows.ContainsKey(smartPart))
			{
				Activate(smartPart);
				return;
			}
			WindowSmartPartInfo info = SmartPartInfo.GetInfo<WindowSmartPartInfo>(smartPart, smartPartInfo);
			Control control = (Control)smartPart;
			Form form = CreateForm(control, info);
			if (form.Text.Length == 0)
				form.Text = info.Title;
			if (info.Icon != null)
				form.Icon = info.Icon;
			m_Windows.Add(smartPart, form);
			form.Activated += delegate { RaiseActivated(smartPart); };
			form.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
				if (SmartPartClosing != null)
					SmartPartClosing(this, args);
				e.Cancel = args.Cancel;
			};
			form.FormClosed += delegate { m_Windows.Remove(smartPart); };
			RaiseActivated(smartPart);
			ShowForm(form, info);
		}

		private void RaiseActivated(object smartPart)
		{
			if (SmartPartActivated != null)
				SmartPartActivated(this, new WorkspaceEventArgs(smartPart));
		}

		protected abstract Form CreateForm(Control smartPart, ISmartPartInfo smartPartInfo);
		protected abstract void ShowForm(Form form, WindowSmartPartInfo info);

		public void Activate(object smartPart)
		{
			Form form;
			if (m_Windows.TryGetValue(smartPart, out form))
				form.Activate();
		}

		public void Close(object smartPart)
		{
			Form form;
			if (m_Windows.TryGetValue(smartPart, out form))
				form.Close();
		}
	}

	/// <summary>
	/// Each smart part in a window of its own, modal when its information says so. A modal window
	/// returns once closed; the smart part is then taken out of it, so it can still be read.
	/// </summary>
	public class WindowWorkspace : FormWorkspaceBase
	{
		private IWin32Window m_Owner;

		public WindowWorkspace()
		{
		}

		public WindowWorkspace(IWin32Window owner)
		{
			m_Owner = owner;
		}

		protected override Form CreateForm(Control smartPart, ISmartPartInfo smartPartInfo)
		{
			Form form = new Form();
			form.ClientSize = smartPart.Size;
			smartPart.Dock = DockStyle.Fill;
			form.Controls.Add(smartPart);
			return form;
		}

		protected override void ShowForm(Form form, WindowSmartPartInfo info)
		{
			if (info.Modal)
			{
				form.ShowDialog(m_Owner);
				foreach (KeyValuePair<object, Form> pair in new List<KeyValuePair<object, Form>>(m_Windows))
				{
					if (pair.Value == form)
						m_Windows.Remove(pair.Key);
				}
				form.Controls.Clear();
				form.Dispose();
			}
			else
			{
				form.Show(m_Owner);
			}
		}
	}

	/// <summary>
	/// Each smart part in a child window of the MDI parent form.
	/// </summary>
	public class MdiWorkspace : FormWorkspaceBase
	{
		private Form m_ParentForm;

		public MdiWorkspace(Form parentForm)
		{
			m_ParentForm = parentForm;
			m_ParentForm.IsMdiContainer = true;
		}

		protected override Form CreateForm(Control smartPart, ISmartPartInfo smartPartInfo)
		{
			Form form = new Form();
			form.MdiParent = m_ParentForm;
			form.ClientSize = smartPart.Size;
			smartPart.Dock = DockStyle.Fill;
			form.Controls.Add(smartPart);
			return form;
		}

		protected override void ShowForm(Form form, WindowSmartPartInfo info)
		{
			form.WindowState = FormWindowState.Maximized;
			form.Show();
		}
	}
}
