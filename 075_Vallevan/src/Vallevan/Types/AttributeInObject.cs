namespace Vallevan.Types
{
	/// <summary>
	/// A property value that names an attribute of the object.
	/// </summary>
	public class AttributeInObject
	{
		private string name = "";

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
