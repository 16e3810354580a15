using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Vallevan.Metadata.Designers
{
	/// <summary>
	/// Picks the framework assembly with a file dialog; the chosen path is turned into a
	/// BusinessFramework by the type's converter.
	/// </summary>
	public class BusinessFrameworkEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Business framework (*.dll)|*.dll";
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					return new BusinessFrameworkTypeConverter().ConvertFrom(context, null, dialog.FileName);
				}
			}
			return value;
		}
	}
}
