/*
 * Represents a link between a super table and a sub table, together with the attribute pairs that
 * connect them; GetSuperAttributeFor maps a sub-table attribute to its super-table counterpart by
 * name. Ids come from a counter shared by all instances.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXSubordination.
	/// </summary>
	public class GXSubordination
	{
		/// <summary>
		/// Shared by every instance and never reset, so each new object gets the next number for
		/// the life of the program.
		/// </summary>
		static private int lastSubordId = 0; 
		private string id;
		private int subordId;
		private int subordPos;
		private GXTable superTable;
		private GXTable subTable;
		private ArrayList attributes;

		public GXSubordination(string idPrefix)
		{
			// Post-increment: with prefix "S", the first object built gets "S0" and the next "S1".
			this.id = idPrefix + lastSubordId++;
			this.attributes = new ArrayList();
		}

		// Id
		public string Id 
		{ 
			get 
			{ 
				return this.id; 
			} 
		}

		// SubordId
		public int SubordId
		{ 
			get 
			{ 
				return this.subordId; 
			} 
			set 
			{ 
				this.subordId = value; 
			} 
		}

		// SubordPos
		public int SubordPos
		{ 
			get 
			{ 
				return this.subordPos; 
			} 
			set 
			{ 
				this.subordPos = value; 
			} 
		}

		// SuperTable
		public GXTable SuperTable
		{ 
			get 
			{ 
				return this.superTable; 
			} 
			set 
			{ 
				this.superTable = value; 
			} 
		}

		// SubTable
		public GXTable SubTable
		{ 
			get 
			{ 
				return this.subTable; 
			} 
			set 
			{ 
				this.subTable = value; 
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

		public GXAttribute GetSuperAttributeFor(GXAttribute currAttribute)
		{
			GXSubordinationAttribute gxSubordAtt;
			IEnumerator ie = this.attributes.GetEnumerator();

			while (ie.MoveNext())
			{
				// Every entry must be a GXSubordinationAttribute, or this cast throws.
				gxSubordAtt = (GXSubordinationAttribute)ie.Current;

				if (gxSubordAtt.SubAttribute.Name.Equals(currAttribute.Name)) 
				{
					return gxSubordAtt.SuperAttribute;
				}
			}

			return null;
		}

	}
}
