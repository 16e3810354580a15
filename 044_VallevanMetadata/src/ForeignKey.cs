/*
 * Serializable, mutable pair of a foreign key name and its value, with the value kept as an
 * untyped object.
 */
using System;

namespace Vallevan.Metadata
{
	[Serializable]
	public class ForeignKey
	{
		string name;
		object valueObject;
		
		public ForeignKey(string name, object valueObj)
		{
			this.name = name;
			valueObject = valueObj;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public object Value
		{
			get
			{
				return valueObject;
			}
			set
			{
				valueObject = value;
			}
		}
	}
}
