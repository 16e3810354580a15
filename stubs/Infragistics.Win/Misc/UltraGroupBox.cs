// Stand-in for Infragistics' misc controls (Infragistics.Win.Misc): a group box over a WinForms GroupBox; only the members this project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		private bool supportThemes = true;

		public bool SupportThemes
		{
			get { return supportThemes; }
			set { supportThemes = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
