using System.ComponentModel;

namespace Jalnora.ReverseEngineering.Config.Properties
{
	/// <summary>
	/// String converter offering a fixed list of values, set by subclasses in valuesArray or given
	/// to the constructor.
	/// </summary>
	public class CustomStringConverter : StringConverter
	{
		protected string[] valuesArray;

		public CustomStringConverter()
		{
			valuesArray = new string[0];
		}

		public CustomStringConverter(string[] values)
		{
			valuesArray = values;
		}

		public string[] GetValuesArray()
		{
			return valuesArray;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return valuesArray.Length > 0;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(valuesArray);
		}
	}
}
