/*
 * Lazily creates one shared ResourceManager that reads the Messages resources from the assembly
 * defining Messages.
 */
using System.Resources;

namespace Vallevan.Resources
{
	public class ResourcesManager
	{
		private static ResourceManager res;

		static ResourcesManager()
		{
		}

		public ResourcesManager()
		{

		}

		public static ResourceManager Instance
		{
			get
			{
				// Built on first access; later calls reuse the cached instance.
				if (res==null)
				{
					res = new ResourceManager("Vallevan.Resources.Messages", typeof(Messages).Assembly);
				}
				return res;
			}
		}
	}
}
