/*
 * Lists five reference kinds with explicit values 0 to 4, with Custom last.
 */
namespace ValleVan.TemplateProject.Nodes
{
    public enum ReferenceType
    {
        BusinessFrameworkProject = 0,
        DataAdapterProject = 1,
        DataSetProject = 2,
        OutputProject = 3,
        Custom = 4
    }
}
