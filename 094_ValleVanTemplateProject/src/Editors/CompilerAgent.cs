/*
 * Empty public class; it declares no fields, methods or base type.
 */
namespace ValleVan.TemplateProject.Editors
{
    public class CompilerAgent
    {
    }
}
