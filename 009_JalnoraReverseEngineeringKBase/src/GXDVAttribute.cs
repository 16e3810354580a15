/*
 * Holds the id, name and external name of one dataview attribute as plain settable values with no
 * checks; GXDataView searches a collection of these by Name.
 */
namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for GXDVAttribute.
	/// </summary>
	public class GXDVAttribute
	{
		private int id;
		private string name;
		private string extName;

		public GXDVAttribute()
		{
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

		// ExtName
		public string ExtName
		{ 
			get 
			{ 
				return this.extName; 
			} 
			set 
			{ 
				this.extName = value; 
			} 
		}

	}
}
