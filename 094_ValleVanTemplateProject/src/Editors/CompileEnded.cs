/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace ValleVan.TemplateProject.Editors
{
    public delegate void CompileEnded();
}
