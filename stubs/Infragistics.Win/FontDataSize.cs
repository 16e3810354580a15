// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the font face and size of an appearance; only the members this project calls.
namespace Infragistics.Win
{
	public partial class FontData
	{
		private float sizeInPoints;
		private string name;

		/// <summary>
		/// Zero leaves the size to the control.
		/// </summary>
		public float SizeInPoints
		{
			get { return sizeInPoints; }
			set { sizeInPoints = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}
}
