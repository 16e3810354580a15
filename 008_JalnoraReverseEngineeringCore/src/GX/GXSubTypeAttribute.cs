/*
 * Pairs a subordinated attribute name with the supertype attribute it refers to. GXSubTypeGroup
 * searches these entries by Name and by SuperType.
 */
namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXSubTypeAttribute
	{
		// Subordinated FK attribute
		private string name;
		// Reference in subordinated superClass
		private string superType;

		public GXSubTypeAttribute()
		{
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

		public string SuperType
		{
			get 
			{
				return this.superType;
			}
			set 
			{
				this.superType = value;
			}
		}	
	}
}
