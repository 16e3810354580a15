/*
 * Chooses which generated files ProjectOutput adds for each table or domain object.
 */
namespace Vallevan.BusinessLogic.Objects
{
	public enum ContentType
	{
		DataSets,
		DataAdapters,
		DataSetsAndAdapters
	}
}
