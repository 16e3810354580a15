namespace Vallevan.Dialogs
{
	/// <summary>
	/// Provides UI dialog interface for generating configuration from templates.
	/// </summary>
	public interface IConfigGenerator
	{
		/// <summary>
		/// Properties are passed as a single string.
		/// </summary>
		void Generate(string templatePath, string path, string properties);
	}
}
