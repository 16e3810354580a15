// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the object a value list carries for its owner; only the members this project calls.
namespace Infragistics.Win
{
	public partial class ValueList
	{
		private object tag;

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}
}
