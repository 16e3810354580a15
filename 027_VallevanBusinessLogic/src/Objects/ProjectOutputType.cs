namespace Vallevan.BusinessLogic.Objects
{
	public enum ProjectOutputType
	{
		/// <summary>
		/// Order matters: the ProjectLanguage value 0 is compared with CSharp.
		/// </summary>
		CSharp,
		VB
	}
}
