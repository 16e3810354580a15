using System.Collections;
using Jalnora.Helper;

namespace ValleVan.TemplateProject
{
	/// <summary>
	/// Keeps the template property values set in the Properties window, so that each new instance
	/// of the compiled template gets them.
	/// </summary>
	public class PropertyStorage
	{
		private Hashtable values = new Hashtable();

		/// <summary>
		/// Keeps the values of the table; a null table keeps nothing.
		/// </summary>
		public void GetProperties(PropertyTable table)
		{
			if (table == null)
				return;
			foreach (DictionaryEntry entry in table.PropertiesValues)
				values[entry.Key] = entry.Value;
		}

		/// <summary>
		/// Gives the kept values to the properties the table declares, and returns it.
		/// </summary>
		public PropertyTable SetProperties(PropertyTable table)
		{
			if (table == null)
				return null;
			foreach (PropertySpec spec in table.Properties)
			{
				if (values.ContainsKey(spec.Name))
					table[spec.Name] = values[spec.Name];
			}
			return table;
		}
	}
}
