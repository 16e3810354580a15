// Stand-in for Infragistics' WinForms base library (Infragistics.Win): one entry of a value list; only the members this project calls.
namespace Infragistics.Win
{
	public class ValueListItem
	{
		private object dataValue;
		private string displayText;

		public object DataValue
		{
			get { return dataValue; }
			set { dataValue = value; }
		}

		public string DisplayText
		{
			get { return displayText; }
			set { displayText = value; }
		}

		public override string ToString()
		{
			return displayText != null ? displayText : (dataValue == null ? "" : dataValue.ToString());
		}
	}
}
