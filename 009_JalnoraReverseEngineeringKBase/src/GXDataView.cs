/*
 * Models a dataview read from a knowledge base: its id, name, associated table, external name and
 * schema, plus one collection of attributes and one of indexes. The constructor creates both
 * collections empty, so lookups on a new object return null instead of failing. GetAttribute and
 * GetIndex walk their collection in order and return the first item whose Name matches exactly.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;

using Jalnora.Exceptions;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXDataView.
	/// </summary>
	public class GXDataView
	{
		private int id;
		private string name=null;
		private GXDVAttributeCollection attributes;
		private string associatedTableName;
		private GXIndexCollection indexes;
		private string externalName;
		private string externalSchema;


		/// <summary>
		/// Setting Attributes or Indexes later swaps in the caller's collection rather than filling
		/// these ones.
		/// </summary>
		public GXDataView()
		{
			this.attributes = new GXDVAttributeCollection();
			this.indexes = new GXIndexCollection();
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

		// Attributes
		public GXDVAttributeCollection Attributes 
		{ 
			get 
			{ 
				return this.attributes; 
			} 
			set 
			{ 
				this.attributes = value; 
			} 
		}

		// AssociatedTableName
		public string AssociatedTableName 
		{ 
			get 
			{ 
				return this.associatedTableName; 
			} 
			set 
			{ 
				this.associatedTableName = value; 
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

		// ExternalSchema
		public string ExternalSchema 
		{ 
			get 
			{ 
				return this.externalSchema; 
			} 
			set 
			{ 
				this.externalSchema = value; 
			} 
		}

		// Indexes
		public GXIndexCollection Indexes 
		{ 
			get 
			{ 
				return this.indexes; 
			} 
			set 
			{ 
				this.indexes = value; 
			} 
		}

		/// <summary>
		/// Uses string.Equals, so the match is case-sensitive; with duplicate names only the first
		/// one enumerated is found.
		/// </summary>
		public GXDVAttribute GetAttribute(string name)
		{
			GXDVAttribute att;

			IEnumerator ie = this.attributes.GetEnumerator();
			while (ie.MoveNext())
			{
				att = (GXDVAttribute)ie.Current;

				if (att.Name.Equals(name))
				{
					return att;
				}

			}
			return null;
		}

		/// <summary>
		/// Same scan as GetAttribute, over the indexes collection; returns null when nothing
		/// matches.
		/// </summary>
		public GXIndex GetIndex(string name)
		{
			GXIndex index;

			IEnumerator ie = this.indexes.GetEnumerator();
			while (ie.MoveNext())
			{
				index = (GXIndex)ie.Current;

				if (index.Name.Equals(name))
				{
					return index;
				}

			}
			return null;
		}

	}
}
