using System;

namespace Vallevan.ToolWindows
{
	/// <summary>
	/// The package's command set.
	/// </summary>
	internal class GuidList
	{
		public static readonly Guid guidVallevan_ToolWindowsCmdSet = new Guid("{6fb7a02a-1035-4861-aa86-49c255aeeb6c}");
	}
}
