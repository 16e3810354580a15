/*
 * Lists the two language choices, CSharp and VisualBasic, numbered 0 and 1.
 */
namespace ValleVan.TemplateProject.Nodes
{
	public enum LanguageType
	{
		CSharp,
		VisualBasic,        
	};
}
