/*
 * Target framework values; Compact (2) switches templates to the SQLServerCE platform.
 */
namespace Vallevan.BusinessLogic.enums
{
	public enum FrameworkType
	{
		Default = 1,
		Compact = 2
	}
}
