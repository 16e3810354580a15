/*
 * Holds one table index: its names, uniqueness, flags and its key attributes in order.
 * AddAttribute appends AttributeOrder entries, and GetAttributeOrder scans those entries by name
 * to report a column's sort direction.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Config.Util;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Index of a table; Attributes holds AttributeOrder entries in key order.
	/// </summary>
	public class DBIndex
	{
		private string name = "";
		private string externalName = "";
		/// <summary>
		/// A new index allows duplicates until it is set otherwise.
		/// </summary>
		private string uniqueDuplicate = "Duplicate";
		private string recordFormat = "";
		private ArrayList attributes = new ArrayList();
		private bool isPKIndex = false;
		private bool isFKIndex = false;
		private bool loadedFormKB = false;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		/// <summary>
		/// "Unique" or "Duplicate".
		/// </summary>
		public string UniqueDuplicate
		{
			get { return uniqueDuplicate; }
			set { uniqueDuplicate = value; }
		}

		public string RecordFormat
		{
			get { return recordFormat; }
			set { recordFormat = value; }
		}

		public ArrayList Attributes
		{
			// There is no setter, so the list is never replaced. Every entry must be an
			// AttributeOrder, because GetAttributeOrder casts each one.
			get { return attributes; }
		}

		public bool IsPKIndex
		{
			get { return isPKIndex; }
			set { isPKIndex = value; }
		}

		public bool IsFKIndex
		{
			get { return isFKIndex; }
			set { isFKIndex = value; }
		}

		public bool LoadedFormKB
		{
			get { return loadedFormKB; }
			set { loadedFormKB = value; }
		}

		public void AddAttribute(AttributeOrder attribute)
		{
			attributes.Add(attribute);
		}

		/// <summary>
		/// "Ascending" or "Descending" for an attribute of the index, "" for any other.
		/// </summary>
		public string GetAttributeOrder(string attName)
		{
			foreach (AttributeOrder att in attributes)
			{
				// Names match ignoring case, and the first matching entry wins: looking up
				// "custid" finds an entry named "CustId".
				if (StringUtil.EqualsIgnoreCase(att.attributeName, attName))
					return att.order;
			}
			// An empty string, not null, marks a column that is not in the index.
			return "";
		}
	}
}
