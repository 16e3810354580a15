using System.Windows.Forms;

namespace Vallevan.WinHelper
{
	/// <summary>
	/// A date picker for a column that may hold no date: unchecked it holds none and its text is
	/// empty; setting an empty text unchecks it.
	/// </summary>
	public class DBDateTimePicker : DateTimePicker
	{
		public DBDateTimePicker()
		{
			this.ShowCheckBox = true;
		}

		public override string Text
		{
			get { return this.Checked ? base.Text : ""; }
			set
			{
				if (value == null || value == "")
				{
					this.Checked = false;
				}
				else
				{
					this.Checked = true;
					base.Text = value;
				}
			}
		}
	}
}
