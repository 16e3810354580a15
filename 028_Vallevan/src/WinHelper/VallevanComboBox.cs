using System.Windows.Forms;

namespace Vallevan.WinHelper
{
	/// <summary>
	/// The combo box of generated forms for lookups and enumerations, bound through DisplayMember
	/// and ValueMember.
	/// </summary>
	public class VallevanComboBox : ComboBox
	{
	}
}
