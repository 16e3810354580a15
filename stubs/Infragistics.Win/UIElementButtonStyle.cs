// Stand-in for Infragistics' WinForms base library (Infragistics.Win): look of a button; only the members this project calls.
namespace Infragistics.Win
{
	public enum UIElementButtonStyle {Default, Button, WindowsXpCommandButton}
}
