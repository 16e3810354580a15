// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): the value of a text editor; only the members this project calls.
namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraTextEditor
	{
		/// <summary>
		/// The text, as the editor's value.
		/// </summary>
		public object Value
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}
	}
}
