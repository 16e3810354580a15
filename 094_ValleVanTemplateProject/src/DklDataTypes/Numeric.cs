/*
 * Empty class; Formulas declares it as the SUM and COUNT result.
 */
namespace ValleVan.TemplateProject.DklDataTypes
{
    public class Numeric
    {
    }
}
