/*
 * Exposes the view captions as static properties. Each property looks up its key through one
 * shared ResourceManager over this assembly's Vallevan.Resources.Resources, in the current UI
 * culture; a missing key gives null.
 */
using System.Resources;

namespace Vallevan.Resources
{
	/// <summary>
	/// The captions of the user views (Resources.resx).
	/// </summary>
	public class Resources
	{
		private static ResourceManager res = new ResourceManager("Vallevan.Resources.Resources", typeof(Resources).Assembly);

		public static string CreationDate { get { return res.GetString("CreationDate"); } }
		public static string EMail { get { return res.GetString("EMail"); } }
		public static string IsOnline { get { return res.GetString("IsOnline"); } }
		public static string LastActivityDate { get { return res.GetString("LastActivityDate"); } }
		public static string userName { get { return res.GetString("userName"); } }
		public static string WorkWithUsers { get { return res.GetString("WorkWithUsers"); } }
	}
}
