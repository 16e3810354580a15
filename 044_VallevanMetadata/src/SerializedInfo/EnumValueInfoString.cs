/*
 * Serializable, read-only record of one enumeration member: its name, its value as a string, and a
 * description. The parameterless constructor leaves all three null.
 */
using System;

namespace Vallevan.Metadata.SerializedInfo
{
	[Serializable]
	public class EnumValueInfoString
	{
		public EnumValueInfoString()
		{
		}

		public EnumValueInfoString(string name, string enumerationValue, string description)
		{
			this.name = name;
			this.stringValue = enumerationValue;
			this.description = description;
		}

		private string stringValue;
		private string name;
		private string description;

		public string Name
		{
			get
			{
				return name;
			}
		}
		
		public string Description
		{
			get
			{
				return description;
			}
		}
				
		public string StringValue
		{
			get
			{
				return stringValue;
			}
		}
	}
}
