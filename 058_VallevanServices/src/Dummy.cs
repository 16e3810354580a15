/*
 * Exposes an empty class to COM; it declares no members.
 */
using System.Runtime.InteropServices;

namespace Vallevan.Services
{
	[ComVisible(true)]
	public class Dummy
	{
	}
}
