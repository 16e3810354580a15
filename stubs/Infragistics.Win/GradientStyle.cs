// Stand-in for Infragistics' WinForms base library (Infragistics.Win): background gradient of an appearance; only the members this project calls.
namespace Infragistics.Win
{
	public enum GradientStyle {Default, None, Vertical, Horizontal}
}
