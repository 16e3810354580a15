/*
 * Database platforms with fixed numeric values; SQLServerCE switches templates to the device
 * project extensions.
 */
namespace Vallevan.BusinessLogic.Objects
{
	public enum DBMSType
	{
		SQLServer = 12,
		Oracle = 7,
		DB2 = 5,
		Access = 14,
		SQLServerCE = 17
	}
}
