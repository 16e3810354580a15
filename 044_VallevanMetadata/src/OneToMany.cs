/*
 * A serializable record of a one-to-many relation. It holds a name, a description, data set and
 * data adapter names, and a list of key attributes. It also holds the related FrameworkObject,
 * which the Helper sorters compare.
 */
using System;
using System.Collections;


namespace Vallevan.Metadata
{
	[Serializable]
	public class OneToMany
	{

		private string name;
		private string description;
		private string dataSet;
		private string dataAdapter;
		private ArrayList keys;
		private FrameworkObject oneToManyFrameworkObject;

		/// <summary>
		/// Starts every string as empty rather than null.
		/// </summary>
		public OneToMany(): this(string.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		public OneToMany(string name, string description, string dataSet, string dataAdapter)
		{
			this.name = name;
			this.description = description;
			this.dataSet = dataSet;
			this.dataAdapter=dataAdapter;
			this.keys = new ArrayList();
		}

		public string DataSet
		{
			get
			{
				return this.dataSet;
			}

			set
			{
				this.dataSet=value;
			}
		}


		public string DataAdapter
		{
			get
			{
				return this.dataAdapter;
			}
			set
			{
				this.dataAdapter= value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				this.name=value;
			}
		}

		public string Description
		{
			get
			{
				return this.description;
			}

			set
			{
				this.description=value;
			}
		}
	
		/// <summary>
		/// The list is created once in the constructor and has no setter, so callers add keys to it
		/// in place.
		/// </summary>
		public ArrayList Keys
		{
			get
			{
				return this.keys;
			}
		}

		public string KeysConcat
		{
			get
			{
				// Joins key names with no separator, so keys Id and Code give IdCode and no keys
				// give an empty string.
				string sKeys = "";
				foreach(AttributeItem key in this.keys)
				{
					sKeys = sKeys + key.Name;
				}
				return sKeys;
			}
		}

		public FrameworkObject BusinessComponentObject
		{
			get
			{
				return oneToManyFrameworkObject;
			}

			set
			{
				this.oneToManyFrameworkObject = value;
			}
		}
	}
}
