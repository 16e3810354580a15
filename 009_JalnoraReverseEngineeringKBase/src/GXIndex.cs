/*
 * Describes one index: its id, name, external name, a UniqueDuplicate string and the list of
 * attributes it covers. Attributes has no setter, but the returned ArrayList can still be changed;
 * AddAttribute appends one AttributeOrder pair, so the list keeps insertion order.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXIndex.
	/// </summary>
	public class GXIndex
	{
		private int id;
		private string name;
		private string externalName;
		private string uniqueDuplicate;
		private ArrayList attributes;


		public GXIndex()
		{
			this.attributes = new ArrayList();
		}

		// Id
		public int Id 
		{ 
			get 
			{ 
				return this.id; 
			} 
			set 
			{ 
				this.id = value; 
			} 
		}

		// Name
		public string Name 
		{ 
			get 
			{ 
				return this.name; 
			} 
			set 
			{ 
				this.name = value; 
			} 
		}

		// ExternalName
		public string ExternalName 
		{ 
			get 
			{ 
				return this.externalName; 
			} 
			set 
			{ 
				this.externalName = value; 
			} 
		}

		// UniqueDuplicate
		public string UniqueDuplicate 
		{ 
			get 
			{ 
				return this.uniqueDuplicate; 
			} 
			set 
			{ 
				this.uniqueDuplicate = value; 
			} 
		}

		// Attributes
		public ArrayList Attributes 
		{ 
			get 
			{ 
				return this.attributes; 
			} 
		}

		// Add new item to the Attributes ArrayList
		public void AddAttribute(AttributeOrder attribute)
		{
			// The struct is boxed here, so later changes to the caller's copy do not reach the
			// stored one.
			this.attributes.Add(attribute);
		}

		public struct AttributeOrder
		{
			public string attributeName;
			public string order;
		}
	}
}
