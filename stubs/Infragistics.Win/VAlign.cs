// Stand-in for Infragistics' WinForms base library (Infragistics.Win): vertical alignment; only the members this project calls.
namespace Infragistics.Win
{
	public enum VAlign
	{
		Default,
		Top,
		Middle,
		Bottom
	}
}
