// Stand-in for Infragistics' WinForms base library (Infragistics.Win): a setting that may be left to its default; only the members this project calls.
namespace Infragistics.Win
{
	public enum DefaultableBoolean {Default, True, False}
}
