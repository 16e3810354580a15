namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// Classes of the objects metadata applies to; ObjectMetadataBuilder.GetClass maps their
	/// names.
	/// </summary>
	public enum ObjectClass
	{
		ALL, BC, DATAPROVIDER, ATTRIBUTE, DOMAIN, LEVEL, PARAM, ADDIN
	}

	public enum NameToUse
	{
		Default, DefaultName, VSProjectName, DataAccessProjectName, DataProviderProjectName, Variable
	}

	public enum OutputPath
	{
		Default, WebRoot, DataAccessFarFolder
	}

	public enum AddinCustomActionsType
	{
		ProcessAddIn, PreExecuteBatch, PostExecuteBatch
	}

	public enum ProjectCustomActionsType
	{
		AfterProject, BeforeProjectGeneration, AfterProjectGeneration, AfterAllProjectsGeneration
	}

	public enum ProjectReference
	{
		Project, Assembly, CreatedObject, VallevanLibrary, VallevanEnterpriseLibrary, DataAccess, DataProvider, both
	}

	/// <summary>
	/// The numbers are what the project managers write as CopyToOutputDirectory: 1 Always,
	/// 2 PreserveNewest.
	/// </summary>
	public enum CopyToOutput
	{
		donothing = 0, always = 1, preservenewest = 2
	}
}
