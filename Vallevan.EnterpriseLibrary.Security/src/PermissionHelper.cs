namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// Ids of the permission types that the permission loader gives to the permissions it makes.
	/// </summary>
	public class PermissionHelper
	{
		public const int MANAGE_PERMISSIONS = 1;
		public const int OBJECT_SECURITY = 2;
		public const int DATA_INSERTION = 3;
		public const int DATA_MODIFICATION = 4;
		public const int DATA_DELETION = 5;
		public const int DATA_RETRIEVAL = 6;
		public const int ASSOCIATION_DATA_RETRIEVAL = 7;
		public const int CAN_SEE_VALUES = 8;
		public const int CAN_WRITE_VALUES = 9;
	}
}
