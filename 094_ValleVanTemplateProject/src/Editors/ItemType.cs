/*
 * Separates two item kinds, Formula and Attribute, with explicit values 0 and 1.
 */
using System;

namespace ValleVan.TemplateProject.Editors
{
    public enum ItemType
    {
        Formula = 0,
        Attribute = 1
    }
}
