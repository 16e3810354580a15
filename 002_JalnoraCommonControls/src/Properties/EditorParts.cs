using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalnora.Common.Controls.Properties
{
	/// <summary>
	/// The button beside the text that drops the property's editor; a modal editor shows an
	/// ellipsis, a drop-down one an arrow.
	/// </summary>
	internal class EditorButton : Button
	{
		private bool isDialog;

		public EditorButton()
		{
			SetStyle(ControlStyles.Selectable, false);
			Text = "v";
		}

		public bool IsDialog
		{
			get { return isDialog; }
			set
			{
				isDialog = value;
				Text = value ? "..." : "v";
			}
		}
	}

	/// <summary>
	/// Paints the current value with the type editor's PaintValue.
	/// </summary>
	internal class PreviewControl : Control
	{
		private PropertyEditor m_editor;

		public PreviewControl(PropertyEditor editor)
		{
			m_editor = editor;
			SetStyle(ControlStyles.Selectable, false);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			UITypeEditor typeEditor = m_editor.Editor;
			if (typeEditor != null && m_editor.Value != null)
			{
				Rectangle r = ClientRectangle;
				r.Width -= 1;
				r.Height -= 1;
				typeEditor.PaintValue(new PaintValueEventArgs(null, m_editor.Value, e.Graphics, r));
				e.Graphics.DrawRectangle(SystemPens.WindowText, r);
			}
		}
	}

	/// <summary>
	/// The editor service handed to type editors: drop-down controls open in a borderless form
	/// under the property editor, dialogs open modally.
	/// </summary>
	internal class EditorService : IWindowsFormsEditorService, IServiceProvider
	{
		private PropertyEditor m_editor;
		private Form m_dropDownForm;

		public EditorService(PropertyEditor editor)
		{
			m_editor = editor;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IWindowsFormsEditorService))
				return this;
			return null;
		}

		public void DropDownControl(Control control)
		{
			m_dropDownForm = new Form();
			m_dropDownForm.FormBorderStyle = FormBorderStyle.None;
			m_dropDownForm.ShowInTaskbar = false;
			m_dropDownForm.StartPosition = FormStartPosition.Manual;
			m_dropDownForm.Controls.Add(control);
			control.Dock = DockStyle.Fill;
			Point location = m_editor.PointToScreen(new Point(0, m_editor.Height));
			m_dropDownForm.SetBounds(location.X, location.Y, Math.Max(m_editor.Width, control.Width), control.Height);
			m_dropDownForm.Deactivate += delegate(object sender, EventArgs e) { CloseDropDown(); };
			m_dropDownForm.Show(m_editor.FindForm());
			// Runs the messages until the drop-down is closed, as a modal drop-down does.
			while (m_dropDownForm != null && m_dropDownForm.Visible)
				Application.DoEvents();
			if (m_dropDownForm != null)
				m_dropDownForm.Controls.Remove(control);
			m_dropDownForm = null;
		}

		public void CloseDropDown()
		{
			if (m_dropDownForm != null)
				m_dropDownForm.Hide();
		}

		public DialogResult ShowDialog(Form dialog)
		{
			return dialog.ShowDialog(m_editor.FindForm());
		}

		public void HideForm()
		{
			CloseDropDown();
		}

		public void SystemColorsChanged()
		{
			if (m_dropDownForm != null)
				m_dropDownForm.BackColor = SystemColors.Window;
		}
	}
}
