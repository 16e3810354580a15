namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// Cast by value from PermissionScopeEnum: BusinessComponent, DataProvider, Attribute, Global.
	/// </summary>
	public enum PermissionScope
	{
		Transaction = 0,
		DataSource = 1,
		Process = 2,
		WebPage = 3
	}
}
