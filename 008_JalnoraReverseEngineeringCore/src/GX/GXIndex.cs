/*
 * Describes one index: its names, a unique/duplicate kind string, key-role flags, whether it came
 * from the knowledge base, and an ordered list of AttributeOrder entries. The knowledge base
 * loader creates one per KB index. It sets Name and UniqueDuplicate, then calls AddAttribute once
 * per index attribute, in the order the KB reports them.
 */
using System.Collections ;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXIndex
	{		
		private string name;
		private string externalName;
		private string recordFormat;
		private string uniqueDuplicate;
		private ArrayList attributes;
		/// <summary>
		/// Starts false; the loader sets it to true for every index it builds from the KB.
		/// </summary>
		private bool loadedFormKB;
		private bool isPKIndex;
		private bool isFKIndex;

		public GXIndex()
		{
			this.isPKIndex = false;
			this.isFKIndex = false;
			this.loadedFormKB = false;
			this.attributes = new ArrayList();
		}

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

		public string RecordFormat
		{
			get 
			{
				return this.recordFormat;
			}
			set 
			{
				this.recordFormat = value;
			}
		}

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

		public bool LoadedFormKB
		{
			get 
			{
				return this.loadedFormKB;
			}
			set 
			{
				this.loadedFormKB = value;
			}
		}

		public bool IsPKIndex
		{
			get 
			{
				return this.isPKIndex;
			}
			set 
			{
				this.isPKIndex = value;
			}
		}

		public bool IsFKIndex
		{
			get 
			{
				return this.isFKIndex;
			}
			set 
			{
				this.isFKIndex = value;
			}
		}

		/// <summary>
		/// This property has only a getter, so callers share the same list that AddAttribute
		/// appends to. Entries are held untyped, and readers cast them back to AttributeOrder.
		/// </summary>
		public System.Collections.ArrayList Attributes
		{
			get 
			{
				return this.attributes;
			}
		}

		/// <summary>
		/// Appends the entry at the end, so attribute order in the index follows call order.
		/// </summary>
		public void AddAttribute(AttributeOrder attribute) {
			this.attributes.Add(attribute);
		}		
	}
}
