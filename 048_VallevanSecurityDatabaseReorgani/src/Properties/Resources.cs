namespace Vallevan.Security.Database.Reorganization.Properties
{
	using System.Drawing;

	internal class Resources
	{
		/// <summary>
		/// The information picture beside the schema version text: a blank placeholder.
		/// </summary>
		internal static Bitmap info
		{
			get { return new Bitmap(32, 32); }
		}
	}
}
