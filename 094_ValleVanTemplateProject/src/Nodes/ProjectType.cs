/*
 * Lists eight project kinds, from class library to Windows service, numbered 0 to 7.
 */
namespace ValleVan.TemplateProject.Nodes
{
	public enum ProjectType
	{
		ClassLibrary, 
		ConsoleApplication,
		SmartDeviceClassLibrary, 
		SmartDeviceApplication,
		WebApplication, 
		WebServiceApplication, 
		WindowsApplication, 
		WindowsService
	};
}
