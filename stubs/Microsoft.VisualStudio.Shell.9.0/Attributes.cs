// Stand-in for the Visual Studio managed package framework (Microsoft.VisualStudio.Shell.9.0): the
// registration attributes a package carries; Visual Studio reads them when the package is
// registered, nothing here acts on them.
using System;

namespace Microsoft.VisualStudio.Shell
{
	/// <summary>
	/// Unlike the MPF class, which declares abstract Register and Unregister methods that write the
	/// registry entries, this base declares neither, so these attributes only hold their values.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public abstract class RegistrationAttribute : Attribute
	{
	}

	public sealed class DefaultRegistryRootAttribute : RegistrationAttribute
	{
		public DefaultRegistryRootAttribute(string root)
		{
			Root = root;
		}

		public string Root { get; private set; }
	}

	public sealed class InstalledProductRegistrationAttribute : RegistrationAttribute
	{
		/// <summary>
		/// useInterface is dropped here, whereas the MPF attribute keeps it for registration.
		/// </summary>
		public InstalledProductRegistrationAttribute(bool useInterface, string productName, string details, string productId)
		{
			ProductName = productName;
			ProductDetails = details;
			ProductId = productId;
		}

		public string ProductName { get; private set; }
		public string ProductDetails { get; private set; }
		public string ProductId { get; private set; }
		public int IconResourceID { get; set; }
	}

	/// <summary>
	/// The package load key Visual Studio checks before it loads the package.
	/// </summary>
	public sealed class ProvideLoadKeyAttribute : RegistrationAttribute
	{
		public ProvideLoadKeyAttribute(string minimumEdition, string productVersion, string productName, string companyName, short resourceId)
		{
			MinimumEdition = minimumEdition;
			ProductVersion = productVersion;
			ProductName = productName;
			CompanyName = companyName;
			ResourceId = resourceId;
		}

		public string MinimumEdition { get; private set; }
		public string ProductVersion { get; private set; }
		public string ProductName { get; private set; }
		public string CompanyName { get; private set; }
		public short ResourceId { get; private set; }
	}

	public sealed class ProvideMenuResourceAttribute : RegistrationAttribute
	{
		public ProvideMenuResourceAttribute(short resourceId, int version)
		{
			ResourceId = resourceId;
			Version = version;
		}

		public short ResourceId { get; private set; }
		public int Version { get; private set; }
	}

	public sealed class ProvideToolWindowAttribute : RegistrationAttribute
	{
		public ProvideToolWindowAttribute(Type toolType)
		{
			ToolType = toolType;
		}

		public Type ToolType { get; private set; }
	}

	public sealed class ProvideServiceAttribute : RegistrationAttribute
	{
		public ProvideServiceAttribute(Type serviceType)
		{
			Service = serviceType;
		}

		public Type Service { get; private set; }
	}

	public sealed class ProvideEditorExtensionAttribute : RegistrationAttribute
	{
		public ProvideEditorExtensionAttribute(Type factoryType, string extension, int priority)
		{
			FactoryType = factoryType;
			Extension = extension;
			Priority = priority;
		}

		public Type FactoryType { get; private set; }
		public string Extension { get; private set; }
		public int Priority { get; private set; }
		public string ProjectGuid { get; set; }
		public int NameResourceID { get; set; }
	}

	public sealed class ProvideLanguageCodeExpansionAttribute : RegistrationAttribute
	{
		/// <summary>
		/// languageResourceId is dropped here, whereas the MPF attribute keeps it for registration.
		/// </summary>
		public ProvideLanguageCodeExpansionAttribute(Type languageService, string languageName, short languageResourceId, string languageIdentifier, string pathToSnippetIndexFile)
		{
			LanguageService = languageService;
			LanguageName = languageName;
			LanguageIdentifier = languageIdentifier;
			PathToSnippetIndexFile = pathToSnippetIndexFile;
		}

		public Type LanguageService { get; private set; }
		public string LanguageName { get; private set; }
		public string LanguageIdentifier { get; private set; }
		public string PathToSnippetIndexFile { get; private set; }
		public string SearchPaths { get; set; }
		public string ForceCreateDirs { get; set; }
		public bool ShowRoots { get; set; }
	}
}
