/*
 * Empty class with no members; Formulas uses it for parameters and results.
 */
using System;

namespace ValleVan.TemplateProject.DklDataTypes
{
    public class Attribute
    {
    }
}
