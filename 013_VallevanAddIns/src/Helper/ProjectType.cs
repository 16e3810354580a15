namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// Kind of project an output project generates: the Visual Studio templates that ProjectTypes
	/// names, and the project files the template project runner writes. A set of flags when
	/// matching solution projects (DTEHelper.GetProjects); Web is the value Visual Studio gives a web
	/// project's ProjectType property. The template names are the kinds DTEHelper cleans up after
	/// creating a project from that template.
	/// </summary>
	[System.Flags]
	public enum ProjectType : long
	{
		Web = 1, Service = 2, Window = 4, BusinessRule = 8, Console = 16, WindowsService = 32,
		CompactFramework = 64, CompactFrameworkForm = 128,
		WebApplication = Web, WebServicesApplication = Service, WinApplication = Window, ClassLibrary = BusinessRule,
		ConsoleApplication = Console, SmartDeviceClassLibrary = CompactFramework, SmartDevicesApplication = CompactFrameworkForm,
		csProj = 1L << 8, vbProj = 1L << 9, csSD = 1L << 10, vbSD = 1L << 11, wap = 1L << 12, @class = 1L << 13,
		PocketPC = 1L << 14, SmartPhone = 1L << 15, WebSite = 1L << 16, Custom = 1L << 17, CSharpDevice = 1L << 18,
		VBDevice = 1L << 19, WinForm = 1L << 20, WinFormSmartDevice = 1L << 21, WebService = 1L << 22,
		ElderenWebApplication = 1L << 23, RemotingClient = 1L << 24, Application = 1L << 25, Class = 1L << 26,
		// 020 creates its component project as a class library and its designer project as a Windows
		// application.
		SmartDevices = 1L << 27, ComponentLibrary = ClassLibrary, TemplateProject = 1L << 29, WindowsProject = 1L << 30,
		WindowsApplication = WinApplication, Forms = 1L << 32
	}
}
