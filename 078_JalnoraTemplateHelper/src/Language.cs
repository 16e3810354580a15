/*
 * Describes the two supported code languages, pairing each CodeDom provider with a short name and
 * display text. GetAvailableLanguages builds new instances on every call, and FilterLanguages
 * keeps those whose flag overlaps the requested one.
 */
namespace Jalnora.Template.Helper
{
	using System;
	using System.Collections;
	using System.CodeDom.Compiler;

	using Microsoft.CSharp;
	using Microsoft.VisualBasic;

	public enum LanguageId
	{
		/// <summary>
		/// All is 3, the bitwise union of both flags, so it matches either language.
		/// </summary>
		CSharp = 1, VisualBasic = 2, All = CSharp | VisualBasic
	}

	[Serializable()]
	public class Language
	{
		private LanguageId id;
		private CodeDomProvider codeDomProvider;
		private String description;
		private String aspxName;

		public static Language[] GetAvailableLanguages()
		{
			return new Language[] {
				new Language(LanguageId.CSharp, new CSharpCodeProvider(), 
				             "c#", "C#"),
				new Language(LanguageId.VisualBasic, new VBCodeProvider(), 
				             "vb", "Visual Basic"),
			};
		}

		public static ArrayList FilterLanguages(LanguageId languageId)
		{
			ArrayList result = new ArrayList();

			foreach (Language language in Language.GetAvailableLanguages())
			{
				// Example: VisualBasic (2) & All (3) is 2, so it is kept; 2 & CSharp (1) is 0, so
				// it is dropped.
				if ((language.Id & languageId) > 0)
					result.Add(language);
			}

			return result;
		}

		/// <summary>
		/// aspxName comes before description, so in GetAvailableLanguages "c#" is the short name
		/// and "C#" the display text.
		/// </summary>
		private Language(LanguageId id, CodeDomProvider codeDomProvider, string aspxName, string description)
		{
			this.id = id;
			this.codeDomProvider = codeDomProvider;
			this.description = description;
			this.aspxName = aspxName;
		}

		public string DotExtension
		{
			// Prepends the dot to the provider's extension, turning "cs" into ".cs".
			get { return "." + this.codeDomProvider.FileExtension; }
		}

		public LanguageId Id
		{
			get { return id; }
		}

		public CodeDomProvider CodeDomProvider
		{
			get { return codeDomProvider; }
		}

		public String Description
		{
			get { return description; }
		}

		public String AspxName
		{
			get { return aspxName; }
		}

		public override string ToString()
		{
			return id.ToString();
		}
	}
}
