/*
 * Pairs an attribute of the super table with the matching attribute of the sub table;
 * GXSubordination keeps a list of these and matches on SubAttribute's Name to return
 * SuperAttribute.
 */
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXSubordinationAttribute.
	/// </summary>
	public class GXSubordinationAttribute
	{
		private GXAttribute superAttribute;
		private GXAttribute subAttribute;

		public GXSubordinationAttribute()
		{
		}

		// SuperAttribute
		public GXAttribute SuperAttribute
		{ 
			get 
			{ 
				return this.superAttribute; 
			} 
			set 
			{ 
				this.superAttribute = value; 
			} 
		}

		// SubAttribute
		public GXAttribute SubAttribute
		{ 
			get 
			{ 
				return this.subAttribute; 
			} 
			set 
			{ 
				this.subAttribute = value; 
			} 
		}

	}
}
