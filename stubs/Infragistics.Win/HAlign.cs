// Stand-in for Infragistics' WinForms base library (Infragistics.Win): horizontal alignment of an appearance; only the members this project calls.
namespace Infragistics.Win
{
	public enum HAlign {Default, Left, Center, Right}
}
