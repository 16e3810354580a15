// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the font settings of an appearance; only the members this project calls.
using System;

namespace Infragistics.Win
{
	public partial class FontData
	{
		private DefaultableBoolean bold;

		public DefaultableBoolean Bold
		{
			get { return bold; }
			set { bold = value; }
		}

		/// <summary>
		/// Bold as the name of a DefaultableBoolean value, as designer resources hold it.
		/// </summary>
		public string BoldAsString
		{
			get { return bold.ToString(); }
			set { bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
		}
	}
}
