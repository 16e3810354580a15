/*
 * Builds a reorganization execution provider by name. The custom factory reads the
 * vallevanReorganizationConfiguration section from the given source and picks the provider entry
 * with that name. Enterprise Library's assembler-based factory then turns that entry into the
 * provider. A source without the section causes a ConfigurationErrorsException.
 */
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;

namespace Vallevan.EnterpriseLibrary.Reorganization
{
	/// <summary>
	/// Builds the reorganization execution provider of a named entry of the
	/// "vallevanReorganizationConfiguration" section, through the assembler its data class names.
	/// </summary>
	public class ReorganizationFactory
	{
		public static IReorganizationExecutionProvider GetReorganizationProvider(string name, IConfigurationSource configurationSource)
		{
			// Creates a new factory on every call, so nothing is cached between calls.
			return new ReorganizationProviderCustomFactory().Create(name, configurationSource);
		}
	}

	public class ReorganizationProviderCustomFactory : AssemblerBasedCustomFactory<IReorganizationExecutionProvider, ReorganizationExecutionProviderData>
	{
		protected override ReorganizationExecutionProviderData GetConfiguration(string name, IConfigurationSource configurationSource)
		{
			// A null section result is turned into a configuration error that names the missing
			// section.
			ReorganizationSettings settings = (ReorganizationSettings)configurationSource.GetSection(ReorganizationSettings.SectionName);
			if (settings == null)
			{
				throw new ConfigurationErrorsException("The configuration has no " + ReorganizationSettings.SectionName + " section.");
			}
			return settings.ReorganizationProviders.Get(name);
		}
	}

	/// <summary>
	/// The "vallevanReorganizationConfiguration" section.
	/// </summary>
	public class ReorganizationSettings : ConfigurationSection
	{
		public const string SectionName = "vallevanReorganizationConfiguration";
		private const string reorganizationProvidersProperty = "reorganizationProviders";

		/// <summary>
		/// The element is not required, so a section without it still loads.
		/// </summary>
		[ConfigurationProperty(reorganizationProvidersProperty, IsRequired = false)]
		public NameTypeConfigurationElementCollection<ReorganizationExecutionProviderData> ReorganizationProviders
		{
			get { return (NameTypeConfigurationElementCollection<ReorganizationExecutionProviderData>)this[reorganizationProvidersProperty]; }
		}
	}
}
