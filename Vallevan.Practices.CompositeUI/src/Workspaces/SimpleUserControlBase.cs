using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.Workspaces
{
	/// <summary>
	/// The view of a form that edits one object through its controller: the object is bound to the
	/// BindingSource, the fields are read-only to delete or display it, and the form's commands save
	/// it in the mode given. An ApplicationException of the save, or the ArgumentException a provider
	/// refuses a value with, is shown and keeps the form open.
	/// </summary>
	public class SimpleUserControlBase : UserControl, ISimpleUserControl
	{
		public Control Control
		{
			get { return this; }
		}

		protected virtual SimpleControllerBase Controller
		{
			get { return null; }
		}

		protected virtual BindingSource BindingSource
		{
			get { return null; }
		}

		public virtual ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			return null;
		}

		protected virtual void ClearValues()
		{
		}

		protected virtual void SetReadOnlyFields()
		{
		}

		public virtual void SetInstance(object instance, VallevanMode mode)
		{
			Controller.Instance = instance;
			Controller.Mode = mode;
			BindingSource.DataSource = instance;
			if (mode == VallevanMode.Delete || mode == VallevanMode.Display)
				SetReadOnlyFields();
		}

		[CommandHandler("SaveAndClose")]
		public void SaveAndClose(object sender, EventArgs e)
		{
			if (Save())
				ParentForm.DialogResult = DialogResult.OK;
		}

		[CommandHandler("SaveAndNew")]
		public void SaveAndNew(object sender, EventArgs e)
		{
			if (Save())
				ClearValues();
		}

		[CommandHandler("Delete")]
		public void Delete(object sender, EventArgs e)
		{
			SaveAndClose(sender, e);
		}

		[CommandHandler("Close")]
		public void CloseForm(object sender, EventArgs e)
		{
			ParentForm.DialogResult = DialogResult.Cancel;
		}

		private bool Save()
		{
			ValidateChildren();
			BindingSource.EndEdit();
			try
			{
				Controller.Save();
				return true;
			}
			catch (Exception exception) when (exception is ApplicationException || exception is ArgumentException)
			{
				Controller.WorkItem.Services.Get<IUIMessageService>(true).ShowError(exception.Message);
				return false;
			}
		}
	}
}
