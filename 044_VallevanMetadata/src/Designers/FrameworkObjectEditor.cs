/*
 * A property-grid drop-down for picking a framework object. It lists the current business
 * framework's object names, closes on a click, and maps the chosen name back to its object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Vallevan.Metadata.Designers
{
	/// <summary>
	/// Drops down the objects of the current business framework to choose one.
	/// </summary>
	public class FrameworkObjectEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without the editor service or a current framework, the value is returned unchanged.
			if (editorService == null || BusinessFramework.CurrentBusinessFramework == null)
			{
				return value;
			}
			ListBox list = new ListBox();
			foreach (FrameworkObject frameworkObject in BusinessFramework.CurrentBusinessFramework.ObjectCollection)
			{
				list.Items.Add(frameworkObject.ObjectName);
			}
			// Preselects the current object's name, so the value must be a FrameworkObject or
			// null.
			list.SelectedItem = value != null ? ((FrameworkObject)value).ObjectName : null;
			list.Click += delegate { editorService.CloseDropDown(); };
			editorService.DropDownControl(list);
			// No selection, for example when the list closes before anything is picked, keeps the
			// old value.
			if (list.SelectedItem == null)
			{
				return value;
			}
			return BusinessFramework.CurrentBusinessFramework.FindFrameworkObjectByName((string)list.SelectedItem);
		}
	}
}
