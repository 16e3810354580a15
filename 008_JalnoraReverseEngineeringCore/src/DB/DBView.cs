/*
 * Database view; unlike DBTable it holds no indexes or foreign keys.
 */
namespace Jalnora.ReverseEngineering.Core.DB
{
	public class DBView : DBObject
	{
		public override bool IsTable()
		{
			return false;
		}

		public override bool IsView()
		{
			return true;
		}
	}
}
