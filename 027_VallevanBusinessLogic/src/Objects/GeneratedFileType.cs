/*
 * Kinds of generated file; AddGeneratedFile casts raw integers to these, so member order matters.
 */
namespace Vallevan.BusinessLogic.Objects
{
	public enum GeneratedFileType
	{
		DataSet,
		DataAdapter,
		SchemaDiagram,
		CSharpCode,
		Resource,
		Metadata,
		IDataAdapter
	}
}
