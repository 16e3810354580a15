/*
 * Holds one subordination attribute name, which is empty by default or set through the constructor
 * or Name.
 */
namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXSubordAttribute
	{
		private string name;

		public GXSubordAttribute()
		{
			this.name = "";
		}

		public GXSubordAttribute(string aName)
		{
			this.name = aName;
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
	}
}
